using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Traffic, coins, power-ups, crashes and the helicopter in the example's game scene, started from
/// the login screen as a player starts it; a pickup or obstacle is placed ahead of the car.
/// </summary>
public class TrafficTests
{
	/// <summary>
	/// Login, play offline, Play, the comic skipped by a touch, tutorials already seen; prefs as given.
	/// </summary>
	static PlayerMotor Run(params string[] prefs)
	{
		Play.ToMainMenu();
		PlayerPrefs.SetInt("Tutorial_One", 1);
		PlayerPrefs.SetInt("Tutorial_Two", 1);
		for(int i = 0; i + 1 < prefs.Length; i += 2)
			PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
		Play.Do("press PlayGame", "wait 0.2", "touch", "wait 0.5");
		PlayerMotor pm = GameController.m_playerRef;
		Assert.Equal(GameState.PLAY, pm.gameSate);
		return pm;
	}
	
	/// <summary>
	/// A scene copy of a prefab ahead of the player along its heading, right of it by right.
	/// </summary>
	static GameObject Ahead(GameObject prefab, float ahead, float right = 0)
	{
		Transform t = GameController.m_playerRef.transform;
		return (GameObject)Object.Instantiate(prefab, t.position + t.forward * ahead + t.right * right, t.rotation);
	}
	
	/// <summary>
	/// Drives on for a while, swiping whenever the turn arrow shows.
	/// </summary>
	static void Drive(float seconds)
	{
		for(float t = 0; t < seconds; t += 0.25f)
		{
			if(GameController.m_playerRef.swipe_arrow.enabled)
				Play.Do("swipe");
			Engine.Run(0.25f);
		}
	}
	
	static bool Active(string prefab)
	{
		return Engine.Objects().Any(g => g.activeSelf && g.name == prefab + "(Clone)");
	}
	
	/// <summary>
	/// The coin series (either prefab's copies) that are shown, or that lie in the pool.
	/// </summary>
	static System.Collections.Generic.IEnumerable<GameObject> CoinSeries(bool shown)
	{
		return Engine.Objects().Where(g => g.activeSelf == shown && g.name.StartsWith("Coins_"));
	}
	
	static TrafficManager Traffic
	{
		get { return GameController.m_TrafficManager; }
	}
	
	/// <summary>
	/// How many sfx channels play the sniper's lock-on warning.
	/// </summary>
	static int Warnings()
	{
		return Enumerable.Range(1, 4).Select(i => GameObject.Find("Sfx" + i).audio).Count(a => a.isPlaying && a.clip.name == "SniperLockDown");
	}
	
	static void Bust(PlayerMotor pm)
	{
		Ahead(Traffic.m_PatternDifficultArray[0], 6, 3.5f).transform.Find("bustTrigger").position = pm.transform.position + pm.transform.forward * 6;
		Assert.True(Engine.RunUntil(() => pm.gameSate == GameState.REVIVE, 1));
	}
	
	[Fact]
	public void TrafficSpawnsFromPoolsAndAKnockdownGoesSlowMotion()
	{
		PlayerMotor pm = Run("HealthUpgrade", "5");
		Assert.True(Engine.RunUntil(() => Active("AICar_Easy") || Active("AICar_Van"), 12));
		Assert.True(Active("Coins_Line") || Active("Coins_Wave"));
		Assert.False(Traffic.noEasyCar || Traffic.noDollar);
		Assert.True(Traffic.noTakeDown && Traffic.noPowerUp && Traffic.noPatternEasy);
		Ahead(Traffic.m_takedownArray[0], 8);
		Assert.True(Engine.RunUntil(() => Time.timeScale < 1, 1));
		Assert.Equal(CAMState.SLOWMOTION, pm.cam_state);
		Assert.Equal(1, pm.m_KnockDown);
		Assert.Equal(1, AchievementSaveManager.GetSorryMyBad());
		Assert.True(Engine.RunUntil(() => Time.timeScale == 1, 4));
		Assert.Equal(CAMState.INGAME, pm.cam_state);
		Assert.Equal(5, pm.m_HealthUpgrade);
		// The 250th knockdown posts its own achievement.
		pm.m_KnockDown = 249;
		Ahead(Traffic.m_takedownArray[0], 8);
		Assert.True(Engine.RunUntil(() => pm.m_KnockDown == 250, 1));
		Assert.True(GameManager.m_achievementManager.achievements.First(a => a.m_Name == AchievementName.Spar).m_locked);
		Assert.True(Engine.RunUntil(() => Time.timeScale == 1, 4));
		// The next road gets traffic of its own: a car placed along it comes near the player.
		Assert.True(Engine.RunUntil(() => pm.swipe_arrow.enabled, 20));
		Play.Do("swipe");
		Assert.True(Engine.RunUntil(() => pm.m_currentindex == 2 && Object.FindObjectsOfType(typeof(AICar)).Cast<AICar>().Any(c => c.gameObject.activeSelf
			&& Vector3.Dot(c.transform.forward, Vector3.left) > 0.9f && Vector3.Distance(c.transform.position, pm.transform.position) < 250), 16));
		Play.NoExceptions();
	}
	
