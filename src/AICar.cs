/*
 * Drives one traffic car toward a waypoint taken from the shared TrafficManager, turning it by
 * slerp and moving it forward at a speed that eases toward a maxSpeed chosen by difficulty. When
 * the player comes close, the car swerves once to a side target, and a coroutine later sends it
 * back to its saved waypoint. Turn triggers set isNearTurn, which stops any blocking and lets the
 * car move on to the manager's next waypoint. A contact on layer 10 or the Shield layer either
 * plays a side hit animation or, for knockdown cars, throws the car aside in slow motion, which
 * Update later undoes, and counts toward the player's takedown rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum Difficulty { low = 0, Medium , high };

public class AICar : MonoBehaviour 
{	
	#region Variable
	//Update the car state at runtime
	#region public variables
	  
	public float 		speed = 20f;
	public bool 		m_normalMode = true;
	public Difficulty 	m_difficulty;
	public bool			m_aggresiveMode;
	
	public float 		reactionTime = 1f;
	public float 		startAgainDelay = 4f;
	
	public float 		rotationSpeed = 5f;
	public float 		accuracy = 8f;   // accuracy of the waypoint arrival.
	
	/// <summary>
	/// Zero means no waypoint yet. Update does nothing while it stays zero, and OnEnable only
	/// refreshes it once it is non-zero.
	/// </summary>
	public Vector3 		waypointPos = Vector3.zero;
	public Transform  	leftTarget;
	public Transform  	rightTarget;
	
	public Transform 	leftAggressiveTarget;
	public Transform  	rightAgressiveTarget;
	
	/// <summary>
	/// RelativeDistance writes this every frame, with the same value as the private
	/// relativeDistance.
	/// </summary>
	public float 		m_relativeDistance;
	
	public int 			m_coin;
	/// <summary>
	/// When true, a qualifying hit knocks the car over in slow motion instead of playing a hit
	/// animation. Cars where it is false get their Y position frozen while touching anything that
	/// isn't terrain.
	/// </summary>
	public bool 		isKnockdownCar = false;
	public bool 		isAnimStarted = false;
	/// <summary>
	/// Set after the one blocking swerve and cleared only in Start and OnEnable, so a car blocks at
	/// most once per activation.
	/// </summary>
	public bool 		isblocked;
	public float 		maxSpeed = 20f;
	
	public GameObject	indicatorPrefab;
	public Transform 	LeftIndicator;
	public Transform 	RightIndicator;
	public GameObject 	m_arrow;
	public bool			isNearTurn;
	public Transform shadow;
	#endregion
	
	#region private variables
	private bool 		m_Collided;
	private float deltaTime;
	private Vector3 position;
	private PlayerMotor _player;
	private Transform 	playerPos;
	private int 		m_layer;
	/// <summary>
	/// The route waypoint is kept here while a blocking target temporarily replaces waypointPos.
	/// GetBackToWaypoint restores it.
	/// </summary>
	private Vector3 	newWaypointPos;
	private AnimationClip currentAnimClip;
	/// <summary>
	/// True from a knockdown hit until Update ends the slow motion. While it is true,
	/// OnCollisionEnter ignores further hits.
	/// </summary>
	private bool knockDownHit = false;
	/// <summary>
	/// The Time.time at which the knockdown slow motion should end.
	/// </summary>
	private float delaytime;
	private TrafficManager mTrafficManager;
	private bool isKnockDownLeft;
	private bool isleft;
	#endregion
	#endregion
	
	void Start () 
	{
		rigidbody.solverIterationCount=1; // helps realtime physics calculations.
		
		rigidbody.maxAngularVelocity = 10;
		rigidbody.useConeFriction = false;
		
		rigidbody.Sleep();
		// On the first activation OnEnable runs before Start, so this leaves the car kinematic.
		// Later re-enables go through OnEnable only and make it non-kinematic.
		rigidbody.isKinematic = true;
		//Initialize incase we spawn this car afterwards.
		m_layer = LayerMask.NameToLayer("Terrain");
		_player = GameController.m_playerRef;
		playerPos = _player.transform;
		
		isblocked = false;
		speed = 15f;
		rotationSpeed = 5f;
		
		mTrafficManager = GameController.m_TrafficManager;
		// The destination is tempEndZone while tempSpawnObj is active, and end_zone otherwise.
		if( mTrafficManager.tempSpawnObj.active)
		{
			waypointPos = mTrafficManager.tempEndZone.position;
		}else
		{
			waypointPos = mTrafficManager.end_zone.position;
		}
		
		newWaypointPos = waypointPos;
		isNearTurn = false;
		
		if( isKnockdownCar )
		{
			knockDownHit = false;
		}
			
		// Samples the default clip at time zero to put the model back in its first animation pose.
		gameObject.SampleAnimation (animation.clip, 0);
		
		// The int overload of Random.Range excludes its upper bound, so low gives 10 to 14, Medium
		// 12 to 16 and high 15 to 19.
		if (m_difficulty == Difficulty.low) {
			maxSpeed = Random.Range (10, 15);
		}
		
		else if (m_difficulty == Difficulty.Medium) {
			maxSpeed = Random.Range (12, 17);
		}
		
		else if (m_difficulty == Difficulty.high) {
			maxSpeed = Random.Range (15, 20);
		}
	}
	 
	void OnEnable()
	{
		speed = 20;
		maxSpeed = 20f;
		isNearTurn = false;
		
		Vector3 oldPos = transform.position;
		oldPos.y = -0.15f;
		transform.position = oldPos ;
		
		isblocked = false;
		rigidbody.isKinematic = false;
		rotationSpeed = 5f;
		
		// mTrafficManager is only assigned in Start, which runs after the first OnEnable. The zero
		// check skips this block while no waypoint has been set.
		if( waypointPos != Vector3.zero ){
		if(mTrafficManager.tempSpawnObj.active)
			{
				waypointPos = mTrafficManager.tempEndZone.position;
			}else
			{
				waypointPos = mTrafficManager.end_zone.position;
			}
		newWaypointPos = waypointPos;}
		
		
		if( isKnockdownCar && knockDownHit )
		{
			knockDownHit =false;
		}
		
		gameObject.SampleAnimation (animation.clip, 0);
		shadow.gameObject.SetActiveRecursively(true);
	}
	
	public void OnInvisible (){
		if(!isNearTurn){
			gameObject.SetActiveRecursively(false);
		}else {
		gameObject.SetActiveRecursively(false);}
		
	}
	
	IEnumerator WaitandDeactive(){
		
		yield return new WaitForSeconds (8);
		
		if(!gameObject.GetComponentInChildren<Renderer>().isVisible){
			gameObject.SetActiveRecursively(false);
		}
		
	}
	
	void Update () {
		// No movement, timers or slow-motion handling run while the game is paused, reviving, over
		// or in no state.
		if ( !gameObject.active ||
			_player.gameSate == GameState.PAUSE || 
			_player.gameSate == GameState.REVIVE || 
			_player.gameSate == GameState.GAMEOVER || 
			_player.gameSate == GameState.NONE )
		{
			return;
		}
		
		if( waypointPos == Vector3.zero )
			return;
		
		if(!m_Collided)
		{
			position = transform.position;
			
			position.y = Mathf.Lerp(position.y, 0, GameController.deltaTime * 20); 
		}
		
		if( knockDownHit )
		{
			// While the player animation plays, delaytime is forced to zero, which makes dtime
			// negative so the slow motion ends this frame.
			if(_player.is_animation)
			{
				delaytime = 0f;
			}
			// dtime is the game time left before the knockdown ends. For example, it is set to
			// 0.3, so the last 0.1 runs at a 0.1 time scale. Because Time.time is scaled, the
			// whole stretch lasts about two real seconds.
			float dtime = delaytime -Time.time;
			
			if( dtime < 0.1f && dtime > 0f )
			{
				Time.timeScale = 0.1f;
			}
			// The timeScale check makes this restore run once.
			if( dtime < 0f && Time.timeScale != 1f )
			{
				_player.cam_state = CAMState.INGAME;
				Time.timeScale = 1f;
				Time.fixedDeltaTime = 0.04f;
				knockDownHit =false;
				
				GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_6");
				
				// Removes the MeshCollider that OnCollisionEnter added to the shadow's parent at
				// knockdown.
				MeshCollider mesh = shadow.parent.GetComponent<MeshCollider>();
				if(mesh != null)
				{
					Destroy(mesh);
				}
				
			}
			
		}
			
		deltaTime = GameController.deltaTime;
		position =	transform.position;
		
		// Coming within accuracy units of the turn waypoint switches the car to the manager's next
		// waypoint. The new waypoint is also saved in newWaypointPos, so a pending
		// GetBackToWaypoint returns to it.
		if(isNearTurn == true && Vector3.Distance(waypointPos, position) < accuracy)
		{
			waypointPos=mTrafficManager.nextWP;
			newWaypointPos = waypointPos;
		}
		
		relativeDistance = RelativeDistance(position, playerPos.position);
		
		// Within 50 units, a normal car drops to speed 15 and rerolls maxSpeed every frame until
		// it has blocked. Near a turn it keeps rerolling without ever blocking.
		if(m_normalMode == true && isblocked == false && relativeDistance < 50f)
		{
			speed = 15f;
			if (m_difficulty == Difficulty.low) {
				maxSpeed = Random.Range (10, 15);
			}
		
			else if (m_difficulty == Difficulty.Medium) {
				maxSpeed = Random.Range (12, 17);
			}
		
			else if (m_difficulty == Difficulty.high) {
				maxSpeed = Random.Range (15, 20);
			}
			if( isNearTurn == false)
			{
				NormalBlocking();
				isblocked  = true;
				
			}
		}
		
		// Aggressive blocking waits until the player is within 20 units, and can fire on the same
		// frame as normal blocking.
		if( m_aggresiveMode == true && isblocked == false && relativeDistance < 20f && isNearTurn == false )
		{
			AggressiveBlocking();
			isblocked = true;
		} 	
		
		// At speed zero the car neither turns nor moves until some other code sets speed above
		// zero.
		if (speed > 0f ) {
			Vector3 relative = waypointPos - position;
			
			// Speed steps up or down by 10 units per second every frame, so it ends up hovering
			// around maxSpeed. For example, going from 15 to 18 takes about 0.3 seconds.
			if(speed < maxSpeed)
			{
				speed += GameController.deltaTime * 10f;
			}
			else
			{
				speed -= GameController.deltaTime * 10f;
			}
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (relative), rotationSpeed * deltaTime);
		
			transform.Translate (0, 0, deltaTime * speed);
		}
		
	}
	
	void UpdateSpeed () {
		}
		
	#region Hit_Collision
	public void OnCollisionEnter (Collision collision) 
	{
		if(_player.gameSate == GameState.GAMEOVER || _player.gameSate == GameState.REVIVE)
		{
			return;
		}
		
		// Any contact makes the body dynamic, and OnCollisionExit makes it kinematic again.
		gameObject.rigidbody.isKinematic = false;
		if(knockDownHit)
		{
			return;
		}
		
		GameObject obj = collision.collider.gameObject;
		 
		if( obj.layer == m_layer )
		{
			return;
		}
		
		if(!isKnockdownCar)
		{
			transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		}
		
		// Only contacts on layer 10 or the Shield layer lead to the hit reactions below.
		if ( obj.layer == 10 || obj.layer == LayerMask.NameToLayer("Shield") ) 
		{
			m_Collided = true;
			
			if(isKnockdownCar && !knockDownHit)
			{
				// Random.Range(0, 2) returns 0 or 1, so each voice line has an even chance.
				if(Random.Range(0, 2) == 0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_13");
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_14");
				}
				
				shadow.gameObject.SetActiveRecursively(false);
				// This collider is temporary; Update destroys it when the slow motion ends.
				shadow.parent.gameObject.AddComponent<MeshCollider>();
				m_arrow.SetActiveRecursively(false);
				transform.rigidbody.constraints = RigidbodyConstraints.None;
				knockDownHit = true;
				GameController.m_soundHandler.Play("sfx/CarCollision");
				PlayKnockdown();
				
				if ( obj.layer == 10 || obj.layer == LayerMask.NameToLayer("Shield")) 
				{
					// PlayKnockdown has just set isKnockDownLeft, so the 500 impulse pushes the
					// car away from the player's side.
					if(isKnockDownLeft)
					{
						rigidbody.AddForce(transform.right * -500, ForceMode.Impulse);
					}
					else
					{
						rigidbody.AddForce(transform.right * 500, ForceMode.Impulse);
					}
					speed =0f;
				}
								
				// Scaling fixedDeltaTime with the time scale (0.04 × 0.2 = 0.008) keeps the same
				// number of physics steps per game second during slow motion. Update puts 0.04
				// back.
				Time.timeScale = 0.2f;
				Time.fixedDeltaTime = 0.04f * Time.timeScale;
					 
				delaytime = Time.time + 0.3f;
				_player.knockDownTransform = gameObject.transform;
				 
				 _player.cam_state = CAMState.SLOWMOTION;
				 
				 // The shared counter unlocks rewards at 1, 10, 20, 30, 50, 150 and 250 takedowns.
				 // Each reward is checked against a saved flag, so it is granted only once.
				 _player.m_KnockDown ++;
				if(_player.m_KnockDown == 1){
					// mentioned in Itunes as "Sorry my bad" 
					if(AchievementSaveManager.GetSorryMyBad()==0){
						GameManager.m_achievementManager.PostAchievement(AchievementName.SorryMyBad);
						AchievementSaveManager.SetSorryMyBad(1);
					}
					
					if(GameManager.m_missionManager.GetTakedown1Car()==0){
						GameManager.m_missionManager.SetTakedown1Car(1);
					}
				}
				else if(_player.m_KnockDown == 10){
					if(GameManager.m_missionManager.GetTakedown10cars()==0){
						GameManager.m_missionManager.SetTakedown10cars(1);
					}
				}
				else if(_player.m_KnockDown == 20){
					if(GameManager.m_missionManager.GetTakedown20cars()==0){
						GameManager.m_missionManager.SetTakedown20cars(1);
					}
				}
				else if(_player.m_KnockDown == 30){
					if(GameManager.m_missionManager.GetTakedown30cars()==0){
						GameManager.m_missionManager.SetTakedown30cars(1);
					}
				}
				else if(_player.m_KnockDown == 50){
					// mentioned in Itunes as "Sorry I'm bad" 
					if(AchievementSaveManager.GetSorryImBad()==0){
						GameManager.m_achievementManager.PostAchievement(AchievementName.SorryImBad);
						AchievementSaveManager.SetSorryImBad(1);
					}
				}
				else if(_player.m_KnockDown == 150){
					// mentioned in Itunes as "Not Sorry" 
					if(AchievementSaveManager.GetNotSorry()==0){
						GameManager.m_achievementManager.PostAchievement(AchievementName.NotSorry);
						AchievementSaveManager.SetNotSorry(1);
					}
				}
				else if(_player.m_KnockDown == 250){
					if(AchievementSaveManager.GetSpar()==0){
						GameManager.m_achievementManager.PostAchievement(AchievementName.Spar);
						AchievementSaveManager.SetSpar(1);
					}
				}
			}
			else
			{
				// Cars that are not knockdown cars only react visually and keep their speed.
				PlayAnimation();
			}
		}
		
	}
	
	public void OnCollisionStay (Collision collision) 
	{
		if(_player.gameSate == GameState.GAMEOVER || _player.gameSate == GameState.REVIVE)
		{
			return;
		}
		
		GameObject obj = collision.collider.gameObject;
		 
		if( obj.layer == m_layer )
		{
			return;
		}
		
		if(!isKnockdownCar)
		{
			transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		}
	}
	
	public void OnCollisionExit (Collision collision) 
	{
		if(_player.gameSate == GameState.GAMEOVER || _player.gameSate == GameState.REVIVE)
		{
			return;
		}
		
		// This runs before the terrain check, so leaving the terrain also makes the car kinematic.
		gameObject.rigidbody.isKinematic = true;
		
		GameObject obj = collision.collider.gameObject;
		 
		if( obj.layer == m_layer )
		{
			return;
		}
		
		transform.rigidbody.constraints = RigidbodyConstraints.None;
		m_Collided = false;
		
	}
	#endregion
	
	//  trigger where the car should stop his acceleration when a near by turn is closer.
	void OnTriggerEnter(Collider _collider){
		
		if(_player.gameSate == GameState.GAMEOVER || _player.gameSate == GameState.REVIVE)
		{
			return;
		}
		 
		// This fires only if the player is level with or behind the car. Within 5 units the car
		// stops dead; farther off it may speed up to 40. Either way isNearTurn suppresses
		// blocking.
		if(_collider.gameObject.tag == "DeactiveST" && IsPlayerForward()== true)
		{
			if( relativeDistance < 5f )
			{
				speed = 0f;
				maxSpeed = 0f;
				isNearTurn = true;
			}
			else
			{
				maxSpeed = 40f;
				isNearTurn = true;
			}
 		}
		if (_collider.gameObject.tag == "dollar")
		{
			_collider.gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnTriggerExit(Collider _collider){
		// Leaving the turn trigger restores the normal speeds and allows blocking again.
		if(_collider.gameObject.tag == "DeactiveST")
		{
			speed = 15f;
			maxSpeed = 20f;
			isNearTurn = false;
		}
	}
	
	// Mesuring the distance between the player and  an ai
	private float relativeDistance;
	
	private float RelativeDistance(Vector3 fromPosition,Vector3 toPosition){
		
		m_relativeDistance = Vector3.Distance(fromPosition, toPosition);
		return m_relativeDistance;
	}	
	
	private void NormalBlocking(){
		Vector3 localRelativePos = transform.InverseTransformPoint(playerPos.position);
		// The sign of the player's local x picks the side. At exactly zero the waypoint stays the
		// same, but the return is still scheduled.
		if(localRelativePos.x < 0.0f){
			
			waypointPos = leftTarget.position;
		}else if(localRelativePos.x > 0){
			
			waypointPos = rightTarget.position;
		}
		// Normal blocks hold their side target for 4 seconds; aggressive ones hold it for only
		// 0.65.
		StartCoroutine(GetBackToWaypoint(4f));
	}
	
	private void AggressiveBlocking(){
	 
		Vector3 localRelativePos = transform.InverseTransformPoint(playerPos.position);
		
		if(localRelativePos.x < 0.0f){
			
			waypointPos = leftAggressiveTarget.position;
		}else if(localRelativePos.x > 0){
			
			waypointPos = rightAgressiveTarget.position;
		}
		StartCoroutine(GetBackToWaypoint(0.65f));
	}
	
	// this function will bring, the car back to its normal waypoint in a specified amount of time.
	IEnumerator GetBackToWaypoint(float delay){
		yield return new WaitForSeconds(delay);
		// maxSpeed goes back to 20 no matter which difficulty range was rolled.
		waypointPos = newWaypointPos;
		maxSpeed = 20f;
	}
	
	 void PlayAnimation(){
		
		// isAnimStarted is never cleared in this code, so each car plays a hit animation at most
		// once.
		int randomMovementIndex = Random.Range(0, 2);
		if(!isAnimStarted)
		{
			Vector3 localRelativePos = transform.InverseTransformPoint(playerPos.position);
			string animStr;
			if(localRelativePos.x < 0.0f)
			{
				if( randomMovementIndex == 1 )
				{
					animStr = "LHIt";
				}
				else
				{
					animStr = "ForceRightGetHit";
				}
				animation.CrossFade( animStr );
				isAnimStarted = true;
				isleft = false;
			}
			else if(localRelativePos.x > 0.0f)
			{
				if( randomMovementIndex == 1 )
				{
					animStr = "RHIt";
				}
				else
				{
					animStr = "ForceLeftGetHit";
				}
				animation.CrossFade( animStr );
				isAnimStarted = true;
				isleft = true;
			}
		}
	}
	
	bool IsPlayerForward()
	{
		Vector3 localRelativePos = transform.InverseTransformPoint(playerPos.position);
		
		// Returns true when the player's local z is zero or less, that is, when the player is
		// level with or behind the car rather than ahead of it.
		if( localRelativePos.z > 0 )
		{
			return false;
		}
		
		return true;
	}
	
	void PlayKnockdown(){
		
		string animStr;
		
		Vector3 localRelativePos = transform.InverseTransformPoint(playerPos.position);
		
		// A player on the car's left plays KnockDown_Right and pushes the car right, and the
		// reverse for the right side. At x exactly zero nothing plays and isKnockDownLeft keeps
		// its old value.
		if(localRelativePos.x < 0.0f)
		{
			_player.isLeftKnockDown = false;
			
			animStr = "KnockDown_Right";
			// Plays the knockdown 3.2 times faster, which offsets some of the slow-motion time
			// scale.
			animation[animStr].speed = 3.2f;

			animation.CrossFade( animStr );
			isKnockDownLeft = false;
		}
		else if(localRelativePos.x > 0.0f)
		{
			_player.isLeftKnockDown = true;
			animStr = "KnockDown_Left";			
			animation[animStr].speed = 3.2f;

			animation.CrossFade( animStr );
			isKnockDownLeft = true;
		}
	}

}
