/*
 * Builds the Login scene in code. BuildGameManager makes one object carrying GameManager,
 * SoundManager, MissionManager, AchievementManager and PlayerProfile, gives it a ButtonSFX child
 * audio source, and fills the mission and achievement arrays. Build then adds the NewLogin object
 * and sets its two backgrounds to textures looked up by name.
 */
using UnityEngine;

/// <summary>
/// The "Login" scene: the persistent GameManager object (with the managers on it and the values
/// set in its inspector) and the login screen.
/// </summary>
public static class LoginScene
{
	/// <summary>
	/// One entry per mission. The array length sets the size of MissionManager.mission, and each
	/// name is also used as that mission's description text.
	/// </summary>
	public static readonly string[] MissionNames = {
		"Play5Games", "Collect50coins", "3rightTurns", "Takedown1Car", "Bump10cars", "2powerups",
		"Break10barricades", "50coinsInAgame", "Takedown10cars", "Take15leftTurns", "Break20barricades", "Runover2spike",
		"Rush25", "Ram50boxes", "Takedown30cars", "Pickup5powerups", "Spend1000coins", "10spikestrips",
		"EscapeSniper5times", "Travel1000MilesWOPowerup", "HitByAggressiveCar2", "Bump8Cars", "Collect5powerUps", "EvadeSniper3times",
		"Rush10Times", "Break100obstacles", "Travel10000MilesOverall", "Collect1000CoinsOverall", "SurviveFor6Minutes", "Takedown20cars"
	};
	
	public static void Build()
	{
		BuildGameManager();
		GameObject login = Scenes.Obj("Login", null, typeof(NewLogin));
		NewLogin newLogin = login.GetComponent<NewLogin>();
		newLogin.mainBG = Scenes.Texture("Login_BG");
		newLogin.popupBG = Scenes.Texture("Popup_BG");
	}
	
	/// <summary>
	/// GameManager first, so its Awake runs before PlayerProfile's.
	/// </summary>
	public static GameObject BuildGameManager()
	{
		GameObject gm = Scenes.Obj("GameManager", null, typeof(AudioSource), typeof(GameManager), typeof(SoundManager),
			typeof(MissionManager), typeof(AchievementManager), typeof(PlayerProfile));
		Scenes.Obj("ButtonSFX", gm.transform, typeof(AudioSource)).audio.clip = Resources.Load("sfx/Button_Click") as AudioClip;
		MissionManager missions = gm.GetComponent<MissionManager>();
		// Every element is a new Missions object, so the name and the description start out as the
		// same string.
		missions.mission = new Missions[MissionNames.Length];
		for(int i = 0; i < MissionNames.Length; i++)
		{
			missions.mission[i] = new Missions();
			missions.mission[i].m_missionName = MissionNames[i];
			missions.mission[i].m_description = MissionNames[i];
		}
		AchievementManager achievements = gm.GetComponent<AchievementManager>();
		// The count is fixed at 19, so Achievement.DescriptionName needs at least 19 entries; a
		// shorter array throws IndexOutOfRangeException here.
		achievements.achievements = new Achievement[19];
		for(int i = 0; i < 19; i++)
		{
			achievements.achievements[i] = new Achievement();
			achievements.achievements[i].m_Name = (AchievementName)i;
			achievements.achievements[i].m_description = Achievement.DescriptionName[i];
			// The texture is looked up by the enum member's name. An index with no named member
			// gives its digits instead, for example "18".
			achievements.achievements[i].m_image = Scenes.Texture(((AchievementName)i).ToString());
		}
		return gm;
	}
}
