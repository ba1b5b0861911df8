/*
 * Spawns traffic cars, pickups and obstacle patterns ahead of the player, and changes which of
 * them appear as the player moves through numbered zones. Awake builds nine ObjectRecycler pools,
 * a main spawn trigger and an inactive temporary trigger used while turning. On every running
 * Update, the main spawn points are moved ahead of the player. Then, for each pool whose no-flag
 * is cleared, a timer gathers frame time and spawns once it passes that pool's interval.
 * TrafficDifficulty, called from Init and OnCarReset, switches pools on and off by zone through
 * ActivateRecycler and DeactivateRecycler. InitializePos reads start_zone, so SetZones must have
 * supplied it before the first running Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// controls how the and where to spawn traffic cars and ammount of traffic
/// 
/// </summary>
public class TrafficManager : MonoBehaviour {
	
	/// <summary>
	/// Parent found by the WorldTrigger tag in Awake; each of its children gets a trigger sphere of
	/// radius 50 and a DeactiveST component.
	/// </summary>
	private Transform trigger_group;
	private int trigger_count;
	
	/// <summary>
	/// Spawn intervals per category, compared in Update against timers that add
	/// GameController.deltaTime on each running frame. TrafficDifficulty overwrites some of them by
	/// zone, e.g. CAREASY_SPAWNTIME becomes 6.5 in zones 1 and 2.
	/// </summary>
	public float CAREASY_SPAWNTIME=4;
	public float CARMEDIUM_SPAWNTIME=4;
	public float CARHARD_SPAWNTIME=4;
	public float TAKEDOWN_CAR_SPAWNTIME=4;
	public float DOLLAR_SPAWNTIME=3;
	public float POWERUP_SPAWNTIME=8;
	
	/// <summary>
	/// Intervals for the three obstacle pattern pools; zone 4 sets PATTERN_EASY to 2 and the other
	/// two to 4.
	/// </summary>
	public float PATTERN_EASY=4;
	public float PATTERN_MEDIUM=4;
	public float PATTERN_DIFFICULT=4;
	
	public float DOLLAR_DURATION=8;
	

	
	/// <summary>
	/// Centre of the main spawn trigger, set by InitializePos and used by FindMiddlePoint for
	/// dollars and patterns.
	/// </summary>
	private Vector3 spawnPosObs;
	private Vector3 spawnPosCoin;
	
	/// <summary>
	/// Gap kept ahead of the player: InitializePos adds it to the player's distance from
	/// start_zone.
	/// </summary>
	public const int SPAWNDISTANCE=150;
	public float dollarDistance=20;
	
	[HideInInspector]
	public  float speed =0.01f;
	[HideInInspector]
	public  Vector3 direction=Vector3.zero;
	
	/// <summary>
	/// How far past the turn's start zone InitializeTempSpawnTrigger puts the temporary trigger.
	/// </summary>
	public float TurningTriggerDistance=120;
	
	/// <summary>
	/// Prefab arrays handed, with their lengths, to the matching pool in ActivateRecycler.
	/// </summary>
	public GameObject[] m_carEasy;
	public GameObject[] m_carMedium;
	public GameObject[] m_carHard;
	public GameObject[] m_dollarPrefArray;
	public GameObject[] m_takedownArray;
	public GameObject[] m_powerupArray;
	public GameObject[] m_PatternEasyArray;
	public GameObject[] m_PatternMediumArray;
	public GameObject[] m_PatternDifficultArray;
	/// <summary>
	/// Set to this component in Awake if still null, and returned by GetInstance.
	/// </summary>
	[HideInInspector]
	public TrafficManager my_instance;
	
	private List<TrafficCar> traffic_cars = new List<TrafficCar>();
	/// <summary>
	/// Four lane points across the road at +6.5, +3, -3 and -6.5 along the trigger's right axis;
	/// tempSpawnPos holds the same for the temporary trigger.
	/// </summary>
	private Vector3[] spawnPos = new Vector3[4];
	private Vector3[] tempSpawnPos = new Vector3[4];
	
	
	/// <summary>
	/// Zone pair from SetZones; direction is the normalized vector from start_zone to end_zone.
	/// </summary>
	[HideInInspector]
	public Transform start_zone = null;
	[HideInInspector]
	public Transform end_zone = null;
	
	private float width = 10;
	private int m_maxCarsToSpawn=10;
	
	/// <summary>
	/// True means the category is off, so Update skips its timer and spawning. Awake sets all of
	/// them to true whatever the inspector holds, and ActivateRecycler and DeactivateRecycler clear
	/// and set them later.
	/// </summary>
	public bool noEasyCar=true;
	public bool noMediumCar=true;
	public bool noHardCar=true;
	public bool noDollar=true;
	public bool noTakeDown=true;
	public bool noPowerUp=true;
	public bool noPatternEasy=true;
	public bool noPatternMedium=true;
	public bool noPatternHard=true;
	
	private PlayerMotor player_motor;
	
	private SphereCollider m_collider;
	private Rigidbody _rigidBody;
	private GameObject m_CarContainer;
	/// <summary>
	/// Replaced in Awake by a mask holding only the collision layer, so an inspector value does not
	/// survive; FindPoint tests lanes against it.
	/// </summary>
	public LayerMask m_layerMask;
	
	[HideInInspector]
	public GameObject spawnTriggerObj;
	[HideInInspector]
	public GameObject tempSpawnObj;
	[HideInInspector]
	public Transform tempEndZone;
	
	
	
	[HideInInspector]
	public Vector3 nextWP;
	
	[HideInInspector]
	public Vector3 spwanTriggerPosition;
	public Vector3 spawnTriggerOffset;
	
	
	GameObject cartoSpawn;
	int m_maxCars=0;
	/// <summary>
	/// Per-category timers. Each Spawn method zeroes its own timer before trying, so a failed
	/// attempt still waits a full interval.
	/// </summary>
	float m_elapsedTime=0.0f;
	float m_elaspedTimeMed=0.0f;
	float m_elapsedTimeHard=0.0f;
	float m_dollarelaspedTime=0.0f;
	float m_takedownelaspedTime=0.0f;
	float m_powerupelaspedTime=0.0f;
	
	float elapsedTimeEasyPattern=0.0f;
	float elapsedTimeMediumPattern=0.0f;
	float elapsedTimeHardPattern=0.0f;
	
	/// <summary>
	/// One pool per category; all nine are also put in objRecyclerList for DeactivateAllRecycler.
	/// </summary>
	ObjectRecycler recycler=null;
	ObjectRecycler recyclerMed=null;
	ObjectRecycler recyclerHard=null;
	ObjectRecycler dollarSeries=null;
	ObjectRecycler takedown_recycler=null;
	ObjectRecycler powerup_recycler=null;
	ObjectRecycler recyclerPatternEasy=null;
	ObjectRecycler recyclerPatternMedium=null;
	ObjectRecycler recyclerPatternHard=null;
	
	
	List<ObjectRecycler> objRecyclerList=new List<ObjectRecycler>();
	
	/// <summary>
	/// Last and current lane picked by FindPoint. Both start at 0, so the first call has to roll a
	/// new lane.
	/// </summary>
	int prevPoint=0;
	int newPoint =0;
	
	private int nextNumber=2;
	private  EvtManager evtManager=null;
	
	float currentTime=0;

	private bool isEventFlag;
	
	private float DeltaTime;
	
	private Vector3 tempSpawnPosition;
	
	/// <summary>
	/// Zone index fed to TrafficDifficulty; it starts at 1 for Init and is replaced by OnCarReset.
	/// </summary>
	int currZone=1;
	
	private GameObject[] m_dollarArray;
	private bool flag;
	/// <summary>
	/// Set when the looping cycle in TrafficDifficulty first wraps; nothing in this class clears
	/// it.
	/// </summary>
	private bool zone9;
	
	/// <summary>
	/// Builds the temporary and main spawn triggers before any Update or InitializeTempSpawnTrigger
	/// touches them. GameController's event manager and player are read once here, so both must
	/// already exist when this runs.
	/// </summary>
	void Awake()
	{
		if (my_instance == null)
		{
			my_instance = this;
		}
		
		
		
		noPowerUp=true;
		noEasyCar=true;
		noMediumCar=true;
		noHardCar=true;
		noDollar=true;
		noTakeDown=true;
		noPatternEasy=true;
		noPatternHard=true;
		noPatternMedium=true;
		
		// The shift builds a single-bit mask; if collision were layer 8, the mask would be 256.
		m_layerMask = 1 << LayerMask.NameToLayer("collision");
		
		trigger_group = GameObject.FindGameObjectWithTag("WorldTrigger").transform;
		
		foreach (Transform t in trigger_group)
		{
			GameObject zones = t.gameObject;
						
			SphereCollider zone_sc = zones.AddComponent<SphereCollider>();
			zones.AddComponent<DeactiveST>();
			
			zone_sc.radius = 50;
			zone_sc.isTrigger = true;
			
		}
		
		trigger_count= trigger_group.childCount;
		
		CreateTempSpawnTrigger();
		
		SetSpawnTrigger();
		
		evtManager=GameController.m_instance.m_evtManager;
		
		currentTime=0;
		
		
		player_motor =GameController.m_playerRef;
		
		recycler=new ObjectRecycler();
		recyclerMed=new ObjectRecycler();
		recyclerHard=new ObjectRecycler();
		takedown_recycler=new ObjectRecycler();
		dollarSeries=new ObjectRecycler();
		powerup_recycler=new ObjectRecycler();
		
		recyclerPatternEasy=new ObjectRecycler();
		recyclerPatternMedium=new ObjectRecycler();
		recyclerPatternHard=new ObjectRecycler();
		
		objRecyclerList.Add(recycler);
		objRecyclerList.Add(recyclerMed);
		objRecyclerList.Add(recyclerHard);
		objRecyclerList.Add(takedown_recycler);
		objRecyclerList.Add(dollarSeries);
		objRecyclerList.Add(powerup_recycler);
		
		objRecyclerList.Add(recyclerPatternEasy);
		objRecyclerList.Add(recyclerPatternMedium);
		objRecyclerList.Add(recyclerPatternHard);
	}
	
	/// <summary>
	/// Applies the traffic mix for the starting zone; currZone is 1 unless OnCarReset ran first.
	/// </summary>
	public void Init()
	{
		TrafficDifficulty(currZone);
	}
	
	void OnGUI()
	{
		// Releasing R resets every achievement value. OnGUI may run more than once in a frame, so
		// the reset can repeat within that frame.
		if(Input.GetKeyUp("r"))
		{
			ResetAchivement();
		}
		
	}

	
	
	/// <summary>
	/// Tries to place one easy car from its pool at a free lane of the main trigger. The timer is
	/// reset first, so giving up on an empty pool or a blocked lane still delays the next try by
	/// CAREASY_SPAWNTIME.
	/// </summary>
	private void SpawnCar()
	{
		
		m_elapsedTime=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=recycler.nextFree;
		if(obj==null)
		{
			
			return;
			
		}
		
		position=FindPoint();
		
		if(position==Vector3.zero)
		{
						
			return;
		}
		// Cars are placed only while the temporary turning trigger is off; during a turn the
		// attempt ends here with the timer already reset.
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Same steps as SpawnCar, for the medium pool and CARMEDIUM_SPAWNTIME.
	/// </summary>
	private void SpawnMedCar()
	{
	
		m_elaspedTimeMed=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=recyclerMed.nextFree;
		if(obj==null)
		{
	
			return;
		}
		
		position=FindPoint();
		
		
		if(position==Vector3.zero){
		
			return;
		}
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
		
	}
	/// <summary>
	/// Same steps as SpawnCar, for the hard pool and CARHARD_SPAWNTIME.
	/// </summary>
	private void SpawnHardCar()
	{
	
		m_elapsedTimeHard=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=recyclerHard.nextFree;
		if(obj==null)
		{
		
			return;
		}
		position=FindPoint();
		
		if(position==Vector3.zero){
			
			return;
		}
		
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
	}
	
	
	/// <summary>
	/// Same steps for the takedown pool; like the other cars, it is skipped while turning.
	/// </summary>
	private void SpawnTakeDown()
	{
	
		m_takedownelaspedTime=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=takedown_recycler.nextFree;
		if(obj==null)
		{
		
			return;
		}
		position=FindPoint();
		
		if(position==Vector3.zero){
		
			return;
		}
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
	
	}

	

	
	
	/// <summary>
	/// Dollars use the road centre from FindMiddlePoint. Unlike cars, they are also placed during a
	/// turn, taking the temporary trigger's rotation.
	/// </summary>
	private void SpawnDollar()
	{
		m_dollarelaspedTime=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=dollarSeries.nextFree;
		if(obj==null)
		{
			
			return;
		}
		
		
		
		position=FindMiddlePoint();
		
		if(position==Vector3.zero){
		
			return;
		}
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
		}
		else{
			
			obj.transform.position=position;
			obj.transform.rotation = tempSpawnObj.transform.rotation;
		}
		obj.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Uses a lane from FindPoint like the cars, but also spawns during a turn, when FindPoint
	/// picks from tempSpawnPos.
	/// </summary>
	private void SpawnPowerUp()
	{
		m_powerupelaspedTime=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=powerup_recycler.nextFree;
		if(obj==null)
		{
			
			return;
		}
		
		position=FindPoint();
		
		
		if(position==Vector3.zero){
		
			return;
		}
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
		}
		else{
			
			obj.transform.position=position;
			obj.transform.rotation = tempSpawnObj.transform.rotation;
		}
		
		obj.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Places a pattern from its pool at the active trigger's centre, facing that trigger. A
	/// blocked centre or an empty pool ends the try with the timer already reset.
	/// </summary>
	private void SpawnEasyPattern()
	{
	
		elapsedTimeEasyPattern=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=recyclerPatternEasy.nextFree;
		
		if(obj==null)
		{
		
			return;
		}
		
		position=FindMiddlePoint();
		
		if(position==Vector3.zero){
		
			return;
		}
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
		}
		else{
			
			obj.transform.position=position;
			obj.transform.rotation = tempSpawnObj.transform.rotation;
		}
		
		obj.SetActiveRecursively(true);
	}
	/// <summary>
	/// Same as SpawnEasyPattern, for the medium pool.
	/// </summary>
	private void SpawnMediumPattern()
	{
		elapsedTimeMediumPattern=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=recyclerPatternMedium.nextFree;
		
		if(obj==null)
		{
		
			return;
		}
		position=FindMiddlePoint();
		
		if(position==Vector3.zero){
		
			return;
		}
		
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
		else{
			
			obj.transform.position=position;
			obj.transform.rotation = tempSpawnObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Same as SpawnEasyPattern, for the hard pool.
	/// </summary>
	private void SpawnDifficultPattern()
	{
		elapsedTimeHardPattern=0.0f;
		Vector3 position=Vector3.zero;
		GameObject obj=recyclerPatternHard.nextFree;
		
		if(obj==null)
		{
		
			return;
		}
		position=FindMiddlePoint();
		
		if(position==Vector3.zero){
		
			return;
		}
		
		
		if(tempSpawnObj.activeSelf==false)
		{
			obj.transform.position=position;
			obj.transform.rotation = spawnTriggerObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
		else{
			
			obj.transform.position=position;
			obj.transform.rotation = tempSpawnObj.transform.rotation;
			obj.SetActiveRecursively(true);
		}
	
	}


	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so this rolls 0, 1 or 2 until the
	/// result differs from the last lane. For example, after lane 1 only 0 or 2 can follow.
	/// </summary>
	private Vector3 FindPoint()
	{
		Vector3 position=Vector3.zero;
		while(newPoint==prevPoint)
		{
			newPoint=UnityEngine.Random.Range(0,3);
		}
		prevPoint=newPoint;
		
		// Lanes come from the main trigger unless the turning trigger is active.
		if(tempSpawnObj.activeSelf==false)
		{
			position=spawnPos[newPoint];
		}
		else{
			position=tempSpawnPos[newPoint];
		}
		
		// Any collider on the collision layer within 8 units rejects the lane. Vector3.zero is the
		// failure value every caller checks, so a real point at the world origin would also count
		// as a failure.
		Collider[] colliders =Physics.OverlapSphere(position,8f,(int)m_layerMask);
		foreach(Collider col in colliders)
		{
		
			return Vector3.zero;
		}
		
		return position;
	}
	
	/// <summary>
	/// Returns the centre of whichever trigger is active, or Vector3.zero when anything on the
	/// collision, AICar or concrete layers lies within 5 units of it.
	/// </summary>
	private Vector3 FindMiddlePoint()
	{
		Vector3 position=Vector3.zero;
		
		if(tempSpawnObj.activeSelf==false)
		{
			position=spawnPosObs;
		}
		else{
			position=tempSpawnPosition;
		}
		
		Collider[] colliders =Physics.OverlapSphere(position,5f,(1<<LayerMask.NameToLayer("collision"))|(1<<LayerMask.NameToLayer("AICar"))|(1<<LayerMask.NameToLayer("concrete")));
		
		foreach(Collider col in colliders)
		{
			
			return Vector3.zero;
		}

		return position;
	}
	
	
	/// <summary>
	/// Stores the road segment the player is on. The normalized direction is what InitializePos
	/// pushes the spawn points along each frame.
	/// </summary>
	public void SetZones(Transform start,Transform end)
	{
		PlayerMotor playermotor=GameController.m_playerRef;
	
		start_zone = start;
		end_zone=end;
		
		
		direction=end_zone.position-start_zone.position;
		float distBetweenTrigs= direction.magnitude;
		float spacing = 20;
		int spawnsalong=(int)(distBetweenTrigs/spacing);
		if(spawnsalong>8)
			spawnsalong=8;
		
		direction.Normalize();
		Vector3 spwnInc = Vector3.zero;
		Debug.Log("offset   "+(end_zone.position-start_zone.position).magnitude);
		
		print ("TM sart:-    "+start_zone);
		print ("TM nde:- "+end_zone);
		
	}
	
	/// <summary>
	/// Builds the main spawn trigger. The world trigger spheres get no rigidbody in Awake, so this
	/// kinematic rigidbody with a tiny trigger sphere is what lets trigger events fire between them
	/// without physics moving it.
	/// </summary>
	private void SetSpawnTrigger()
	{
		spawnTriggerObj=new GameObject("SpawnTrigger");
		spawnTriggerObj.tag="DeactiveST";
		spawnTriggerObj.layer=14;
		
		_rigidBody =spawnTriggerObj.AddComponent<Rigidbody>();
		_rigidBody.isKinematic=true;
		
		m_collider=spawnTriggerObj.AddComponent<SphereCollider>();
		spawnTriggerObj.AddComponent<spawnTrigger>();
		
		

		m_collider.radius = 0.01f;
		m_collider.isTrigger = true;
	}
	
	
	
	/// <summary>
	/// Puts the main trigger SPAWNDISTANCE past the player's straight-line distance from
	/// start_zone, measured along direction. A player 30 units from start_zone gets a trigger 180
	/// units along the road.
	/// </summary>
	private void InitializePos()
	{
		
		
		spwanTriggerPosition=start_zone.position;
		spwanTriggerPosition+=direction*(SPAWNDISTANCE+( player_motor.transform.position- start_zone.position).magnitude);
		
		spawnTriggerOffset=start_zone.position;
		// spawnTriggerOffset follows the same rule with 5 instead of SPAWNDISTANCE, e.g. 35 units
		// for that same player.
		spawnTriggerOffset+=direction*( 5+( player_motor.transform.position- start_zone.position).magnitude);
		
		
		
		spawnTriggerObj.transform.position=spwanTriggerPosition;
		spawnTriggerObj.transform.forward=direction;
		
		

		// transform.right is read after forward is set, so the lanes follow the new facing and
		// span the road.
		Vector3 temp =spawnTriggerObj.transform.position;
		Vector3 rightAxis=spawnTriggerObj.transform.right;
		Vector3 lanePoint=temp +(rightAxis*6.5f);
		
		spawnPos[0]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		lanePoint=temp +rightAxis*3;
		spawnPos[1]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		lanePoint=temp +-rightAxis*3;
		spawnPos[2]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		lanePoint=temp+-(rightAxis*6.5f);
		spawnPos[3]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		
		
		spawnPosObs=temp;
		
	}
	
	/// <summary>
	/// Recomputes only spawnTriggerOffset, using the same 5-unit rule as InitializePos.
	/// </summary>
	private void InitializeLaserPosition()
	{
		spawnTriggerOffset=start_zone.position;
		spawnTriggerOffset+=direction*( 5+( player_motor.transform.position- start_zone.position).magnitude);
	}

	/// <summary>
	/// Re-seats the spawn points for the reset position and switches from the temporary turning
	/// trigger back to the main one. It then applies the difficulty for the given zone index; in
	/// the looping phase, TrafficDifficulty ignores the index and just advances newZone.
	/// </summary>
	public void OnCarReset(int currentindex)
	{
		InitializePos();
		
		InitializeLaserPosition();
		
		tempSpawnObj.SetActiveRecursively(false);
		spawnTriggerObj.SetActiveRecursively(true);
		
		currZone=currentindex;
		TrafficDifficulty(currZone);
		
		Debug.Log("current Zone : "+currZone);
	}
	
	
	
	public void OnSpawnTriggerEnterTrigger(Collider other)
	{

	}
	
	
	/// <summary>
	/// Returns my_instance, which Awake sets to this component.
	/// </summary>
	public TrafficManager GetInstance()
	{
		if(my_instance!=null)
			return my_instance;
		
		return null;
	}
	
	/// <summary>
	/// Does nothing in the pause, revive, game-over and starting states.
	/// </summary>
	void Update()
	{
		if(player_motor.gameSate==GameState.PAUSE||
			player_motor.gameSate==GameState.REVIVE||
			player_motor.gameSate==GameState.GAMEOVER ||
			player_motor.gameSate==GameState.STARTING)
			return;
		
			DeltaTime=GameController.deltaTime;
		
		
		// Runs every active frame so the main spawn points stay SPAWNDISTANCE ahead as the player
		// moves.
		InitializePos();
		
		// Below speed 20 the timers stop as well as the spawning, since they only advance further
		// down.
		if(player_motor.speed<20)
		{
			return;
		}
		
		#region Car Events
		if(!noEasyCar)
		{
			// An enabled category whose pool has a null objectList ends the whole Update, so no
			// later category advances its timer this frame.
			if(recycler.objectList==null)
			{
				return;
			}
			// The test uses >, so with an interval of 4 the spawn comes on the first frame the
			// total passes 4. SpawnCar then zeroes the timer, dropping any overshoot.
			m_elapsedTime+= DeltaTime;
			if(m_elapsedTime > CAREASY_SPAWNTIME) 
			{
				SpawnCar();
			}
		}
		
		
		if(!noMediumCar)
		{
			if(recyclerMed.objectList==null)
			{
				return;
			}
			m_elaspedTimeMed+= DeltaTime;
			if(m_elaspedTimeMed > CARMEDIUM_SPAWNTIME) 
			{
				SpawnMedCar();
			}
		}
		
		
		if(!noHardCar)
		{
			if(recyclerHard.objectList==null)
			{
				return;
			}
			m_elapsedTimeHard+= DeltaTime;
			if(m_elapsedTimeHard > CARHARD_SPAWNTIME) 
			{
				SpawnHardCar();
			}
		}
		
		
		if(!noDollar)
		{
			if(dollarSeries.objectList==null)
			{
				return;
			}
			m_dollarelaspedTime= m_dollarelaspedTime+ DeltaTime;
			if(m_dollarelaspedTime > DOLLAR_SPAWNTIME) 
			{
				this.SpawnDollar();
			}
		}
		
		
		if(!noTakeDown)
		{
			if(takedown_recycler.objectList==null)
			{ 
				return;
			}
			m_takedownelaspedTime = m_takedownelaspedTime+ DeltaTime;
			if(m_takedownelaspedTime > TAKEDOWN_CAR_SPAWNTIME) 
			{
				SpawnTakeDown();
			}
		}
		
		
		if(!noPowerUp)
		{
			if(powerup_recycler.objectList==null)
			{
				return;
			}
			m_powerupelaspedTime =m_powerupelaspedTime + DeltaTime;
			if(m_powerupelaspedTime > POWERUP_SPAWNTIME) 
			{
				SpawnPowerUp();
			}
		}
		
		#endregion
		
		#region Pattern Events
		
		// Patterns follow the same timer rule as the cars, but spawn at the road centre.
		if(!noPatternEasy)
		{
			if(recyclerPatternEasy.objectList==null)
			{
				return;
			}
			elapsedTimeEasyPattern = elapsedTimeEasyPattern + DeltaTime;
			if(elapsedTimeEasyPattern > PATTERN_EASY) 
			{
				SpawnEasyPattern();
			}
		}
		
		
		if(!noPatternMedium)
		{
			if(recyclerPatternMedium.objectList==null)
			{
				return;
			}
			elapsedTimeMediumPattern =elapsedTimeMediumPattern + DeltaTime;
			if(elapsedTimeMediumPattern > PATTERN_MEDIUM) 
			{
				SpawnMediumPattern();
			}
		}
		
		
		if(!noPatternHard)
		{
			if(recyclerPatternHard.objectList==null)
			{
				return;
			}
			elapsedTimeHardPattern =elapsedTimeHardPattern + DeltaTime;
			if(elapsedTimeHardPattern > PATTERN_DIFFICULT) 
			{
				SpawnDifficultPattern();
			}
		}
		#endregion
	}
	
	
	
	
	
	

	
	void TrafficCycle()
	{
	}
	
	/// <summary>
	/// Created inactive. Its activeSelf is the switch every Spawn and Find method reads to choose
	/// between the main and turning spawn points.
	/// </summary>
	private void CreateTempSpawnTrigger()
	{
		
		tempSpawnObj=new GameObject("tempSpawnTrigger");
		tempSpawnObj.layer=0;
		tempSpawnObj.SetActiveRecursively(false);
		
	}
	
	/// <summary>
	/// Switches spawning to a turn by disabling the main trigger and placing tempSpawnObj
	/// TurningTriggerDistance (120 by default) from startzone along a_direction. Its lanes are
	/// fixed here until the next call, unlike the main lanes rebuilt every frame. OnCarReset
	/// switches back.
	/// </summary>
	public void InitializeTempSpawnTrigger(Transform startzone,Transform endzone,int nextWaypt,Vector3 a_direction)
	{
		nextWP =endzone.position;
		tempEndZone=endzone;		
		
		spawnTriggerObj.SetActiveRecursively(false);
		
		tempSpawnObj.SetActiveRecursively(true);
		
		tempSpawnObj.transform.forward=a_direction;
		
		
		tempSpawnPosition=startzone.position;
		tempSpawnPosition+=tempSpawnObj.transform.forward*TurningTriggerDistance;
		tempSpawnObj.transform.position=tempSpawnPosition;
		
		
		Vector3 temp =tempSpawnObj.transform.position;
		Vector3 rightAxis=tempSpawnObj.transform.right;
		Vector3 lanePoint=temp +(rightAxis*6.5f);
		
		tempSpawnPos[0]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		lanePoint=temp +rightAxis*3;
		tempSpawnPos[1]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		lanePoint=temp +-rightAxis*3;
		tempSpawnPos[2]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		lanePoint=temp+-(rightAxis*6.5f);
		tempSpawnPos[3]=new Vector3(lanePoint.x,lanePoint.y,lanePoint.z);
		
	}
	
	
	private bool enterOnce=false;
	private int newZone=0;
	private int[] randomIndex;
	
	
	
	
	/// <summary>
	/// Works in two phases. Until an index above 15 arrives, each index from 1 to 15 has its own
	/// mix of pools and events. After that, enterOnce stays true and the index is ignored: each
	/// call advances newZone from 1 to 8, with pairs 1-2, 3-4, 5-6 and 7-8 sharing a setup. The
	/// ninth call wraps back and counts a circuit.
	/// </summary>
	private void TrafficDifficulty(int currentZone)
	{
		
		if(!enterOnce)
		{
		
			if(currentZone==1|| currentZone==2)
			{
			
				DOLLAR_SPAWNTIME=1;
				CAREASY_SPAWNTIME =6.5f;
				ActivateRecycler(recycler);
				ActivateRecycler(dollarSeries);
			}
			else if(currentZone==3)
			{
				// Deactivating and then activating the same pool leaves its no-flag cleared, while
				// the retry coroutine from DeactivateRecycler has already been started on that
				// pool.
				DeactivateRecycler(recycler);
				DeactivateRecycler(dollarSeries);
				ActivateRecycler(powerup_recycler);
				ActivateRecycler(recycler);
				ActivateRecycler(recyclerPatternEasy);
				
				if(UnityEngine.Random.Range(0,2)==0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_8");
			
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_4");
	
				}
				
				noPowerUp=false;
			}
			else if(currentZone==4)
			{
				DeactivateRecycler(recycler);
				DeactivateRecycler(recyclerPatternEasy);
				// Zone 4 speeds up easy patterns to an interval of 2 and sets the takedown
				// interval to 8 below.
				PATTERN_EASY=2;
				PATTERN_MEDIUM=4;
				PATTERN_DIFFICULT=4;
				
				ActivateRecycler(recycler);
				ActivateRecycler(recyclerPatternMedium);
				
				if(UnityEngine.Random.Range(0,2)==0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_10");
			
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_5");
	
				}
				
				ActivateRecycler(takedown_recycler);
				TAKEDOWN_CAR_SPAWNTIME=8;
			}
			else if(currentZone==5)
			{
				DeactivateRecycler(recycler);
				DeactivateRecycler(recyclerPatternMedium);
				
				


				evtManager.StartEvent(Evt.HELICOPTER);
			}
			
			else if(currentZone==6)
			{
		
				evtManager.StartEvent(Evt.NOEVENT);
				ActivateRecycler(recycler);
				ActivateRecycler(recyclerPatternHard);
			}
			else if(currentZone==7)
			{
				DeactivateRecycler(recycler);
				DeactivateRecycler(recyclerPatternHard);
				ActivateRecycler(recycler);
				ActivateRecycler(recyclerPatternMedium);
			}
			else if(currentZone==8|| currentZone==9)
			{
			
				DeactivateRecycler(recycler);
				evtManager.StartEvent(Evt.HELICOPTER);
			}
			else if(currentZone==10)
			{
				DeactivateRecycler(recyclerPatternMedium);
				
				evtManager.StartEvent(Evt.NOEVENT);
				
				ActivateRecycler(recyclerMed);
				ActivateRecycler(recyclerPatternMedium);
			}
			
			else if(currentZone==11)
			{
				DeactivateRecycler(recyclerMed);
				DeactivateRecycler(recyclerPatternMedium);
				ActivateRecycler(recyclerHard);
				ActivateRecycler(recyclerPatternMedium);
			}
			else if(currentZone==12)
			{
				DeactivateRecycler(recyclerHard);
				DeactivateRecycler(recyclerPatternMedium);
				ActivateRecycler(recycler);
				ActivateRecycler(recyclerPatternHard);
			}
			else if(currentZone==13)
			{
				DeactivateRecycler(recycler);
				DeactivateRecycler(recyclerPatternHard);
				
				//Helicopter
				evtManager.StartEvent(Evt.HELICOPTER);
				
				ActivateRecycler(recyclerPatternMedium);
			}
			else if(currentZone==14)
			{
				evtManager.StartEvent(Evt.NOEVENT);
				DeactivateRecycler(recyclerPatternMedium);
				
				//Helicopter
				evtManager.StartEvent(Evt.HELICOPTER);
				
				ActivateRecycler(recyclerPatternHard);

			}
			else if(currentZone==15)
			{
				evtManager.StartEvent(Evt.NOEVENT);
				DeactivateRecycler(recyclerPatternHard);
				
				//Helicopter
				evtManager.StartEvent(Evt.HELICOPTER);
				
			}

		}
		

		// Entered on the first index above 15, and on every later call once enterOnce is set,
		// whatever the index.
		if(currentZone>15 || enterOnce)
		{
			enterOnce=true;
			newZone=newZone+1;
			// On the ninth step, plays the lap voice and counts a circuit on the player. On the
			// first or second circuit it sets Salute and IMDon to 1 if they are still 0, then
			// restarts at step 1.
			if(newZone==9)
			{
				zone9=true;
				GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_6");
				
				newZone=1;
				player_motor.m_circuts++;
				
				if(player_motor.m_circuts==1||player_motor.m_circuts==2)
				{
					if(AchievementSaveManager.GetSalute()==0)
					{
				
						AchievementSaveManager.SetSalute(1);
					}
					if(AchievementSaveManager.GetIMDon()==0)
					{
					
						AchievementSaveManager.SetIMDon(1);
					}
				}
				
				DeactivateRecycler(recyclerMed);
				evtManager.StartEvent(Evt.NOEVENT);
				
			}
			
			
			
			
			if(newZone==1||newZone==2)
			{
				// zone9 stays true after the first wrap, so only the first pass through steps 1-2
				// stops events and the medium pool here; each wrap already does both itself.
				if(!zone9)
				{
					evtManager.StartEvent(Evt.NOEVENT);
					DeactivateRecycler(recyclerMed);
				}
				if(UnityEngine.Random.Range(0,2)==0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_10");
			
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_5");
	
				}
				
				ActivateRecycler(recyclerHard);
				ActivateRecycler(recyclerPatternEasy);
			}
			else if(newZone==3|| newZone ==4)
			{
				DeactivateRecycler(recyclerHard);
				DeactivateRecycler(recyclerPatternEasy);
				
				ActivateRecycler(recycler);
				ActivateRecycler(recyclerPatternHard);
				
				if(UnityEngine.Random.Range(0,2)==0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_13");
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_14");
				}
			}
			else if(newZone==5||newZone==6)
			{
				DeactivateRecycler(recycler);
				DeactivateRecycler(recyclerPatternHard);
				
				ActivateRecycler(recyclerMed);
				ActivateRecycler(recyclerPatternMedium);
				
				if(UnityEngine.Random.Range(0,2)==0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_10");
			
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_5");
	
				}
			}
			else if(newZone==7 || newZone ==8)
			{
				DeactivateRecycler(recyclerMed);
				DeactivateRecycler(recyclerPatternMedium);
				
				if(player_motor.m_currentindex !=18 && player_motor.m_currentindex !=19)// stop helicopter at 18 and 19
				{
					//Helicopter
					evtManager.StartEvent(Evt.HELICOPTER);
				}
				ActivateRecycler(recyclerPatternHard);
				
				if(UnityEngine.Random.Range(0,2)==0)
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_13");
				}
				else
				{
					GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_14");
				}
				
				GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_6");
			}
			
			
			
		}
	 
	}
	
	/// <summary>
	/// Matches the pool by Equals against each field, fills it from the paired prefab array and
	/// clears that category's no-flag. A pool that matches none of the fields is left alone. A null
	/// prefab array throws when its Length is read.
	/// </summary>
	private void ActivateRecycler(ObjectRecycler a_recycler)
	{
		
		
		if(a_recycler.Equals(recycler))
		{
			recycler.ActivateRecycler(m_carEasy,m_carEasy.Length );
			noEasyCar=false;
		}
		else if(a_recycler.Equals(recyclerMed))
		{
			recyclerMed.ActivateRecycler(m_carMedium,m_carMedium.Length );
			noMediumCar=false;
			
		}
		else if(a_recycler.Equals(recyclerHard))
		{
			
			recyclerHard.ActivateRecycler(m_carHard,m_carHard.Length );
			noHardCar=false;
		}
		else if(a_recycler.Equals(takedown_recycler))
		{
			
			takedown_recycler.ActivateRecycler(m_takedownArray,m_takedownArray.Length );
			noTakeDown=false;
		}
		else if(a_recycler.Equals(powerup_recycler))
		{
			
			powerup_recycler.ActivateRecycler(m_powerupArray,m_powerupArray.Length );
			noPowerUp=false;
		}
		else if(a_recycler.Equals(dollarSeries))
		{
			
			dollarSeries.ActivateRecycler(m_dollarPrefArray,m_dollarPrefArray.Length );
			noDollar=false;
		}
		else if(a_recycler.Equals(recyclerPatternEasy))
		{
			
			recyclerPatternEasy.ActivateRecycler(m_PatternEasyArray,m_PatternEasyArray.Length );
			noPatternEasy=false;
		}
		else if(a_recycler.Equals(recyclerPatternMedium))
		{
		
			recyclerPatternMedium.ActivateRecycler(m_PatternMediumArray,m_PatternMediumArray.Length );
			noPatternMedium=false;
		}
		else if(a_recycler.Equals(recyclerPatternHard))
		{
		
			recyclerPatternHard.ActivateRecycler(m_PatternDifficultArray,m_PatternDifficultArray.Length );
			noPatternHard=false;
		}
	}
	
	/// <summary>
	/// A pool whose objectList is null is skipped entirely, flag included. Otherwise the category's
	/// flag is set at once, so Update stops spawning from it immediately, while the pool's own
	/// shutdown is retried by DeactivateRecursively.
	/// </summary>
	private void DeactivateRecycler(ObjectRecycler objRecycler)
	{
		if(objRecycler.objectList==null)
		{
			return;
		}
		if(objRecycler.Equals(recycler))
		{
			noEasyCar=true;
		}
		else if(objRecycler.Equals(recyclerMed))
		{
			noMediumCar=true;
		}
		else if(objRecycler.Equals(recyclerHard))
		{
			noHardCar=true;
		}
		else if(objRecycler.Equals(takedown_recycler))
		{
			noTakeDown=true;
		}
		else if(objRecycler.Equals(powerup_recycler))
		{
			noPowerUp=true;
		}
		else if(objRecycler.Equals(dollarSeries))
		{
			noDollar=true;
		}
		else if(objRecycler.Equals(recyclerPatternEasy))
		{
			noPatternEasy=true;
		}
		else if(objRecycler.Equals(recyclerPatternMedium))
		{
			noPatternMedium=true;
		}
		else if(objRecycler.Equals(recyclerPatternHard))
		{
			noPatternHard=true;
		}
		
		StartCoroutine(	 DeactivateRecursively(objRecycler));
	}
	
	
	
	/// <summary>
	/// Calls the one-argument DeactivateRecycler on each pool whose objectList is not null.
	/// No-flags are left unchanged and no retry coroutine is started. The loop variable shadows the
	/// recycler field.
	/// </summary>
	public void DeactivateAllRecycler()
	{
		foreach(ObjectRecycler recycler in objRecyclerList)
		{
			if(recycler.objectList!=null)
			{
				recycler.DeactivateRecycler(recycler);
			}
		}
	}
	
	
	/// <summary>
	/// Calls the pool's parameterless DeactivateRecycler. While it returns false, this waits one
	/// second and starts a fresh coroutine to try again, stopping at the first true.
	/// </summary>
	IEnumerator DeactivateRecursively(ObjectRecycler objRecycler)
	{
		if(!objRecycler.DeactivateRecycler())
		{
			yield return new WaitForSeconds(1);
			StartCoroutine(DeactivateRecursively(objRecycler));
		}
	}
	
	private void SpeedandSpawnTimeCalculation()
	{
		if(player_motor.CARMAXSPED<=40)
		{
		
		}
	}
	
	
	
	/// <summary>
	/// Writes 0 to each listed achievement through AchievementSaveManager, including Salute and
	/// IMDon, which TrafficDifficulty sets on early circuits.
	/// </summary>
	public void ResetAchivement()
	{
		Debug.Log("reseted the achievements");
		AchievementSaveManager.SetSorryMyBad(0);
		AchievementSaveManager.SetSorryImBad(0);
		AchievementSaveManager.SetNotSorry(0);
		AchievementSaveManager.SetSpar(0);
		AchievementSaveManager.SetSalute(0);
		AchievementSaveManager.SetIMDon(0);
		AchievementSaveManager.SetTrouble(0);
		AchievementSaveManager.SetTan(0);
		AchievementSaveManager.SetSunburn(0);
		AchievementSaveManager.SetNature(0);
		AchievementSaveManager.SetLover(0);
		AchievementSaveManager.SetHoarder(0);
		AchievementSaveManager.SetMoney(0);
		AchievementSaveManager.SetLikeMoney(0);
		AchievementSaveManager.SetEat(0);
		AchievementSaveManager.SetDrifter(0);
		AchievementSaveManager.SetSurvivor(0);
		AchievementSaveManager.SetAlmost(0);
		AchievementSaveManager.SetGetaway(0);

	}
	
}
