/*
 * A trigger that reacts when a layer 14 object enters. It passes the player motor the number
 * before the first underscore in this object's name, so "3_x" gives 3. Further entries are ignored
 * for 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class DeactiveST : MonoBehaviour {
	
	Transform player_main;
	PlayerMotor player_motor;
	public int m_triggerindex;
	bool isEnter = false;
	LayerMask m_layer;
	
	// Use this for initialization
	void Start () 
	{
		player_motor = GameController.m_playerRef;
		player_main = player_motor.mytransform;
		string triggerindex = transform.name;
		m_triggerindex = System.Convert.ToInt32(triggerindex.Substring(0, triggerindex.IndexOf("_")));
		
		m_layer = 14;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == m_layer)
		{
			if (isEnter == false)
			{
				isEnter = true;
				player_motor.GetNextStartZone(m_triggerindex);
				StartCoroutine(ResetisEnter());
			}
		}
	}
	
	IEnumerator ResetisEnter()
	{
		yield return new WaitForSeconds(0.5f);
		isEnter= false;
	}
}
