using UnityEngine;
using System.Collections;
public class PickupTrigger : MonoBehaviour {
    public AICar ai;
	void Start () {
	}

    void OnTriggerEnter(Collider a_collider)
    {
        if (a_collider.gameObject.tag == "boost")
        {
            // A new boost replaces the running one, so speed returns to 40 five seconds after
            // the last boost.
            StopAllCoroutines();
            StartCoroutine(SpeedIncrease());
        }
        else if (a_collider.gameObject.tag == "health")
        {

        }
        else if (a_collider.gameObject.tag == "coin")
        {
            // Needs ai assigned, or a coin pickup throws.
            ai.m_coin += 1;
        }
    }

    IEnumerator SpeedIncrease()
    {
        ai.speed = 60;
        yield return new WaitForSeconds(5);
        ai.speed = 40;
    }
}