	[Fact]
	public void CoinsAreCollectedAndCountedAndMagnetPullsThem()
	{
		PlayerMotor pm = Run();
		pm.coins_collected = 48;
		Ahead(Traffic.m_dollarPrefArray[0], 10);
		Play.Do("wait 0.3");
		Assert.True(pm.coins_collected >= 49);
		Assert.True(Active("DollarHUD"));
		Play.Do("wait 1");
		Assert.Equal(54, pm.coins_collected);
		Assert.True(Play.Shows("54"));
		Assert.Equal(1, GameManager.m_missionManager.GetCollect50coins());
		Assert.Equal(1, AchievementSaveManager.GetHoarder());
		// A coin 10 units aside is out of reach, until a magnet pulls it in.
		GameObject coin = Ahead(Traffic.m_dollarPrefArray[0], 30, 10);
		Play.Do("wait 1.5");
		Assert.Equal(54, pm.coins_collected);
		Ahead(Traffic.m_powerupArray[1], 5);
		Play.Do("wait 0.5");
		Assert.True(pm.isMagnet);
		coin.transform.position = pm.transform.position + pm.transform.forward * 15 + pm.transform.right * 10;
		Play.Do("wait 1");
		Assert.True(pm.coins_collected > 54);
		Play.NoExceptions();
	}
	
	[Fact]
	public void AShieldLastsTenSecondsAndEndsInItsLastSecond()
	{
		PlayerMotor pm = Run("HealthUpgrade", "5");
		Ahead(Traffic.m_powerupArray[0], 6);
		Play.Do("wait 0.5");
		Assert.NotNull(pm.GetComponent<Shield>());
		Assert.Equal(LayerMask.NameToLayer("Shield"), pm.gameObject.layer);
		Assert.True(pm.shieldObj.activeSelf);
		Assert.Equal(10f, pm.GetComponent<Shield>().passiveLifetime);
		Play.Do("wait 8");
		Assert.True(pm.shieldObj.activeSelf);
		Play.Do("wait 1");
		Assert.False(pm.shieldObj.activeSelf);
		Assert.Equal(10, pm.gameObject.layer);
		Assert.NotNull(pm.GetComponent<Shield>());
		Play.Do("wait 1");
		Assert.Null(pm.GetComponent<Shield>());
		Play.NoExceptions();
	}
	
	[Fact]
	public void PowerUpsLastTwoSecondsMorePerUpgradeAndASecondPickupRestarts()
	{
		PlayerMotor pm = Run("HealthUpgrade", "5", "NitroUpgrade", "2", "MagnetUpgrade", "3");
		Ahead(Traffic.m_powerupArray[2], 6);
		Play.Do("wait 0.5");
		Assert.Equal(14f, pm.GetComponent<SpeedUp>().passiveLifetime);
		Assert.Equal(60, pm.CARMAXSPED);
		Ahead(Traffic.m_powerupArray[1], 6);
		Play.Do("wait 0.5");
		Assert.Equal(16f, pm.GetComponent<Magnet>().passiveLifetime);
		Drive(10);
		Ahead(Traffic.m_powerupArray[1], 6);
		Drive(7);
		Assert.Equal(GameState.PLAY, pm.gameSate);
		Assert.True(pm.isMagnet);
		Assert.Equal(40, pm.CARMAXSPED);
		Play.NoExceptions();
	}
	
	[Fact]
	public void RushSpendsAUseAFrameAndCountsEveryPickupAndHealthupTakesAnyCollider()
	{
		PlayerMotor pm = Run("HealthUpgrade", "5");
		MissionManager missions = GameManager.m_missionManager;
		missions.currentMissionList.Clear();
		missions.currentMissionStackNumber = 8;
		missions.AddCurrentMissionList();
		Ahead(Traffic.m_powerupArray[3], 6);
		Assert.True(Engine.RunUntil(() => pm.GetComponent<Rush>() != null, 1));
		Rush rush = pm.GetComponent<Rush>();
		int uses = rush.uses;
		// A tap adds two GUI events to the frame; only its repaint spends a use.
		Play.Do("touch");
		Assert.Equal(uses - 1, rush.uses);
		for(int rushes = 1; rushes < 10; rushes++)
		{
			Ahead(Traffic.m_powerupArray[3], 0);
			Assert.True(Engine.RunUntil(() => pm.m_overallRush > rushes, 1));
		}
		Assert.Equal(1, missions.GetRush10Times());
		// A health pickup that came with a box collider gets its trigger sphere all the same.
		GameObject health = new GameObject("HealthBox");
		health.AddComponent<BoxCollider>().isTrigger = true;
		health.AddComponent<Healthup>();
		health.transform.position = pm.transform.position + Vector3.up;
		Play.Do("wait 0.5");
		Assert.True(health == null);
		Play.NoExceptions();
	}
	
