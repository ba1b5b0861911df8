/*
 * Forwards each trigger entry to the CarManager on the object named "_CarManager", passing this
 * zone's own GameObject; trigger exits do nothing.
 */
using UnityEngine;

public class Loops : MonoBehaviour {
    CarManager c_manager;
	void Start () {
        c_manager = GameObject.Find("_CarManager").GetComponent<CarManager>();
	}
    void OnTriggerEnter(Collider collision)
    {
        c_manager.OnTriggerEnterZone(gameObject);
    }
    void OnTriggerExit(Collider collision)
    {
    }
}
