using UnityEngine;

/// <summary>
/// Joins the game scene's parts: the player, traffic, events, sounds and input handler. Its
/// component is created before TrafficManager, so its Awake runs first.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController m_instance;
	public static PlayerMotor m_playerRef;
	public static TrafficManager m_TrafficManager;
	public static SoundHandler m_soundHandler;
	public static InGameInputHandler m_inputHandler;
	/// <summary>
	/// The run's frame time: Time.deltaTime, or 0 while the game is paused.
	/// </summary>
	public static float deltaTime;
	
	public EvtManager m_evtManager;
	
	void Awake()
	{
		m_instance = this;
		m_playerRef = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
		m_TrafficManager = GameObject.Find("TrafficManager").GetComponent<TrafficManager>();
		m_soundHandler = GameObject.Find("SoundHandler").GetComponent<SoundHandler>();
		m_inputHandler = GameObject.FindGameObjectWithTag("InputHandler").GetComponent<InGameInputHandler>();
		m_evtManager = GameObject.Find("EvtManager").GetComponent<EvtManager>();
		deltaTime = 0;
	}
	
	void Update()
	{
		deltaTime = FrameworkUtilitiesManager.isPaused ? 0 : Time.deltaTime;
	}
}
