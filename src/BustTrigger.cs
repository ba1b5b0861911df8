/*
 * Holds two player references that are never assigned and has an empty Start, so it does nothing.
 */
using UnityEngine;

public class BustTrigger : MonoBehaviour {
	Transform player_main;
	PlayerMotor player_motor;
	
	void Start()
	{
	}
}
