/*
 * Moves the object forward along its local z axis each frame, at speed units per second.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {
    public int currentWP = 0;
    public GameObject m_WaypointToFollow;
    public float speed = 2.0f;
    public float rotationSpeed = 1.0f;
    public int accuracy = 5;
	void Awake () {
	}

	void Start () {
	
	}
	void Update () {
        Vector3 forwardDir = transform.forward;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(forwardDir), rotationSpeed * Time.deltaTime);
        // Scaling by Time.deltaTime makes the distance frame-rate independent; for example, speed
        // 2 at 60 fps gives about 0.033 units per frame.
        transform.Translate(0, 0, Time.deltaTime * speed);

    }
}
