/*
 * Turns a list of child objects on and off in one of three repeating patterns. Update starts the
 * matching coroutine, and the update flag stays false until that coroutine finishes, so only one
 * runs at a time. A pattern change therefore takes effect only after the current pass ends, and
 * NONE starts nothing.
 */
using UnityEngine;
using System.Collections;

public class LaserCyclicControllerScript : MonoBehaviour 
{
	public GameObject [] childrenList;
	
	public enum BeamPatterns
	{
		NONE,
		CYCLE_ALL,
		ONE_ON_AT_A_TIME,
		ONE_OFF_AT_A_TIME,
	};
	
	public BeamPatterns pattern;
	public float waitTime = 0.1f;

	private bool beamsOn;
	/// <summary>
	/// False while a pattern coroutine is running; each coroutine sets it back to true when it
	/// ends.
	/// </summary>
	private bool update = true;
	
	void Update () 
	{
		if( update )
		{
			// Cycle all at the same time
			if( pattern == LaserCyclicControllerScript.BeamPatterns.CYCLE_ALL )
			{
				update=false;
				StartCoroutine( CycleThroughLaserBeams() );
			}
			
			// One on at a time
			if( pattern == LaserCyclicControllerScript.BeamPatterns.ONE_ON_AT_A_TIME )
			{
				update=false;
				StartCoroutine( ActivateOneAtTime() );
			}
			
			// One off at a time
			if( pattern == LaserCyclicControllerScript.BeamPatterns.ONE_OFF_AT_A_TIME )
			{
				update=false;
				StartCoroutine( DeActivateOneAtTime() );
			}
		}
	}
	
	/// <summary>
	/// Toggles the children one at a time, waitTime apart, then flips beamsOn for the next pass.
	/// With 4 children and 0.1 seconds, a pass takes 0.4 seconds.
	/// </summary>
	IEnumerator CycleThroughLaserBeams()
	{
		for( int i = 0; i < childrenList.Length; i++ )
		{
			// beamsOn starts false, so the first pass switches every beam off, the next pass on.
			childrenList[i].active = beamsOn;
			yield return new WaitForSeconds(waitTime);
		}	
		beamsOn = !beamsOn;
		update = true;
	}
	
	/// <summary>
	/// Leaves exactly one child on for waitTime, moving along the list.
	/// </summary>
	IEnumerator ActivateOneAtTime()
	{
		for( int i = 0; i < childrenList.Length; i++ )
		{
			DeactivateAllChildren();
			childrenList[i].active = true;
			yield return new WaitForSeconds(waitTime);
		}
		update = true;	
	}
	
	/// <summary>
	/// After a first wait, turns all children on except one, moving along the list. Unlike the
	/// other patterns, it spends waitTime even when the list is empty.
	/// </summary>
	IEnumerator DeActivateOneAtTime()
	{
		yield return new WaitForSeconds(waitTime);
		for( int i = 0; i < childrenList.Length; i++ )
		{
			ActivateAllChildren();
			childrenList[i].active = false;
			yield return new WaitForSeconds(waitTime);
		}	
		update = true;
	}
	
	private void DeactivateAllChildren()
	{
		for( int i = 0; i < childrenList.Length; i++ )
		{
			childrenList[i].active = false;
		}
	}
	
	private void ActivateAllChildren()
	{
		for( int i = 0; i < childrenList.Length; i++ )
		{
			childrenList[i].active = true;
		}	
	}
}
