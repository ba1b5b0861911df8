/*
 * Drives the player car through an endless chase: Update runs a GameState machine that moves the
 * car and steers it from device tilt (the Horizontal axis in the editor), and LateUpdate places
 * the camera according to a separate CAMState. The road is a ring of TurningTrigger children under
 * the object tagged WorldTrigger. m_currentindex and m_nextindex are 1-based positions in that
 * ring, and the start and end zone transforms derived from them are passed to the traffic manager.
 * After CheckAcceleration shows a swipe arrow, a horizontal pointer jump in OnGUI calls
 * OnTurningTrigger, which turns the car and advances the zones through ResetZones. HitCount spends
 * health upgrades until none are left and then calls CreateBust. After a bust, OnRevive puts the
 * car back through ReviveInit, or OnGameOver ends the run and SaveStats writes the totals to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerMotor : MonoBehaviour
{
	/// <summary>
	/// Speed ceiling used by Update's acceleration rule. InitPlayer and OnRevive reset it to 40, so
	/// any Inspector value is replaced once the run starts.
	/// </summary>
	public int CARMAXSPED = 40;
	private const int m_totalLife = 6;
	/// <summary>
	/// Gates the whole frame. GAMEOVER, REVIVE and PAUSE make Update return at once, and GAMEOVER,
	/// REVIVE and TUTORIAL also make OnGUI ignore swipes.
	/// </summary>
	public GameState gameSate;
	/// <summary>
	/// Chooses the branch in ChaseCamera. It changes independently of gameSate, so a bust can hold
	/// the camera in BUST or COPBUST while gameSate is already REVIVE.
	/// </summary>
	public CAMState cam_state;
    public Transform tespoint;
	

	/// <summary>
	/// Seconds the siren timer in Update runs before the siren sound is stopped and isTimerRunning
	/// is cleared.
	/// </summary>
	public float CAUGHT_DURATION = 10.0f;
	public float speed = 40.0f;
	
	public GameObject busted_explosion;
    public GameObject Fire;
	
	
	/// <summary>
	/// Starts at 0. The INGAME branch keeps it at or above cam_MaxDisatance: from 0 it jumps to 5
	/// on the first frame, and from a bust distance of 10 it drops 0.05 per frame, reaching 5 after
	/// 100 frames.
	/// </summary>
	private float cam_distance;
	
	/// <summary>
	/// Raised by 0.01 per frame in INGAME until it reaches cam_maxheight.
	/// </summary>
	public float cam_height;
	public float cam_maxheight;

    private float track_width = 20.0f;
	
	public float cam_MaxDisatance = 5.0f;
	public float cam_speed = 5.0f;
	
	
	public float cam_lookdistance;
	
	/// <summary>
	/// Camera shake state. HitCount sets wobbleTime to wobbleMaxTime, and ChaseCamera counts it
	/// down and scales the jitter by the fraction that remains.
	/// </summary>
	private Vector3 wobbleVector = Vector3.zero;
    private float wobbleTime = 0.0f;
    private float wobbleMaxTime = 2.0f;
	public float mCameraShakeIntensity = 0.2f;
	
	/// <summary>
	/// Set by OnTurningTrigger and cleared by ResetCar. While it is true, Update still changes
	/// speed but returns before steering and moving the car.
	/// </summary>
	public bool is_animation = false;
	
	public GUITexture swipe_arrow;
	public Texture arrow_left;
	public Texture arrow_right;
	
	/// <summary>
	/// Once the car body comes this close to startZone during a turn prompt, OnGUI sets lockSwipe
	/// and stops reading swipes.
	/// </summary>
	public float maxSwipeDistance = 7f;
	
	public bool swiped = false;
	
	/// <summary>
	/// Heading code used by GetSide: 0 is left, 1 right, 2 forward, 3 back. Update also uses it to
	/// pick the base yaw.
	/// </summary>
	private int side = 3;
	
	/// <summary>
	/// TurningTrigger components under world_triggers. They are indexed with the same 1-based zone
	/// numbers minus one as world_triggers.GetChild, so the component order and the child order
	/// must line up.
	/// </summary>
	[HideInInspector]
	public TurningTrigger[] m_triggers;

	public GUIText guihealth;
	public CarAnim carAnim;
	
	
	
	public GameObject GameOver;
	public Transform GameOverPos;
	
	public GameObject siren;
    public GameObject shieldObj;
	
	public bool GAMEOVER=false;
	public bool isTimerRunning=false;
	public AudioSource playerAudio;
	public AudioSource policeSiren;
	public AudioSource HeliAudio;
	public AudioSource Loosing;
	public AudioSource WallScrap;
	
	
	[HideInInspector]
	public int m_KnockDown=0;
	[HideInInspector]
	public int m_circuts=0;
	[HideInInspector]
	public int m_beach=0;
	[HideInInspector]
	public int m_forest=0;
	
	/// <summary>
	/// Coins for this run, shown in ScoreText every frame. OnRevive deducts the revive price from
	/// here first, and SaveStats adds what is left to m_overallCoins.
	/// </summary>
	[HideInInspector]
	public int coins_collected = 0;
	[HideInInspector]
	public int m_turns = 0;
	[HideInInspector]
	public int m_leftTurns = 0;
	[HideInInspector]
	public int m_rightTurns = 0;
	
	/// <summary>
	/// m_hit counts hits in this run for the bump-8 mission. m_overallHits is loaded from
	/// PlayerPrefs and raised on each hit as well, so SaveStats writes it back unchanged.
	/// </summary>
	[HideInInspector]
	public int m_hit = 0;
	[HideInInspector]
	public int m_overallHits=0;
	
	[HideInInspector]
	public int m_overallCoins = 0;
	[HideInInspector]
	public int m_overallTurns = 0;
    [HideInInspector]
    public int m_powerUps = 0;
    [HideInInspector]
    public int m_overallRush = 0;
	
	
	public GameObject MenuAnimations;
	public GameObject m_donCarMesh;
	Texture m_donCarMeshTexture;
	
	public bool isMagnet = false;
	public GameObject magnetfx;
	
	public GameObject speedfx;
	
	
	public Transform cam_trasnform;
	public Transform mytransform;
	
	/// <summary>
	/// Sum of the world-space distance moved each Update frame, with no unit conversion. It drives
	/// the distance achievements and the posted score.
	/// </summary>
	[HideInInspector]
	public float miles_travelled = 0;
	[HideInInspector]
	public float m_overallmiles = 0;
	
	public int hitCount=0;
	
    public bool m_deactiveST = false;

	public GameObject m_CopCar;
	
	public GameObject m_lifeObj;
		
	public GUIText speedGUI;
	
	public Vector4 shieldColorStart;
	
	public GameObject shadow;
	
	private Transform body_transform;
	
	/// <summary>
	/// The z component is copied from game_direction each frame. The x component holds the smoothed
	/// tilt and is added to the base yaw in radians.
	/// </summary>
	public Vector3 steer_direction;
	private Vector3 max_steering;
	private Vector3 car_steering;
	
	private Vector3 prev_position;
	private Vector3 initial_position;

    public bool isLeftKnockDown = false;
    public Transform knockDownTransform;
	
	private float prev_acc = 0;
	
	
	/// <summary>
	/// Low-pass filtered tilt that feeds steer_direction.x.
	/// </summary>
	private float mAccelX;
	private float mTilt;
	
	private float acc_diff = 0;
	/// <summary>
	/// True from CheckAcceleration until a swipe turns the car. ReviveInit also reads it to decide
	/// whether the car respawns at the zone being approached or the current one.
	/// </summary>
	private bool check_acceleration = false;
	
	/// <summary>
	/// Pointer x from the previous OnGUI call. OnGUI can run several times per frame, so the swipe
	/// delta is measured between calls, not between frames.
	/// </summary>
	private float mouse_prevx = 0;
	private float delta_time;
	
	private TurningTrigger current_trigger;
	private TurningTrigger next_trigger;
	private int trigger_count=0;
	
	/// <summary>
	/// 1-based index of the zone the car is in. m_nextindex is the following zone and wraps from
	/// m_Triggercount back to 1.
	/// </summary>
	public int m_currentindex = 0;
    private int m_nextindex=0;
    /// <summary>
    /// Side the car will face after the pending turn, as given to CheckAcceleration.
    /// </summary>
    private int next_side;

   

	
	private Transform world_triggers;
	
	private PlayerLife plife;
	private Vector3 velocity = Vector3.zero;
	
	/// <summary>
	/// Always one of the four axis vectors from GetSide. GetTriggerDirection and OnTurningTrigger
	/// depend on exactly one of x and z being zero.
	/// </summary>
	private Vector3 game_direction;
	/// <summary>
	/// Set by GetTriggerDirection when a prompt appears, so the TURNING camera can swing behind the
	/// new heading.
	/// </summary>
	private Vector3 game_direction_next;

    private SoundManager m_soundManager;

    private float timer = 0;

    private Vector3 copSirenPos;
    private Vector3 copSirenDefaultPos;
    private GameObject go;
	
	
	bool _shield;
	bool _speedUp;
	bool _rush;

    /// <summary>
    /// Starting zone. It is read from the "hackindex" PlayerPrefs key on a restart and is otherwise
    /// 1.
    /// </summary>
    private int hackindex = 1;
    private Transform startZone;
    private Transform endZone;

    private TextMesh miles_text;
    private TextMesh coins_text;
	
	/// <summary>
	/// Counts turn prompts in this run. EnableSwipe raises it, InitPlayer clears it and ReviveInit
	/// does not, so after a revive it still picks the spawn offset.
	/// </summary>
	public int currentIndex = 0;
	
	[HideInInspector]
	public TutorialHandler tutorialHandler;
	[HideInInspector]
	public DialogHandler dialogHandler;
    [HideInInspector]
    public AchievementPopUp achivementPopUp;
	
	/// <summary>
	/// Time spent in the BUST or COPBUST camera. Past 3.5 s or 2.5 s respectively the losing sound
	/// plays and the camera goes IDLE.
	/// </summary>
	private float gameOverTime=0;
	
	/// <summary>
	/// Once set, OnGUI ignores swipes until InitPlayer or ReviveInit clears it.
	/// </summary>
	private bool lockSwipe=false;
    private bool bannerOnTop = true;
    /// <summary>
    /// Loaded from PlayerPrefs and raised by one on every bust. The 5-game mission and the 50-game
    /// achievement test for exact equality, so they trigger only on the bust that reaches the
    /// number.
    /// </summary>
    private int gamePlayedNumber;
    /// <summary>
    /// Countdown in seconds before the first-run tutorial appears in the GAMESTART state.
    /// </summary>
    private float startTime;

    public bool bustedtheCar = false;

    public GameObject comicCam;
    public GameObject crashPanel;

    /// <summary>
    /// Loaded from PlayerPrefs. m_HealthUpgrade also serves as the number of hits this run can
    /// still absorb: HitCount decrements it, and OnRevive reloads it.
    /// </summary>
    public int m_HealthUpgrade = 0;
    public int m_ShieldUpgrade = 0;
    public int m_NitroUpgrade = 0;
    public int m_MagnetUpgrade = 0;

    int m_Triggercount = 0;
    public int reviveCoins = 500;

    public GameObject RevivePrefab;
    GameObject ComicPanelObj;
    GameObject CrashPanelObj;

    public GameObject m_LeftSidefx;
    public GameObject m_RightSidefx;

    int index = 0;
    int next_index = 0;

    /// <summary>
    /// Bust effect instances kept so OnRevive can destroy them.
    /// </summary>
    GameObject m_bustExplosion;
    GameObject m_fire;

    /// <summary>
    /// 1-based zone index from the last CheckAcceleration call. ResetZones makes it the current
    /// zone when the turn happens.
    /// </summary>
    int triggerIndex = 0;
	
	/// <summary>
	/// Caches the transform and the starting position before any Start runs.
	/// </summary>
	void Awake () {
		mytransform = transform;	
		// instantiate the game
		prev_position = mytransform.position;		
		
        // Setting STARTCOMIC here, before Start calls InitPlayer, is what makes InitPlayer spawn
        // the intro comic panel.
        gameSate = GameState.STARTCOMIC;
	}
	
	// Use this for initialization
	void Start ()
	{
        // Non-looping intro track. StartBGMusic later replaces it with a looping one.
        GameManager.m_SoundManager.PlayBG("Bg/don_intro_audio",false);
	
		
		// Reads the shield material's _Color, so shieldObj must be assigned before Start.
		shieldColorStart = shieldObj.renderer.material.GetColor("_Color");
  
        // Values 0 and 1 each select their own car texture, and any other value selects the third.
        // The same texture is later copied onto the comic panel's car mesh in InitPlayer.
        int carTextureValue = GameManager.m_instance.m_carTextureValue;

        if(carTextureValue == 0)
        {
            m_donCarMeshTexture = Resources.Load("CarTexture/Don_caar_Red") as Texture;
        }
        else if(carTextureValue == 1)
        {
            m_donCarMeshTexture = Resources.Load("CarTexture/Don_caar_Blue") as Texture;
        }
        else { m_donCarMeshTexture = Resources.Load("CarTexture/Don_caar_Black") as Texture; }

        m_donCarMesh.GetComponent<Renderer>().material.mainTexture = m_donCarMeshTexture;

		// read overall coins from memory
		m_overallCoins = GetOverallCoins();
		m_overallTurns = GetOverallTurns();
		m_overallHits = GetOverallHits();
        m_overallRush = GetOverallRush();
		m_overallmiles = GetOverallMiles();

        // Lifetime counters are loaded once here and then updated in memory until SaveStats or
        // OnApplicationQuit writes them.
        gamePlayedNumber = GetGamePlayed();

        // Each upgrade level defaults to 0 when its key has never been saved.
        m_HealthUpgrade = PlayerPrefs.GetInt("HealthUpgrade", 0);

        m_ShieldUpgrade = PlayerPrefs.GetInt("ShieldUpgrade", 0);

        m_NitroUpgrade = PlayerPrefs.GetInt("NitroUpgrade", 0);

        m_MagnetUpgrade = PlayerPrefs.GetInt("MagnetUpgrade", 0);

        // Only a restart resumes at the saved zone. Any other start begins at zone 1, and the
        // value must lie between 1 and the trigger count because InitPlayer subtracts 1 to index
        // the children.
        if (GameManager.m_instance.isRestarted)
        {
            hackindex = PlayerPrefs.GetInt("hackindex", 1);
        }
        else
        {
            hackindex = 1;
        }
        m_currentindex = hackindex;
	
		// Sets the fewest solver iterations, caps spin at 10 rad/s, and turns cone friction off.
		rigidbody.solverIterationCount = 1;
		rigidbody.maxAngularVelocity = 10f;
		rigidbody.useConeFriction = false;
		
		
		// carAnim and body_transform both assume child 0 is the car body, and ResetCar and
		// OnTurningTrigger rely on the same child.
		plife = gameObject.GetComponentInChildren<PlayerLife>();
		carAnim=transform.GetChild(0).GetComponent<CarAnim>();

		// The camera is found by the MainCamera tag. InitPlayer positions it and turns it off for
		// the comic, so this lookup must happen first.
		cam_trasnform = GameObject.FindGameObjectWithTag("MainCamera").transform;
		
		body_transform = transform.GetChild(0);
		
		swipe_arrow.enabled = false;
		copSirenDefaultPos = copSirenPos + new Vector3(0.0f, -0.5f, 0.0f);
	
		// These objects are looked up by exact name, and each must exist in the scene or the
		// GetComponent call throws.
		tutorialHandler = GameObject.Find("TutorialHandler").GetComponent<TutorialHandler>();
		dialogHandler = GameObject.Find("DialogHandler").GetComponent<DialogHandler>();
        achivementPopUp = GameObject.Find("AchievementsPopup").GetComponent<AchievementPopUp>();


		// Runs after every lookup above because InitPlayer calls ResetCar and moves the camera.
		InitPlayer();
		Time.timeScale = 1;

        

	}

    /// <summary>
    /// Puts the car back on the road after a paid revive. It mirrors InitPlayer but keeps the run's
    /// counters, pushes the car 55 or 100 units ahead instead of 60, and goes straight to PLAY.
    /// </summary>
    void ReviveInit()
    {
        // Hides the revive UI that ReviveDelay turned on.
        RevivePrefab.SetActiveRecursively(false);

        // Adds a fresh Shield component and initialises it before play resumes.
        Shield _shield = gameObject.AddComponent<Shield>();
        _shield.Init();

        // Removes the BoxCollider that CreateBust added to the car mesh.
        Destroy(m_donCarMesh.GetComponent<BoxCollider>());

         m_triggers = world_triggers.GetComponentsInChildren<TurningTrigger>();
         m_Triggercount = m_triggers.Length;

         TurningTrigger tempTrigger;

        // check_acceleration is still true when the bust came after the turn prompt showed, so the
        // car is placed at the upcoming zone (1-based m_nextindex, which wraps to 1 after the last);
        // otherwise at the 1-based current zone. Both are shifted to 0-based.
        if (check_acceleration)
        {
            tempTrigger = m_triggers[m_nextindex - 1].GetComponentInChildren<TurningTrigger>();
            startZone = world_triggers.GetChild(m_nextindex - 1);
            // Example with 24 triggers and m_nextindex 24: the start zone is child 23 and the end
            // zone is child 0, so the pair wraps around the ring.
            endZone = world_triggers.GetChild(m_nextindex % m_Triggercount);
        }
        else
        {
            tempTrigger = m_triggers[m_currentindex - 1].GetComponentInChildren<TurningTrigger>();
            startZone = world_triggers.GetChild(m_currentindex - 1);
            endZone = world_triggers.GetChild(m_nextindex-1);
        }
        
        tempTrigger.Rest();

        // Traffic is re-zoned and re-initialised around the respawn zone.
        GameController.m_TrafficManager.SetZones(startZone, endZone);
        GameController.m_TrafficManager.Init();

        // The car is placed at the trigger's parent and then pushed forward along that zone's
        // heading.
        mytransform.position = tempTrigger.transform.parent.position;
        side = tempTrigger.side;
        next_side = side;
        game_direction = GetSide(side);
        print(tempTrigger.side + "   " + game_direction);

        // currentIndex is the number of prompts this run, so the shorter 55-unit push applies only
        // when the bust came after exactly one of those prompt counts.
        if (currentIndex == 5 || currentIndex == 8 || currentIndex == 9 || currentIndex == 15 || currentIndex == 24)
        {
            mytransform.position += game_direction * 55.0f ;
        }
        else
        {
            mytransform.position += game_direction * 100.0f;
        }
        
        mytransform.rotation = Quaternion.identity;
        mytransform.forward = game_direction;
        steer_direction = game_direction;
        // The camera starts 20 units behind the car, and ChaseCamera's INGAME branch then eases it
        // to cam_MaxDisatance.
        cam_trasnform.position = mytransform.position - game_direction * 20.0f;

        // Cleared only after the branch above has used it to choose the zone.
        check_acceleration = false;

        swipe_arrow.enabled = false;

        // ResetCar clears any turn state, makes the rigidbody dynamic again and tells traffic
        // which zone the car is in.
        ResetCar();

        swiped = false;
        // 50 is above the 40 ceiling, so Update slows the car by 10 per second and brings it to 40
        // after about one second, unless speedfx is active.
        speed = 50;

        cam_state = CAMState.INGAME;
        lockSwipe = false;
        startTime = 1;
        gameOverTime = 0;
        ShowLife();
        // Skips the GAMESTART and tutorial steps, because the run is already under way.
        gameSate = GameState.PLAY;
        StartBGMusic();
    }
	
	/// <summary>
	/// First placement of the car for a run: reads the trigger ring, sets zones and traffic, places
	/// the car 60 units into the start zone, clears per-run counters, and starts the intro comic
	/// when Awake's STARTCOMIC state still holds.
	/// </summary>
	void InitPlayer()
	{
        CARMAXSPED = 40;
        world_triggers = GameObject.FindGameObjectWithTag("WorldTrigger").transform;
		
		
		m_triggers = world_triggers.GetComponentsInChildren<TurningTrigger>();
		m_Triggercount = m_triggers.Length;
        
		
		// Wraparound example: with 24 triggers and m_currentindex 24, m_nextindex becomes 1, so
		// the zones are children 23 and 0.
		if(m_currentindex == m_Triggercount)
        {
            m_nextindex = 1;
        }
        else
        {
            m_nextindex = m_currentindex + 1;
        }
		
        startZone = world_triggers.GetChild(m_currentindex - 1);
		endZone = world_triggers.GetChild(m_nextindex - 1);
		
		GameController.m_TrafficManager.SetZones(startZone, endZone);
		GameController.m_TrafficManager.Init();
		Debug.Log("OBA :"+ m_triggers[m_currentindex - 1].gameObject.name + "currentIndex: "+ m_currentindex);
		TurningTrigger tempTrigger = m_triggers[m_currentindex - 1].GetComponentInChildren<TurningTrigger>();
		// set it to this trigger
		mytransform.position = tempTrigger.transform.parent.position;
		side = tempTrigger.side;
        game_direction = GetSide(side);
		print(tempTrigger.side + "   " + game_direction);
        // The car starts 60 units along the zone's heading from the trigger's parent.
        mytransform.position += game_direction * 60.0f;
		mytransform.rotation = Quaternion.identity;
		mytransform.forward = game_direction;
		steer_direction = game_direction;
		cam_trasnform.position = mytransform.position - game_direction * 20.0f;
		

		check_acceleration = false;

        swipe_arrow.enabled = false;

        ResetCar();
        swiped = false;
        speed = 50;
        
		cam_state = CAMState.INGAME;
		// Per-run distance and coins are cleared here, and the HUD texts start empty until Update
		// fills them.
		miles_travelled = 0;

        miles_text = GameObject.Find("MilesText").GetComponent<TextMesh>();
        miles_text.text = string.Empty;
        coins_collected = 0;

        coins_text = GameObject.Find("ScoreText").GetComponent<TextMesh>();
        coins_text.text = string.Empty;
		currentIndex = 0;
		gameOverTime = 0;
		
		lockSwipe = false;
		
        startTime = 1;

        // The main camera is switched off while the comic prefab, spawned at the origin, plays.
        // Its skinned mesh named Don_Car_Msh gets the texture chosen in Start so the comic car
        // matches.
        if (gameSate == GameState.STARTCOMIC)
        {
            cam_trasnform.gameObject.active = false;

            ComicPanelObj = Instantiate(comicCam, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            SkinnedMeshRenderer[] m_SkinMeshs = ComicPanelObj.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (SkinnedMeshRenderer _Meshs in m_SkinMeshs)
            {
                if (_Meshs.gameObject.name == "Don_Car_Msh")
                {
                    _Meshs.material.mainTexture = m_donCarMeshTexture;
                }
            }
            // Ends the comic after 7.5 s unless a touch in Update ends it sooner.
            StartCoroutine(WaitforComicPanel());
        }

        ShowLife();

        RevivePrefab.SetActiveRecursively(false);
	}

    /// <summary>
    /// Because it checks that the main camera is still off, it does not end the comic a second time
    /// after a touch has already ended it.
    /// </summary>
    IEnumerator WaitforComicPanel()
    {
        yield return new WaitForSeconds(7.5f);

        if (!cam_trasnform.gameObject.active)
        {
            DisableComicPanel();
        }
    }

    /// <summary>
    /// Restores the main camera and moves to GAMESTART, where Update either counts down to the
    /// first tutorial or enters PLAY.
    /// </summary>
    void DisableComicPanel()
    {
        cam_trasnform.gameObject.active = true;
        Destroy(ComicPanelObj);

        gameSate = GameState.GAMESTART;
    }

	/// <summary>
	/// Zone 6 gets one looping track and every other zone another. It then starts the engine and
	/// siren loops and sets isTimerRunning, so Update stops the siren after CAUGHT_DURATION
	/// seconds.
	/// </summary>
	public void StartBGMusic()
	{
        if (m_currentindex == 6)
        {
            GameManager.m_SoundManager.PlayBG("Bg/D2_Getaway_Track1", true);
        }
        else
        {
            GameManager.m_SoundManager.PlayBG("Bg/D2G_Track3", true);
        }
        GameManager.m_SoundManager.PlayAudioSourceMusic(playerAudio, true);
        isTimerRunning = true;
        GameManager.m_SoundManager.PlayAudioSourceMusic(policeSiren, true);
        siren.SetActiveRecursively(true);
	}
	
	
	/// <summary>
	/// Maps m_HealthUpgrade 0 to 5 onto texture offsets in two columns (x 0 or 0.5) and three rows
	/// (y 0.66, 0.3 or 0). Any other value leaves the previous offset in place.
	/// </summary>
	public void ShowLife()
	{
		Vector2 _vect = new Vector2(0,0);
        if (m_HealthUpgrade == 0)
        {
            _vect.x = 0f;
            _vect.y = 0.66f;
            m_lifeObj.renderer.material.SetTextureOffset("_MainTex", _vect);
        }
        else if (m_HealthUpgrade == 1)
        {
            _vect.x = 0.5f;
            _vect.y = 0.66f;
            m_lifeObj.renderer.material.SetTextureOffset("_MainTex", _vect);
        }
        else if (m_HealthUpgrade == 2)
        {
            _vect.x = 0.0f;
            _vect.y = 0.3f;
            m_lifeObj.renderer.material.SetTextureOffset("_MainTex", _vect);
        }
        else if (m_HealthUpgrade == 3)
        {
            _vect.x = 0.5f;
            _vect.y = 0.3f;
            m_lifeObj.renderer.material.SetTextureOffset("_MainTex", _vect);
        }
        else if (m_HealthUpgrade == 4)
        {
            _vect.x = 0.0f;
            _vect.y = 0.0f;
            m_lifeObj.renderer.material.SetTextureOffset("_MainTex", _vect);
        }
        else if (m_HealthUpgrade == 5)
        {
            _vect.x = 0.5f;
            _vect.y = 0.0f;
            m_lifeObj.renderer.material.SetTextureOffset("_MainTex", _vect);
        }
		
	}
	
	
	void OnGUI()
	{
		if(GAMEOVER)
		{
		}
		
		
		// The pointer delta is updated before the state checks, so a pause or tutorial does not
		// leave a stale position that would read as a swipe on resume.
		float mousex = Input.mousePosition.x ;
		
		float differenceInX =mouse_prevx  - mousex;
		
		mouse_prevx = mousex;
		
		
		
		if(gameSate==GameState.GAMEOVER || gameSate == GameState.REVIVE)
		{
			return;
		}

        if (gameSate == GameState.TUTORIAL)
        {
            return;
        }
		
		
		// Swipes are read only while a turn prompt is pending and not yet locked.
		if(check_acceleration && !lockSwipe)
		{
			
			// Measures from the zone's start transform to the car body, so the player can swipe
			// until the car is within maxSwipeDistance of it.
			float distance = (startZone.position - body_transform.position).magnitude;
			
			if(distance<maxSwipeDistance && !lockSwipe)
			{
				lockSwipe = true;
			}
			
			// Any jump of more than 20 pixels in either direction counts. The swipe's direction is
			// not checked, so the car always turns to next_side.
			if(Mathf.Abs(differenceInX)>20.0f)
			{
                OnTurningTrigger(next_side);
				check_acceleration = false;
				swipe_arrow.enabled = false;
			}
		}
		
		
	}
	
	/// <summary>
	/// Handles one collision hit. It does nothing during a bust or game over; otherwise it either
	/// spends one health upgrade or, with none left, triggers the cop bust.
	/// </summary>
	public void HitCount()
	{
		if(gameSate==GameState.GAMEOVER || gameSate == GameState.REVIVE || cam_state == CAMState.BUST || cam_state == CAMState.COPBUST)
		{
			return;
		}
		
		// Restarts the siren timer flag so Update runs the CAUGHT_DURATION countdown again.
		if (!isTimerRunning)
		{
			isTimerRunning = true;
		}
		
		
		
		
		// With no health upgrades left, one of two voice lines plays, the camera switches to
		// COPBUST and the run is stopped.
		if(m_HealthUpgrade <= 0)
		{
            if (Random.Range(0, 2) == 0)
            {
                GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_21");
            }
            else
            {
                GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_22");
            }

			cam_state = CAMState.COPBUST;
			CreateBust();
		}
		else
		{
            // Otherwise one upgrade absorbs the hit and the life icon moves to the lower level.
            m_HealthUpgrade--;
            ShowLife();
			
			m_hit++;
			
			m_overallHits++;
			// Mission flags are set once, the first time the run reaches 8 hits or the lifetime
			// total reaches 10.
			if(m_hit>=8 && GameManager.m_missionManager.GetBump8Cars() == 0)
			{
				GameManager.m_missionManager.SetBump8Cars(1);
			}
			if(m_overallHits>=10 && GameManager.m_missionManager.GetBump10cars() == 0)
			{
				GameManager.m_missionManager.SetBump10cars(1);
			}

            // Lowers the sound manager's own AudioSource to 0.2 while the siren plays.
            GameManager.m_SoundManager.audio.volume = 0.2f;
            GameManager.m_SoundManager.PlayAudioSourceMusic(policeSiren,true);
            siren.SetActiveRecursively(true);

            // The integer overload of Random.Range excludes its upper bound, so value is 1 through
            // 21.
            int value = Random.Range(1, 22);
            string filename = "VoiceOver/CC/CC_" + value.ToString();
            GameController.m_soundHandler.PlayVoice(filename);

			dialogHandler.ChangeDialog(3);
            // Starts a full 2-second camera shake that ChaseCamera fades out.
            wobbleTime = wobbleMaxTime;
		}
	}
	
	/// <summary>
	/// Per-frame movement. Early states drive the car straight or wait; PLAY runs the speed curve;
	/// then, unless a turn animation plays, tilt steering and forward motion are applied and
	/// distance goals are checked.
	/// </summary>
	void Update () 
	{
         
        if (gameSate == GameState.GAMEOVER || gameSate == GameState.REVIVE)
        {
            return;
        }

        if (gameSate == GameState.PAUSE)
        {
            return;
        }
		
		// The run uses GameController.deltaTime as its clock instead of Time.deltaTime.
		delta_time = GameController.deltaTime;

        #region Comic Camera
        // During the comic the car drives straight so the scene keeps moving, and any touch ends
        // the comic early.
        if (gameSate == GameState.STARTCOMIC)
        {
            mytransform.forward = game_direction;
            mytransform.Translate(0, 0, delta_time * speed);

            if (Input.touchCount > 0)
            {

                if (cam_trasnform.gameObject.active == false)
                {
                    DisableComicPanel();
                }

            }
            // Updating prev_position here keeps comic movement from counting toward
            // miles_travelled.
            prev_position = mytransform.position;
            return;
        }
        #endregion

		// play the game when countdown is done.
		if(gameSate==GameState.COUNT)
		{

			return;
		}
		
		// On a first run (Tutorial_One not yet 1), the car keeps driving for startTime seconds
		// before the first tutorial shows and the music starts.
		if(gameSate == GameState.GAMESTART)
		{
            if (PlayerPrefs.GetInt("Tutorial_One") != 1)
            {
                startTime -= delta_time;
                if (startTime < 0)
                {
                    // Saving the flag first means the tutorial is shown only once across runs.
                    PlayerPrefs.SetInt("Tutorial_One", 1);
                    tutorialHandler.ChangeTutorial(0, false);
                    gameSate = GameState.TUTORIAL;
                    StartBGMusic();

                }
                mytransform.forward = game_direction;
                mytransform.Translate(0, 0, delta_time * speed);
                return;
            }
            else
            {
                gameSate = GameState.PLAY;
                StartBGMusic();
            }
		}
		
		if(gameSate == GameState.TUTORIAL)
		{
			// Freezes all rigidbody motion for as long as the tutorial state lasts.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			return;
		}
		#region Sound for Siren
        // The siren timer counts up to CAUGHT_DURATION and then stops the siren sound. While the
        // timer is off, the siren object is hidden every frame.
        if (isTimerRunning)
        {
            timer += delta_time;
            if (timer > CAUGHT_DURATION)
            {
                timer = 0;
                isTimerRunning = false;
                GameManager.m_SoundManager.StopAudioSourceMusic(policeSiren);
                policeSiren.Stop();
            }
        }
        else
        {
            
            siren.SetActiveRecursively(false);
        }
        #endregion

		// Distance is added before prev_position moves, and it includes any movement made since
		// the last counted frame.
		miles_travelled += Vector3.Distance(mytransform.position,prev_position);
        miles_text.text = "" + (int)miles_travelled;
        coins_text.text = "" + coins_collected;
		
		prev_position = mytransform.position;
		// Speed rule example starting from 0: +8 per second reaches 10 after 1.25 s, then +12 per
		// second reaches 40 after 2.5 s more. At or above CARMAXSPED the car loses 10 per second
		// unless speedfx is active.
		if (gameSate == GameState.PLAY)
		{
            if (speed <= 10)
            {
                speed += GameController.deltaTime * 8f;
            }
            else if (speed > 10 && speed < CARMAXSPED)
            {
                speed += GameController.deltaTime * 12f;
            }
            else if (speed >= CARMAXSPED)
            {
                if (speedfx.active == false)
                {
                    speed -= GameController.deltaTime * 10f;
                }
            }

		}
		
		// if entered the collider then dont do steering
		
		if(is_animation)
		{
			return;
		}
		
		
		// On a device the tilt comes from negated acceleration.y. In the editor the Horizontal
		// axis, from -1 to 1, replaces it.
		float accelerationY = -Input.acceleration.y; 
		
		if(Application.isEditor)
		{
			accelerationY = Input.GetAxis("Horizontal");
			
		}
		
		
		
		acc_diff = accelerationY - prev_acc;
		
		
		prev_acc = accelerationY;
		max_steering = Vector3.Cross(game_direction,Vector3.up);
		max_steering.x = max_steering.x*0.5f;
		

        // Exponential smoothing. At 60 fps the factor is about 0.167, so each frame takes about a
        // sixth of the new reading and keeps the rest of the old value.
        float CarMovementSpeed = delta_time * 10.0f;
        mAccelX = accelerationY * CarMovementSpeed + mAccelX * (1.0f - CarMovementSpeed);
		steer_direction.z = game_direction.z;
		
		// Readings within 0.01 of zero leave steer_direction.x unchanged, so the last steering
		// offset holds.
		if(Mathf.Abs(accelerationY) > 0.01f)
		{
			steer_direction.x = mAccelX;
		}
		
		// Base yaw in radians per side: forward 0, right π/2, back π, left 3π/2. Example: side 1
		// with a steer of 0.1 gives 1.6708 rad, about 95.7°.
		float angle = 0.0f;
		if(side == 0)
		{
			angle = steer_direction.x + Mathf.PI*3/2;
		}
		else if(side == 1)
		{
			angle = steer_direction.x + Mathf.PI*1/2;
		}
		else if(side == 2)
		{
			angle = steer_direction.x + 0 ;
		}
		else if(side == 3)
		{
			angle = steer_direction.x + Mathf.PI;
		}
		
		
		// The rotation is rebuilt from identity each frame, so yaw does not build up from one
		// frame to the next.
		mytransform.rotation = Quaternion.identity;
		mytransform.Rotate(Vector3.up,angle*Mathf.Rad2Deg);
		
        mytransform.Translate(0,0,delta_time*speed);
		// Each achievement is posted once, guarded by its saved flag, when the run's distance
		// reaches 10000 or 50000.
		if(miles_travelled >= 10000)
		{
			if(AchievementSaveManager.GetSurvivor() == 0)
			{
				GameManager.m_achievementManager.PostAchievement(AchievementName.Survivor);
				AchievementSaveManager.SetSurvivor(1);
			}
		}
		if(miles_travelled>=50000)
		{
            if (AchievementSaveManager.GetAlmost() == 0)
            {
                GameManager.m_achievementManager.PostAchievement(AchievementName.Almost);
                AchievementSaveManager.SetAlmost(1);
            }
		}
		
		// The lifetime 10000 mission is checked only while this run is still under 1000, because
		// it sits in the else branch.
		if(miles_travelled>=1000)
		{
			if(m_powerUps == 0 && GameManager.m_missionManager.GetTravel1000MilesWOPowerup() == 0)
			{
				GameManager.m_missionManager.SetTravel1000MilesWOPowerup(1);
			}
		}
		else if(m_overallmiles>=10000 && GameManager.m_missionManager.GetTravel10000MilesOverall()==0)
		{
			GameManager.m_missionManager.SetTravel10000MilesOverall(1);
		}
		
		
	}
	
	 
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// Runs after all Update calls, so the camera follows the position the car reached this
		// frame.
		ChaseCamera();
	}
	
	void  ChaseCamera ()
	{
		Vector3 wantedPosition = mytransform.position-game_direction*cam_distance;
		Vector3 wantedPositionNXT = mytransform.position-game_direction_next*cam_distance;
		
        

		wantedPosition.y = mytransform.position.y + cam_height;
		
		switch(cam_state)
		{
		// Nothing is done in this state, so the camera stays where it was last placed.
		case CAMState.GAMESTART:
			
			
			
			break;
		case CAMState.INGAME :
			
			// The camera rises toward cam_maxheight and closes to cam_MaxDisatance a little each
			// frame, then sits directly behind the car along game_direction.
			cam_height = Mathf.Min(cam_height+0.01f, cam_maxheight);
			cam_distance = Mathf.Max(cam_distance-0.05f , cam_MaxDisatance);
			
			wantedPosition = mytransform.position-game_direction*cam_distance;
			wantedPosition.y = mytransform.position.y + cam_height;
			cam_trasnform.position = wantedPosition;
			
			cam_trasnform.LookAt(body_transform);
			Vector3 lookAtPosition = mytransform.position + mytransform.forward*cam_lookdistance;
			
			wobbleTime -= delta_time;
			 if(wobbleTime < 0)
             {
                 wobbleTime = 0;
             }
			
			 if(wobbleTime > 0.01f)
             {
				 // Shake amplitude fades linearly. With 1 s left of 2 and an intensity of 0.2,
				 // each axis jitters within ±0.1.
				 float lShakeIntensity = mCameraShakeIntensity * (wobbleTime / wobbleMaxTime);
                 wobbleVector.x = lookAtPosition.x + Random.Range(-lShakeIntensity, lShakeIntensity);
                 wobbleVector.y = lookAtPosition.y + Random.Range(-lShakeIntensity, lShakeIntensity);
                 wobbleVector.z = lookAtPosition.z + Random.Range(-lShakeIntensity, lShakeIntensity);
				cam_trasnform.LookAt(wobbleVector);
             }
			else
			{
				// Without shake, the camera looks cam_lookdistance ahead along the road heading
				// rather than at the car.
				cam_trasnform.LookAt(mytransform.position+game_direction*cam_lookdistance);
			}
			
			
			break;
		case CAMState.TURNING :
			// The camera pulls back to at most 5.5, its height drops toward cam_maxheight, and it
			// lerps behind game_direction_next to frame the turn.
			cam_distance = Mathf.Min(cam_distance+0.05f , 5.5f);
			cam_height = Mathf.Max(cam_height-0.05f, cam_maxheight);
			wantedPosition = mytransform.position-game_direction_next*cam_distance;
			wantedPosition.y = mytransform.position.y + cam_height;
			cam_trasnform.position = Vector3.Lerp(cam_trasnform.position, wantedPosition, delta_time*10f);
			
			cam_trasnform.LookAt(body_transform);
			break;
		case CAMState.BUST:
			
			// Distance and height grow 10 per second up to 10 and 5 behind the body's own facing.
			// After 3.5 s the losing sound plays once and the camera goes IDLE.
			cam_distance = Mathf.Min(cam_distance + GameController.deltaTime*10f , 10f);
			cam_height = Mathf.Min(cam_height + GameController.deltaTime*10f , 5.0f);
			
			wantedPosition = body_transform.position - body_transform.forward*cam_distance;
			wantedPosition.y = mytransform.position.y + cam_height;
			
			cam_trasnform.position = Vector3.Lerp(cam_trasnform.position, wantedPosition, delta_time*cam_speed);
			
			 Vector3 tempLookAtPosition = mytransform.position + mytransform.forward*cam_lookdistance;
			 wobbleTime -= delta_time;
			 if(wobbleTime < 0)
             {
                 wobbleTime = 0;
             }
			
			 if(wobbleTime > 0.01f)
             {
				 float lShakeIntensity = mCameraShakeIntensity * (wobbleTime / wobbleMaxTime);
                 wobbleVector.x = tempLookAtPosition.x + Random.Range(-lShakeIntensity, lShakeIntensity);
                 wobbleVector.y = tempLookAtPosition.y + Random.Range(-lShakeIntensity, lShakeIntensity);
                 wobbleVector.z = tempLookAtPosition.z + Random.Range(-lShakeIntensity, lShakeIntensity);
				cam_trasnform.LookAt(wobbleVector);
             }
			else
			{
				cam_trasnform.LookAt(body_transform);
			}
			gameOverTime+=delta_time;
			if(gameOverTime>3.5f)
			{
                GameManager.m_SoundManager.PlayAudioSourceMusic(Loosing,false);
				cam_state = CAMState.IDLE;
			}
			
			break;
		case CAMState.COPBUST:
			
			// Same as BUST but up to a height of 6, with no shake, and the losing cue comes after
			// 2.5 s.
			cam_distance = Mathf.Min(cam_distance + GameController.deltaTime*10f , 10f);
			cam_height = Mathf.Min(cam_height + GameController.deltaTime*10f , 6.0f);
			
			wantedPosition = body_transform.position - body_transform.forward*cam_distance;
			wantedPosition.y = mytransform.position.y + cam_height;
			
			cam_trasnform.position = Vector3.Lerp(cam_trasnform.position, wantedPosition, delta_time*cam_speed);
			
			cam_trasnform.LookAt(body_transform);
			gameOverTime+=delta_time;
			if(gameOverTime>2.5f)
			{
                GameManager.m_SoundManager.PlayAudioSourceMusic(Loosing, false);
				cam_state = CAMState.IDLE;
			}
			
			break;
		case CAMState.SLOWMOTION:
			
			cam_distance = Mathf.Min(cam_distance + GameController.deltaTime*10f , 15f);
			// Height is 5 plus one frame's growth, about 5.17 at 60 fps. The lerp factor of 1
			// places the camera beside the car immediately, on the side chosen by isLeftKnockDown.
			cam_height = Mathf.Min(5 + GameController.deltaTime*10f , 8.0f);
			
			
			if(isLeftKnockDown)
			{
				wantedPosition = body_transform.position+body_transform.right*cam_distance;
			}
			else
			{
				wantedPosition = body_transform.position-body_transform.right*cam_distance;
			}
            wantedPosition.y = mytransform.position.y + cam_height;
            cam_trasnform.position = Vector3.Lerp(cam_trasnform.position, wantedPosition, 1.0f);
			cam_trasnform.LookAt(knockDownTransform);
			break;
		// The camera is left untouched after a bust sequence ends.
		case CAMState.IDLE:
			
			// game over
			break;
		case CAMState.BTURN:
			// Moves the camera 0.2 closer each frame, capped at cam_MaxDisatance, and lerps it
			// behind the current heading.
			cam_distance = Mathf.Min(cam_distance-0.2f, cam_MaxDisatance);
			wantedPosition = mytransform.position-game_direction*cam_distance;
			wantedPosition.y = mytransform.position.y + cam_height;
			cam_trasnform.position = Vector3.Lerp(cam_trasnform.position, wantedPosition, delta_time*5);
			
			break;
		}
	}
	
	/// <summary>
	/// Arms a turn: records the 1-based zone the turn leads into and the side it faces, then shows
	/// the swipe arrow. The turn itself happens only when OnGUI sees a swipe.
	/// </summary>
	public void CheckAcceleration(int side , int ZoneIndex )
	{
		triggerIndex = ZoneIndex;
		check_acceleration = true;
		next_side = side;
	
		EnableSwipe();	
	}
	
	/// <summary>
	/// Returns 0 for a left turn and 1 for a right turn. Example: heading (1,0,0) into forward
	/// (0,0,1) gives next.z·cur.x = 1 &gt; 0, so 0 (left). Heading (0,0,1) into (1,0,0) gives
	/// next.x·cur.z = 1 &gt; 0, so 1 (right). Same-axis headings fall through to 0.
	/// </summary>
	int GetTriggerDirection()
	{
		Vector3 temp_direction = game_direction;
		Vector3 temp_direction_next = GetSide(next_side);
		// Saved here for the TURNING camera, which needs the new heading before the car has
		// turned.
		game_direction_next = temp_direction_next;
        
		if(temp_direction.z == 0)
		{
			// left or right is correct
			 if(temp_direction_next.z*temp_direction.x >0)
			{
				return 0;
			}
			else if(temp_direction_next.z*temp_direction.x <0)
			{
				return 1;
			}
		}
		else if (temp_direction.x == 0)
		{
			if(temp_direction_next.x*temp_direction.z <0)
			{
				return 0;
			}
			else if(temp_direction_next.x*temp_direction.z >0)
			{
				return 1;
			}
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Performs the turn. The same sign test as GetTriggerDirection picks the left or right clip
	/// and counter, with Left_01 kept when the headings are parallel. It then blocks steering,
	/// makes the body kinematic, and moves the zones forward.
	/// </summary>
	public void OnTurningTrigger(int side)
	{
		this.side = side;
		Vector3 temp_direction = game_direction;
		game_direction = GetSide(side);
		
		//make the car and the players turn
		//0 -- left
		//1 -- right
		
		string  clipname = "Left_01";
		if(temp_direction.z == 0)
		{
			// left or right is correct
			 if(game_direction.z*temp_direction.x >0)
			{
				clipname = "Left_01";
				m_leftTurns++;
			}
			else if(game_direction.z*temp_direction.x <0)
			{
				clipname = "Right_01";
				m_rightTurns++;
			}
		}
		else if (temp_direction.x == 0)
		{
			if(game_direction.x*temp_direction.z <0)
			{
				clipname = "Left_01";
				m_leftTurns++;
			}
			else if(game_direction.x*temp_direction.z >0)
			{
				clipname = "Right_01";
				m_rightTurns++;
			}
		}
		
		
		carAnim.CrossBlend(clipname);
		GameController.m_soundHandler.Play("sfx/Car_Skid_Long");
		// The clip plays at double speed on child 0's Animation.
		mytransform.GetChild(0).animation[clipname].speed =2;
		
		// These stay set until ResetCar clears them and makes the rigidbody dynamic again.
		is_animation = true;
		swiped = true;
		cam_state = CAMState.TURNING;
		
		if(rigidbody!=null)
		{
			rigidbody.isKinematic = true;
		}
		ResetZones();
	}
	
	
	/// <summary>
	/// Chooses the arrow texture from the turn's direction and counts the prompt. Only the run's
	/// first prompt can show the second tutorial, and only once across runs.
	/// </summary>
	void EnableSwipe()
	{
		if(GetTriggerDirection() == 0)
		{
			swipe_arrow.texture = arrow_left;
		}
		else
		{
			swipe_arrow.texture = arrow_right;
		}
		swipe_arrow.enabled = true;
		
		
		currentIndex++;
		
		if(currentIndex == 1)
		{
			if(PlayerPrefs.GetInt("Tutorial_Two") != 1)
			{
				PlayerPrefs.SetInt("Tutorial_Two", 1);
				tutorialHandler.ChangeTutorial(currentIndex, false);
				gameSate = GameState.TUTORIAL;
                

			}
		}
	
	}
	
	
	
	/// <summary>
	/// Ends a turn. The root takes the body's current world position, flattened to y = 0, and the
	/// body is zeroed under it, so the place the animation moved the car to is kept. Physics and
	/// the INGAME camera are restored, and traffic is told the current zone.
	/// </summary>
	public void ResetCar()
	{
		is_animation = false;
		
		carAnim.PlayAnimationNormal();
		
		// Read before the body's localPosition is zeroed. Reading it afterwards would give the
		// root's old position instead of where the body is.
		Vector4 col = transform.GetChild(0).transform.localToWorldMatrix.GetColumn(3);
		
		transform.GetChild(0).transform.localPosition=Vector3.zero;
		
		mytransform.rotation = Quaternion.identity;
        transform.GetChild(0).rotation = Quaternion.identity;
		
		Quaternion rot = mytransform.rotation;
		
		
		rot.SetLookRotation(game_direction,Vector3.up);
		
		// Flattens the car onto y = 0.
		col.y=0;
		mytransform.position = new Vector3(col.x ,col.y,col.z);
		
		swipe_arrow.enabled = false;
		
		swiped = false;
		
		if(rigidbody!=null)
		{
			rigidbody.isKinematic=false;
		}
		
        GameController.m_TrafficManager.OnCarReset(m_currentindex);
		
		cam_state = CAMState.INGAME;
		
      
	}
	
	/// <summary>
	/// Returns the camera to INGAME one second after the coroutine starts.
	/// </summary>
	IEnumerator CamCut()
	{
		yield return new WaitForSeconds(1.0f);
		cam_state = CAMState.INGAME;
	}
	
	
	/// <summary>
	/// Points the car forward (side 2) and moves it to initial_position.
	/// </summary>
	public void RespawnCar()
	{
		
		side = 2;
		
		game_direction = Vector3.forward;

		steer_direction=game_direction;
		
		swipe_arrow.enabled = false;
		
		mytransform.position = initial_position;
		
		
		
	
	}
	
	public void SetTrigger(TurningTrigger trigger)
	{
		current_trigger = trigger;
	}
	
	
	/// <summary>
	/// Stops the run: zero speed, kinematic body, REVIVE state so Update and OnGUI return at once.
	/// It then silences audio, hides effects and the life icon, spawns explosion and fire, updates
	/// achievements, and opens the revive UI after 2 s.
	/// </summary>
	public void CreateBust()
	{
		speed= 0;
		
		
		
		gameObject.rigidbody.isKinematic = true;
		
		Time.timeScale = 1f;
		
        gameSate = GameState.REVIVE;
        // Only the first of these power-up components found is removed in one call.
        if (gameObject.GetComponent<SpeedUp>())
        {
            Destroy(gameObject.GetComponent<SpeedUp>());
        }
        else if (gameObject.GetComponent<Shield>())
        {
            Destroy(gameObject.GetComponent<Shield>());
        }
        else if (gameObject.GetComponent<Magnet>())
        {
            Destroy(gameObject.GetComponent<Magnet>());
        }
		
		
		gameObject.layer = LayerMask.NameToLayer("Player");
		
		
		// This collider is removed again in ReviveInit.
		m_donCarMesh.AddComponent<BoxCollider>();
        
        GameManager.m_SoundManager.StopBG();
        GameManager.m_SoundManager.StopAudioSourceMusic(playerAudio);
        GameManager.m_SoundManager.StopAudioSourceMusic(policeSiren);
        GameManager.m_SoundManager.StopAudioSourceMusic(HeliAudio);
		WallScrap.Stop();        
		policeSiren.Stop();
		playerAudio.Stop();
		HeliAudio.Stop();
		GameController.m_soundHandler.StopAll();
		
        shieldObj.SetActiveRecursively(false);
		speedfx.SetActiveRecursively(false);
		magnetfx.SetActiveRecursively(false);
        shadow.SetActiveRecursively(false);
		
		m_lifeObj.SetActiveRecursively(false);
        m_LeftSidefx.SetActiveRecursively(false);
        m_RightSidefx.SetActiveRecursively(false);
        
		swipe_arrow.enabled = false;
		
		// The effects spawn 1 unit above the car and are kept so OnRevive can destroy them.
		Vector3 pos = mytransform.position+new Vector3(0.0f,1.0f,0.0f);
		
        m_bustExplosion = (GameObject)Instantiate(busted_explosion, pos, Quaternion.identity);
        m_fire = (GameObject)Instantiate(Fire, pos, Quaternion.identity);
        
		GameController.m_soundHandler.Play("sfx/CarCollision");
		carAnim.CrossBlend("WallHit");

        // The pause button is disabled until OnRevive enables it again.
        InGameInputHandler.m_handler.DisabelPauseButton(false);

		gameObject.rigidbody.isKinematic = true;
		gamePlayedNumber ++;

        if (AchievementSaveManager.GetTrouble() == 0)
        {
            GameManager.m_achievementManager.PostAchievement(AchievementName.Trouble);
            AchievementSaveManager.SetTrouble(1);
        }
		if((gamePlayedNumber == 50) &&AchievementSaveManager.GetGetaway() == 0 )
		{
			GameManager.m_achievementManager.PostAchievement(AchievementName.Getaway);
			AchievementSaveManager.SetGetaway(1);
		}
		if(gamePlayedNumber == 5 && GameManager.m_missionManager.GetPlay5Games() == 0)
		{
			GameManager.m_missionManager.SetPlay5Games(1);
		}
        StartCoroutine(ReviveDelay());
		
	}
    #region New Revive
    /// <summary>
    /// Waits 2 s, then activates the parent of RevivePrefab and every child under it, RevivePrefab
    /// included.
    /// </summary>
    IEnumerator ReviveDelay()
    {

        yield return new WaitForSeconds(2.0f);
        RevivePrefab.transform.parent.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Resumes a busted run. Example: with a price of 500, 200 coins this run and 1000 overall, the
    /// run's coins go to 0 and overall drops to 700, which is saved. If both together are under
    /// 500, nothing is deducted and the revive still goes ahead.
    /// </summary>
    public void OnRevive()
    {
        isMagnet = false;
        CARMAXSPED = 40;
        bustedtheCar = false;
        playerAudio.Play();
        GameController.m_TrafficManager.DeactivateAllRecycler();
        InGameInputHandler.m_handler.DisabelPauseButton(true);
        Destroy(m_bustExplosion);
        Destroy(m_fire);
        GAMEOVER = false;

        if (coins_collected >= reviveCoins)
        {
            coins_collected -= reviveCoins;
        }
        else
        {
            if ((coins_collected + m_overallCoins) >= reviveCoins)
            {
                int restcoins = reviveCoins - coins_collected;
                coins_collected = 0;
                m_overallCoins -= restcoins;
                SetOverallCoins(m_overallCoins);
            }
        }

        // Health is reloaded from PlayerPrefs, so upgrades spent this run are restored before the
        // car is placed again.
        m_HealthUpgrade = GetLifeUpgrade();

        m_lifeObj.SetActiveRecursively(true);

        ReviveInit();

        Debug.Log("MMMMMMM - CurrentIndex"+ m_currentindex+" Next Index :"+  m_nextindex);


    }
    #endregion

	
	
	
	/// <summary>
	/// Ends the run: state GAMEOVER, main camera off, crash panel spawned far back at z -5000 for 4
	/// s, then stats saved.
	/// </summary>
	public void OnGameOver()
	{
		Destroy(ComicPanelObj);
		GAMEOVER = true;
		gameSate = GameState.GAMEOVER;
        AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		cam_trasnform.gameObject.active = false;

         CrashPanelObj = Instantiate(crashPanel, new Vector3(0, 0, -5000), Quaternion.identity) as GameObject;

         StartCoroutine(WaitforCrashPanel());
		
		SaveStats();
	}

    /// <summary>
    /// Adds the run's turns, coins and distance into the lifetime totals and writes every counter
    /// to PlayerPrefs. Lifetime hits are written as they stand because HitCount already raised
    /// them. It then posts the run distance as an integer score.
    /// </summary>
    public void SaveStats()
    {
        m_overallTurns += m_turns;
        m_overallCoins += coins_collected;
        m_overallmiles += miles_travelled;
        SetCoins(coins_collected);
        SetMiles((int)miles_travelled);		
        SetOverallTurns(m_overallTurns);
        SetOverallCoins(m_overallCoins);
        SetOverallMiles(m_overallmiles);
        SetOverallHits(m_overallHits);
        SetOverallRush(m_overallRush);
        SetGamePlayed(gamePlayedNumber);
		SetMissionStackNumber(GameManager.m_missionManager.currentMissionStackNumber);
		
		GameManager.m_playerProfile.player.gameScore = ""+(int)miles_travelled;
        GameManager.m_playerProfile.player.StopGameStatTracking();
		
          GameManager.m_playerProfile.PostScoreThread((int)miles_travelled);
    }
	
	#region  Comic Panel
	/// <summary>
	/// After 4 s the main camera comes back on and the crash panel is destroyed.
	/// </summary>
	IEnumerator WaitforCrashPanel()
	{
		yield return new WaitForSeconds(4.0f);
		cam_trasnform.gameObject.active = true;
        Destroy(CrashPanelObj);

    }
	#endregion
	
	
	/// <summary>
	/// Called on each turn. It counts the turn and updates achievements and missions, makes
	/// triggerIndex the current zone with wraparound and circuit counting, and re-zones traffic.
	/// </summary>
	void ResetZones()
	{
		m_turns ++;
		
		// Turn achievements fire only at exactly 100 and 500 turns.
		switch(m_turns)
		{
		case 100:
            if (AchievementSaveManager.GetDrifter() == 0)
            {
                GameManager.m_achievementManager.PostAchievement(AchievementName.Drifter);
                AchievementSaveManager.SetDrifter(1);
            }
			break;
		case 500:
            if (AchievementSaveManager.GetEat() == 0)
            {
                GameManager.m_achievementManager.PostAchievement(AchievementName.Eat);
                AchievementSaveManager.SetEat(1);
            }
			break;
		}
		
		
		// m_currentindex still holds the zone being left here, because it is reassigned from
		// triggerIndex further down.
		if(m_currentindex == 20)
		{
			m_forest++;
            if (AchievementSaveManager.GetLover() ==0)
            {
            GameManager.m_achievementManager.PostAchievement(AchievementName.Lover);
			AchievementSaveManager.SetLover(1);
		     }
            if (m_forest==15)
            {
			if(AchievementSaveManager.GetNature()==0)
            {
			 GameManager.m_achievementManager.PostAchievement(AchievementName.Nature);
			 AchievementSaveManager.SetNature(1);
			 }
            }
		}
		if(m_currentindex == 11)
		{
			m_beach++;
			if(AchievementSaveManager.GetTan()==0)
			{
			 GameManager.m_achievementManager.PostAchievement(AchievementName.Tan);
			 AchievementSaveManager.SetTan(1);
			 }
            if (m_beach == 15)
            {
			if(AchievementSaveManager.GetSunburn()==0)
			{
			 GameManager.m_achievementManager.PostAchievement(AchievementName.Sunburn);
			 AchievementSaveManager.SetSunburn(1);
			 }
			}
		}
		
		
		// Missions use equality, so they trigger only on the turn that brings the count to exactly
		// 3 right turns or 15 left turns.
		if(m_rightTurns == 3 && GameManager.m_missionManager.Get3rightTurns() == 0)
		{
			GameManager.m_missionManager.Set3rightTurns(1);
		}
		if(m_leftTurns == 15 && GameManager.m_missionManager.GetTake15leftTurns()== 0)
		{
			GameManager.m_missionManager.SetTake15leftTurns(1);
		}
		
		m_currentindex = triggerIndex;
		
		// Reaching the last zone wraps m_nextindex to 1 and counts a circuit. The first and second
		// circuits each post an achievement once.
		if(m_currentindex == m_Triggercount)
		{
			m_nextindex = 1;
			m_circuts++;
			if(m_circuts==1)
			{
				if(AchievementSaveManager.GetSalute()==0)
				{
				 GameManager.m_achievementManager.PostAchievement(AchievementName.Salute);
				 AchievementSaveManager.SetSalute(1);
				 }
			}
			if(m_circuts==2)
			{
				if(AchievementSaveManager.GetIMDon()==0)
				{
				GameManager.m_achievementManager.PostAchievement(AchievementName.IMDon);
				AchievementSaveManager.SetIMDon(1);
				}
			}
		}
		else
		{
			m_nextindex = m_currentindex+1;
		}
		
		
		// Converts to 0-based children. Example: with 24 triggers and triggerIndex 24, the start
		// zone is child 23 and the end zone is child 0.
		int startIndex = triggerIndex - 1;
		int nxt = 0;
		
		if(startIndex == m_Triggercount - 1)
		{
			nxt = 0;
		}
		else
		{
			nxt = startIndex+1;
		}
		
		startZone = world_triggers.GetChild(startIndex);

		
		 endZone = world_triggers.GetChild(nxt);
		
		GameController.m_TrafficManager.SetZones(startZone,endZone);
		
		
	}
	
	
	/// <summary>
	/// Computes the zone pair after a 1-based trigger index without touching the player's own
	/// zones. It passes both, the 1-based end index and the vector between them to the traffic
	/// manager.
	/// </summary>
	public void GetNextStartZone(int m_triggerindex)
	{
		  int index = 0;
        int next_index = 0;

        index = m_triggerindex - 1;

        if (index == m_Triggercount - 1)
        {
            next_index = 0;
        }
        else
        {
            next_index = index + 1;
        }
        Transform startZone = world_triggers.GetChild(index);
        Transform endZone = world_triggers.GetChild(next_index);
        Vector3 directionTrigger = endZone.position - startZone.position;
		// These print the current field zones, not the local pair computed above.
		print("pm "+this.startZone);
		print("pm "+this.endZone);
        GameController.m_TrafficManager.InitializeTempSpawnTrigger(startZone, endZone, next_index+1, directionTrigger);
	
	}
	
	/// <summary>
	/// Maps side codes to axis directions. Any value outside 0 to 3 falls back to right.
	/// </summary>
	Vector3 GetSide(int side)
	{
		switch (side) {
		case 0:
			return Vector3.left;
		case 1:
			return Vector3.right;
		case 2:
			return Vector3.forward;
		case 3:
			return Vector3.back;
		default:
			return Vector3.right;
		}
	}
	
	/// <summary>
	/// Same stop as a cop bust, but with the BUST camera, which shakes and holds for 3.5 s.
	/// </summary>
	public void OnLaserAttack()
	{
		cam_state = CAMState.BUST;
		
		CreateBust();
	}
	
	
	
	/// <summary>
	/// Each getter below reads its PlayerPrefs key (0 when absent) into the matching field and
	/// returns it. Each setter writes only to PlayerPrefs.
	/// </summary>
	public int GetOverallTurns()
	{
		m_overallTurns = PlayerPrefs.GetInt("turns");
		
		return m_overallTurns;
	}
	
	public void SetOverallTurns(int val)
	{
		PlayerPrefs.SetInt("turns", val);
	}
	
	public int GetCoins()
	{
		coins_collected = PlayerPrefs.GetInt("coins");
		return coins_collected;
	}
	public void SetCoins(int val)
	{
		PlayerPrefs.SetInt("coins" , val);
	}
	
	/// <summary>
	/// Miles are stored as an int key, so the fractional part is lost on the round trip.
	/// </summary>
	public float GetMiles()
	{
		miles_travelled = PlayerPrefs.GetInt("miles");
		return miles_travelled;
	}
	public void SetMiles(int val)
	{
		PlayerPrefs.SetInt("miles" , val);
	}
	
	public int GetOverallCoins()
  {
    m_overallCoins = PlayerPrefs.GetInt("overallCoins");
    return m_overallCoins;
  }
	public void SetOverallCoins(int val)
	{
		PlayerPrefs.SetInt("overallCoins" , val);
	}
	
	public int GetGamePlayed()
	{
		gamePlayedNumber = PlayerPrefs.GetInt("gameplayednumber");
		return gamePlayedNumber;
	}
	public void SetGamePlayed(int val)
	{
		PlayerPrefs.SetInt("gameplayednumber" , val);
	}
	
  
  public int GetOverallHits()
  {
    m_overallHits = PlayerPrefs.GetInt("hits");
    return m_overallHits;
  }
  public void SetOverallHits(int val)
  {
    PlayerPrefs.SetInt("hits" , val);
  }
	
	    public int GetOverallRush()
	  {
	    m_overallRush = PlayerPrefs.GetInt("rush");
	    return m_overallRush;
	  }
	  public void SetOverallRush(int val)
	  {
	    PlayerPrefs.SetInt("rush" , val);
	  }
	 
	 /// <summary>
	 /// Lifetime miles use a float key, unlike the per-run miles.
	 /// </summary>
	 public float GetOverallMiles()
  {
    m_overallmiles = PlayerPrefs.GetFloat("overallMiles");
    return m_overallmiles;
  }
  public void SetOverallMiles(float val)
  {
    PlayerPrefs.SetFloat("overallMiles", val);
  }
  
  public void SetMissionStackNumber(int num)
  {
    PlayerPrefs.SetInt("MissionStackNumber", num);
  }

  /// <summary>
  /// Reloads the saved health level, which undoes hits absorbed this run, and redraws the life
  /// icon.
  /// </summary>
  public int GetLifeUpgrade()
  {
      m_HealthUpgrade = PlayerPrefs.GetInt("HealthUpgrade", 0);
      ShowLife();
      return m_HealthUpgrade;
  }

    #region Pause Game
  /// <summary>
  /// A pending turn prompt's arrow is hidden during the pause. OnGUI's check_acceleration state is
  /// kept, so the prompt resumes afterwards.
  /// </summary>
  public void OnPauseGame()
  {
      if (check_acceleration)
      {
          swipe_arrow.enabled = false;
      }

      gameSate = GameState.PAUSE;

  }

  public void OnResumeGame()
  {
      if (check_acceleration)
      {
          swipe_arrow.enabled = true;
      }
      // Resume always sets PLAY, whatever state was active before the pause.
      gameSate = GameState.PLAY;
  }

  void OnApplicationQuit()
  {
      // Saves on quit as SaveStats does, unless the run already ended and SaveStats ran.
      if (gameSate == GameState.GAMEOVER)
      {
          return;
      }
      // Folds the run into the lifetime totals as SaveStats does, but does not store the last
      // run's coins or post a score.
      m_overallTurns += m_turns;
      m_overallCoins += coins_collected;
      m_overallmiles += miles_travelled;

      SetMissionStackNumber(GameManager.m_missionManager.currentMissionStackNumber);
      SetMiles((int)miles_travelled);
      SetOverallTurns(m_overallTurns);
      SetOverallCoins(m_overallCoins);
      SetOverallMiles(m_overallmiles);
      SetOverallHits(m_overallHits);
      SetOverallRush(m_overallRush);
      SetGamePlayed(gamePlayedNumber);
  }

  #endregion
}
