/*
 * Passes every trigger enter and exit on this object to the CarManager on the scene object named
 * _CarManager, which Start looks up once.
 */
using UnityEngine;

public class AICarTrigger : MonoBehaviour 
{
	CarManager c_manager;
	
	void Start () 
	{ 
		c_manager = (GameObject.Find("_CarManager")).GetComponent<CarManager>();
	}
	
	void OnTriggerExit (Collider a_collider) 
	{ 
		c_manager.OnTriggerExitAI(a_collider);
	}

	public void OnTriggerEnter (Collider a_collider)
	{
		c_manager.OnTriggerEnterAI(a_collider);
	}
	
}
