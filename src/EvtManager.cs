/*
 * Runs one event at a time around a helicopter found by name, whose first child is the laser.
 * HELICOPTER shows the laser so that FixedUpdate keeps the helicopter ahead of the traffic spawn
 * point and turns the laser towards the player. NOEVENT stops this and hides the laser. The laser
 * trigger callbacks play or reset its Sniper clip and report each staying step as a laser attack
 * on the player.
 */
using UnityEngine;

public enum Evt
{
	HELICOPTER,
	KNOCKDOWN,
	NOEVENT
}

public class EvtManager : MonoBehaviour {
	
	public int SNIPER_STAY = 5;
	public int KNOCKDOWN_STAY = 25;
	

	bool isSniperRunning = false;
	bool isTakedownRunning = false;
	
	Evt 		currentevt;
	GameObject 	heli;
	GameObject	laser;
	Vector3		positionOffset;
	Vector3		m_heliPos;
	Vector3		dir;
	Vector3		offset;
	int 		ranVal = 1;
	float		val = 2;
	float		duration = 15f;
	bool 		moveRight, moveLeft;
	float		delaytime;
	float		belaytime,Count;
	GameController gameController;
	PlayerMotor _player;
	// Use this for initialization
	void Start () 
	{
		
		
		heli = GameObject.Find("Helicopter");
		laser = heli.transform.GetChild(0).gameObject;
		laser.gameObject.SetActiveRecursively(false);
		positionOffset = new Vector3(0,20,0);
		m_heliPos = heli.transform.position;
		dir = heli.transform.forward;
		
		StartEvent(Evt.NOEVENT);
		_player = GameController.m_playerRef;
	}
	
	public void StartEvent(Evt eventName)
	{
		Currentevt = eventName;
		
		if (Currentevt == Evt.HELICOPTER)
			ActivateSniper();
		else if (Currentevt == Evt.KNOCKDOWN)
		{
			Invoke("ActivateKnockDown", 0);
		}
		else if (Currentevt == Evt.NOEVENT)
		{
			isSniperRunning = false;
			laser.gameObject.SetActiveRecursively(false);
			return;
		}
	}
	
	public Evt Currentevt
	{
		set
		{
			currentevt = value;
		}
		
		get
		{
			return currentevt;
		}
	}
	
	
	void FixedUpdate () 
	{
		if (Currentevt == Evt.NOEVENT)
			return;
		
		if (Currentevt == Evt.HELICOPTER)
		{
			if (isSniperRunning == true)
				FollowPlayer();
		}
	
	}
	
	#region Sniper
	
	void ActivateSniper()
	{
		isSniperRunning=true;
		laser.gameObject.SetActiveRecursively(true);
	}
	
	void FollowPlayer()
	{
		// Every physics step, the helicopter is placed 20 units above the spawn trigger offset and
		// 7.2 units along its forward axis.
		m_heliPos = GameController.m_TrafficManager.spawnTriggerOffset + positionOffset + heli.transform.forward*7.2f;
		heli.transform.position = m_heliPos;
		
		Quaternion rotp = Quaternion.LookRotation(_player.transform.position-heli.transform.position, laser.transform.up);
		// In FixedUpdate deltaTime is the fixed step, so at 0.02 s the laser turns 3% of the
		// remaining angle towards the player each step.
		laser.transform.rotation = Quaternion.Slerp(laser.transform.rotation, rotp, Time.deltaTime*1.5f);
	}
	
	
	public void OnLaserTriggerEnter(Collider a_collider)
	{
		// Starts the Sniper clip at 1.2x speed only when nothing is playing, so repeated enters do
		// not restart it.
		if (!laser.animation.isPlaying == true)
		{
			laser.animation["Sniper"].speed = 1.2f;
			laser.animation.Play("Sniper");
		}
	}
	
	public void OnLaserTriggerExit(Collider a_collider)
	{
		laser.animation.Stop();
		// Sampling at time 0 after Stop returns the laser to the first pose of its default clip.
		laser.SampleAnimation(laser.animation.clip, 0);
	}
	
	public void OnLaserTriggerStay(Collider a_collider)
	{
		_player.OnLaserAttack();
	}
	
	#endregion
	
}
