using UnityEngine;

/// <summary>
/// Lives for the whole session (created in the Login scene, kept across loads). Holds the managers
/// on its object and the values that scenes hand to each other. Its component comes first on the
/// object, so its Awake runs before PlayerProfile's.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager m_instance;
	public static SoundManager m_SoundManager;
	public static MissionManager m_missionManager;
	public static AchievementManager m_achievementManager;
	public static PlayerProfile m_playerProfile;
	
	public bool isOffline = true;
	public bool isLoginFacebook;
	public string FBname = string.Empty;
	public string FBEmailAddress = string.Empty;
	public string userEmailAddress = string.Empty;
	public int m_carTextureValue;
	/// <summary>
	/// True once a run has ended and the player went back to the main menu, which then plays the
	/// comic first.
	/// </summary>
	public bool isGameStarted;
	/// <summary>
	/// True when the level was restarted from the game-over panel.
	/// </summary>
	public bool isRestarted;
	
	void Awake()
	{
		if(m_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		m_instance = this;
		m_SoundManager = GetComponent<SoundManager>();
		m_missionManager = GetComponent<MissionManager>();
		m_achievementManager = GetComponent<AchievementManager>();
		m_playerProfile = GetComponent<PlayerProfile>();
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Maps a rect laid out on a 1024x768 screen to the real screen.
	/// </summary>
	public Rect ConvertRect(Rect rect)
	{
		float sx = Screen.width / 1024f;
		float sy = Screen.height / 768f;
		return new Rect(rect.x * sx, rect.y * sy, rect.width * sx, rect.height * sy);
	}
}
