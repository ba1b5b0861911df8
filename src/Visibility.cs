/*
 * Deactivates the root object when this renderer leaves the view, and reactivates it when the
 * renderer returns. Props and cars near a turn wait two seconds first. The player's camera state
 * is read from GameController.
 */
using UnityEngine;

public class Visibility : MonoBehaviour {

	public bool isProp;
	
	private bool isVisible;
	
	private AICar aiCar;
	
	void Start()
	{
		aiCar = transform.root.GetComponent<AICar>();
	}
	
	void OnBecameInvisible()
	{
		// In slow motion, leaving the view is ignored.
		if(GameController.m_playerRef.cam_state != CAMState.SLOWMOTION)
		{
			isVisible = false;
		
		if(isProp)
			Invoke("SendMsgProp",2f); 	
		else
		{
		// Cars near a turn wait two seconds; other cars are hidden at once.
		if(aiCar.isNearTurn)
			Invoke("SendMsg",2f); 
		else
		    SendMsg();
		}
		}
	
	}
	
	void SendMsg()
	{
		// Coming back into view during the delay sets isVisible, which cancels the deactivation.
		if(isVisible)
			return;
			
		if(transform == transform.root)
		{
		transform.gameObject.SetActiveRecursively( false);
		
		}
		else 
		{
		transform.root.gameObject.SetActiveRecursively(false);
		
		// Only non-root objects notify the car, so a root car is never notified.
		aiCar.OnInvisible();
		}	
		
	}
	
	void SendMsgProp()
	{
		if(isVisible)
			return;
			
		if(transform == transform.root)
		{
		transform.gameObject.SetActiveRecursively( false);
		
		}
		else 
		{
		transform.root.gameObject.SetActiveRecursively(false);
		
		}
		
	}
	
	
	void OnBecameVisible()
	{
		isVisible = true;
		if(transform == transform.root)
		{
		transform.gameObject.SetActiveRecursively( true);
		}
		else 
		{
			transform.root.gameObject.SetActiveRecursively( true);
		}
	}
	
	void OnEnable()
	{
		// Enabling reactivates the whole root hierarchy.
		transform.root.gameObject.SetActiveRecursively( true);
	}
}
