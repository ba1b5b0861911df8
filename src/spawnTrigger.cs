/*
 * Passes every collider entering this trigger to the traffic manager.
 */
using UnityEngine;

public class spawnTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		GameController.m_TrafficManager.OnSpawnTriggerEnterTrigger(other);
	}
}