	[Fact]
	public void CoinsComeOnlyOnAFreeSpawnCentreAndAtTheTurnSpawn()
	{
		PlayerMotor pm = Run("HealthUpgrade", "5");
		Traffic.DOLLAR_SPAWNTIME = 0.2f;
		GameObject block = Scenes.Box("Block", Traffic.spawnTriggerObj.transform, Vector3.zero, Vector3.one, LayerMask.NameToLayer("collision"));
		block.collider.isTrigger = true;
		Play.Do("wait 1");
		Assert.DoesNotContain(CoinSeries(true), g => g.transform.position == Vector3.zero);
		Object.Destroy(block);
		// At the turn the coins come at the turn's spawn point, not where the pool left them.
		Assert.True(Engine.RunUntil(() => pm.swipe_arrow.enabled, 20));
		foreach(GameObject coins in CoinSeries(false))
			coins.transform.position = new Vector3(0, -1000, 0);
		Play.Do("wait 0.5");
		Assert.DoesNotContain(CoinSeries(true), g => g.transform.position.y < -900);
		Assert.Contains(CoinSeries(true), g => g.transform.position == Traffic.tempSpawnObj.transform.position);
		Play.NoExceptions();
	}
	
	[Fact]
	public void ASpikeSpendsALifeThenBustsAndGivingUpSavesTheRun()
	{
		PlayerMotor pm = Run("HealthUpgrade", "1", "overallCoins", "100");
		// A spike on the layers the car ignores does nothing.
		CollisionEffectController effects = pm.GetComponent<CollisionEffectController>();
		effects.m_layer = 1 << LayerMask.NameToLayer("collision");
		Ahead(Traffic.m_PatternMediumArray[0], 6, 4.75f);
		Play.Do("wait 0.5");
		Assert.Equal(1, pm.m_HealthUpgrade);
		effects.m_layer = 0;
		Ahead(Traffic.m_PatternMediumArray[0], 6, 4.75f);
		Play.Do("wait 0.5");
		Assert.Equal(0, pm.m_HealthUpgrade);
		Assert.Equal(GameState.PLAY, pm.gameSate);
		pm.coins_collected = 20;
		Ahead(Traffic.m_PatternMediumArray[0], 8, 4.75f);
		Play.Do("wait 0.5");
		Assert.Equal(GameState.REVIVE, pm.gameSate);
		Assert.Equal(1, AchievementSaveManager.GetTrouble());
		Assert.False(pm.RevivePrefab.activeInHierarchy);
		Play.Do("wait 2");
		Assert.True(pm.RevivePrefab.activeInHierarchy);
		Play.Do("press GiveUp");
		Assert.Equal(GameState.GAMEOVER, pm.gameSate);
		Assert.Equal(120, PlayerPrefs.GetInt("overallCoins"));
		Assert.Equal(20, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameplayednumber"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("MainMenu") != null, 8));
		Play.Do("press MainMenu", "wait 1");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Assert.True(GameManager.m_instance.isGameStarted);
		Play.NoExceptions();
	}
	
	[Fact]
	public void AfterGameOverRestartReloadsTheLevelAndStoreOpensTheMenuStore()
	{
		PlayerMotor pm = Run();
		Bust(pm);
		Play.Do("wait 2", "press GiveUp");
		Assert.True(Engine.RunUntil(() => GameObject.Find("Restart") != null, 8));
		PlayerPrefs.SetInt("hackindex", 23);
		PlayerPrefs.SetInt("HealthUpgrade", 5);
		Play.Do("press Restart", "wait 0.2");
		Assert.Equal("Occlution_test v4", Engine.LoadedScene);
		Assert.True(GameManager.m_instance.isRestarted);
		pm = GameController.m_playerRef;
		Assert.Equal(23, pm.m_currentindex);
		Play.Do("touch", "wait 0.5");
		// Busted with the turn into the last zone pending: the revive starts on its road, to zone 1.
		Assert.True(Engine.RunUntil(() => pm.swipe_arrow.enabled, 25));
		Bust(pm);
		Play.Do("wait 2.5", "press Revive", "wait 0.2");
		Assert.Equal(GameState.PLAY, pm.gameSate);
		Transform zones = GameObject.FindGameObjectWithTag("WorldTrigger").transform;
		Assert.True(Traffic.start_zone == zones.GetChild(23) && Traffic.end_zone == zones.GetChild(0));
		Bust(pm);
		Play.Do("wait 2", "press GiveUp");
		Assert.True(Engine.RunUntil(() => GameObject.Find("Store") != null, 8));
		Play.Do("press Store", "wait 0.5");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Assert.True(GameObject.Find("StoreGroup").activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("TakeToStore"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void ReviveTakesRunCoinsFirstThenTheTotalAndShieldsTheCar()
	{
		PlayerMotor pm = Run("overallCoins", "1000");
		pm.coins_collected = 200;
		Bust(pm);
		Play.Do("wait 2.5", "press Revive", "wait 0.2");
		Assert.Equal(GameState.PLAY, pm.gameSate);
		Assert.Equal(0, pm.coins_collected);
		Assert.Equal(700, pm.m_overallCoins);
		Assert.Equal(700, PlayerPrefs.GetInt("overallCoins"));
		Assert.NotNull(pm.GetComponent<Shield>());
		pm.coins_collected = 600;
		Bust(pm);
		Play.Do("wait 2.5", "press Revive", "wait 0.2");
		Assert.Equal(100, pm.coins_collected);
		Assert.Equal(700, pm.m_overallCoins);
		// Quitting after game over adds nothing to the totals saved at game over.
		Bust(pm);
		Play.Do("wait 2.5", "press GiveUp");
		Assert.Equal(800, PlayerPrefs.GetInt("overallCoins"));
		Engine.Quit();
		Assert.Equal(800, PlayerPrefs.GetInt("overallCoins"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void TheHelicopterSniperBustsAfterTwoSecondsInTheBeam()
	{
		PlayerMotor pm = Run();
		// A helicopter turned across the road still aims its laser at the car.
		GameObject.Find("Helicopter").transform.rotation = Quaternion.Euler(0, 90, 0);
		GameController.m_instance.m_evtManager.StartEvent(Evt.HELICOPTER);
		GameObject beam = Engine.FindAny("LaserTrigger");
		Assert.True(beam.activeInHierarchy);
		Assert.True(Engine.RunUntil(() => GameObject.Find("Sfx1").audio.isPlaying, 3));
		Assert.Equal("SniperLockDown", GameObject.Find("Sfx1").audio.clip.name);
		Transform laser = beam.transform.parent;
		Assert.True(Vector3.Dot(laser.forward, (pm.transform.position - laser.position).normalized) > 0.95f);
		// The warning sounds once, not again on every physics step.
		Assert.False(Engine.RunUntil(() => Warnings() > 1, 0.5f));
		Assert.True(Engine.RunUntil(() => pm.gameSate == GameState.REVIVE, 3));
		Assert.Equal(CAMState.BUST, pm.cam_state);
		Play.NoExceptions();
	}
	
	[Fact]
	public void LeavingTheBeamResetsTheSniper()
	{
		PlayerMotor pm = Run();
		EvtManager evt = GameController.m_instance.m_evtManager;
		evt.StartEvent(Evt.HELICOPTER);
		Assert.True(Engine.RunUntil(() => Engine.FindAny("Laser").animation.isPlaying, 3));
		Play.Do("wait 1.5");
		evt.StartEvent(Evt.NOEVENT);
		Play.Do("wait 0.5");
		Assert.False(Engine.FindAny("LaserTrigger").activeInHierarchy);
		evt.StartEvent(Evt.HELICOPTER);
		Play.Do("wait 1.5");
		Assert.Equal(GameState.PLAY, pm.gameSate);
		Assert.True(Engine.RunUntil(() => pm.gameSate == GameState.REVIVE, 2));
		Play.NoExceptions();
	}
	
	[Fact]
	public void TheSniperSparesAShieldAndTimesACarThatCameInTurning()
	{
		PlayerMotor pm = Run("HealthUpgrade", "5");
		EvtManager evt = GameController.m_instance.m_evtManager;
		Ahead(Traffic.m_powerupArray[0], 6);
		Play.Do("wait 0.5");
		Assert.Equal(LayerMask.NameToLayer("Shield"), pm.gameObject.layer);
		evt.StartEvent(Evt.HELICOPTER);
		Play.Do("wait 4");
		Assert.Equal(GameState.PLAY, pm.gameSate);
		Assert.True(Engine.RunUntil(() => pm.gameObject.layer == 10, 8));
		evt.StartEvent(Evt.NOEVENT);
		// Entered during a turn: the warning and the bust still wait their one and two seconds.
		pm.is_animation = true;
		evt.StartEvent(Evt.HELICOPTER);
		Play.Do("wait 0.5");
		pm.is_animation = false;
		Play.Do("wait 0.3");
		Assert.Equal(0, Warnings());
		Assert.Equal(GameState.PLAY, pm.gameSate);
		Assert.True(Engine.RunUntil(() => pm.gameSate == GameState.REVIVE, 3));
		Play.NoExceptions();
	}
}
