/*
 * Sets the parent AICar's speed to 0 when any collider enters this trigger and back to 20 when any
 * collider leaves, with no check on tag or layer.
 */
using UnityEngine;

public class AILookAheadTrigger : MonoBehaviour 
{
	AICar aiCar;
	
	void Start () 
	{
		
		aiCar = transform.parent.GetComponent<AICar>();
		
	}
	 
	void OnTriggerEnter (Collider a_collider)
	{
		GameObject collider = a_collider.gameObject;
		
		aiCar.speed = 0;
	}
	
	void OnTriggerExit (Collider a_collider)
	{
		GameObject collider = a_collider.gameObject;
		aiCar.speed = 20;
	}
	
}
