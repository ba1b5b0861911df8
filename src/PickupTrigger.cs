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
            // Each boost starts its own coroutine, so overlapping boosts reset speed to 40 when
            // the first ends.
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
