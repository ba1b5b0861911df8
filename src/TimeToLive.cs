/*
 * Destroys its game object m_timeToLive seconds after Start.
 */
using UnityEngine;

public class TimeToLive : MonoBehaviour {
	
	public float m_timeToLive = 4f;

	void Start () 
	{
		Destroy(gameObject, m_timeToLive);
	}
	
}
