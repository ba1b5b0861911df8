/*
 * These tests play the game from the main menu through the Play scripting helpers, such as
 * "press", "wait", "touch", "swipe", "tilt" and "key". They then read the player's motor, the
 * traffic manager and PlayerPrefs. ToRun brings each test to a running level, with the tutorial
 * flags and the comic chosen by its arguments. ToTurn drives on until the swipe arrow shows at a
 * turn, and can swipe and wait for the turn animation to end. Traffic stays off unless a test asks
 * for it.
 */
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// The run, played from the main menu: loading, intro comic and tutorials, driving, turns, pause.
/// </summary>
public class RunTests
{
	/// <summary>
	/// Read again on each use, because loading a scene replaces the motor behind
	/// GameController.m_playerRef.
	/// </summary>
	static PlayerMotor Car { get { return GameController.m_playerRef; } }
	
	/// <summary>
	/// Main menu, Play, the Loading scene, then the level; tutorials already seen unless asked.
	/// Traffic (TrafficTests) is off unless asked, so no car spends the lives of these runs.
	/// </summary>
	static void ToRun(bool firstRun = false, bool skipComic = true, bool traffic = false)
	{
		Play.ToMainMenu();
		if(!firstRun)
		{
			// A value of 1 marks a tutorial as already seen, so the run skips it.
			PlayerPrefs.SetInt("Tutorial_One", 1);
			PlayerPrefs.SetInt("Tutorial_Two", 1);
		}
		Play.Do("press PlayGame");
		Assert.Equal("Loading", Engine.LoadedScene);
		Play.Do("wait 0.2");
		Assert.Equal("Occlution_test v4", Engine.LoadedScene);
		// This is set right after the level loads and before any frame of driving, so no traffic
		// car spawns early.
		GameController.m_TrafficManager.enabled = traffic;
		if(skipComic)
			Play.Do("touch", "wait 1.2");
	}
	
	/// <summary>
	/// Drives on to the next turning trigger; swipes there when asked.
	/// </summary>
	static void ToTurn(bool swipe = true, System.Action eachFrame = null)
	{
		// The eachFrame callback runs inside the predicate, so it runs on every frame while the
		// car drives. The wait gives up after 20 seconds.
		Assert.True(Engine.RunUntil(() => { eachFrame?.Invoke(); return Car.swipe_arrow.enabled; }, 20));
		if(swipe)
		{
			Play.Do("swipe");
			// The wait ends when the turn animation finishes, so the next call starts on the
			// straight road after the turn.
			Assert.True(Engine.RunUntil(() => { eachFrame?.Invoke(); return !Car.is_animation; }, 5));
		}
	}
	
	[Fact]
	public void LoadingShowsATipAndLoadsTheLevel()
	{
		Play.ToMainMenu();
		Play.Do("press PlayGame");
		string tip = Engine.ScreenText().Find(t => t.StartsWith("Tip: "));
		Assert.NotNull(tip);
		// The tip shown must hold no "$" character.
		Assert.DoesNotContain("$", tip);
		Play.Do("wait 0.1");
		Assert.Equal("Occlution_test v4", Engine.LoadedScene);
		Play.NoExceptions();
	}
	
	[Fact]
	public void FirstRunComicTutorialDrivingAndHud()
	{
		// On the first run, with the comic kept, the intro comic shows while the car camera is
		// off.
		ToRun(true, false);
		Assert.True(Play.Shows("Intro comic"));
		Assert.False(Car.cam_trasnform.gameObject.activeSelf);
		Play.Do("wait 7.6");
		Assert.False(Play.Shows("Intro comic"));
		Assert.True(Car.cam_trasnform.gameObject.activeSelf);
		Play.Do("wait 1.1");
		Assert.Equal(GameState.TUTORIAL, Car.gameSate);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_One"));
		Assert.True(TutorialHandler.startTutorial);
		Play.Do("wait 1", "touch");
		Assert.Equal(GameState.PLAY, Car.gameSate);
		// A y of -100 is where the tutorial handler sits while hidden.
		Assert.Equal(-100, Car.tutorialHandler.transform.localPosition.y);
		float x = Car.transform.position.x;
		Play.Do("tilt 0.3", "wait 1");
		// A tilt of 0.3 held for a second must move the car more than 3 units towards +x. The tilt
		// back then brings it under that mark again.
		Assert.True(Car.transform.position.x > x + 3);
		Play.Do("tilt -0.3", "wait 1", "tilt 0.011", "wait 1");
		Assert.True(Car.transform.position.x < x + 3);
		Assert.InRange(Car.speed, 38, 42);
		Assert.True(int.Parse(GameObject.Find("MilesText").GetComponent<TextMesh>().text) > 80);
		Assert.Equal("0", GameObject.Find("ScoreText").GetComponent<TextMesh>().text);
		Vector3 cam = Car.cam_trasnform.position - Car.transform.position;
		// The camera must sit behind the car, above it, and centred within 0.1 unit across.
		Assert.True(cam.z < -3 && cam.y > 1 && Mathf.Abs(cam.x) < 0.1f);
		Play.NoExceptions();
	}
	
	[Fact]
	public void TouchEndsTheComicAndTutorialsShowOnce()
	{
		ToRun(true, false);
		// A touch one second in skips the comic, and its ComicCam clone must be gone.
		Play.Do("wait 1", "touch");
		Assert.Equal(GameState.GAMESTART, Car.gameSate);
		Assert.Null(Engine.FindAny("ComicCam(Clone)"));
		Play.Do("wait 2.2", "touch");
		// The first turn shows the second tutorial while the state is TUTORIAL. A touch dismisses
		// it, and the swipe then takes the turn to index 2.
		ToTurn(false);
		Assert.Equal(GameState.TUTORIAL, Car.gameSate);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_Two"));
		Assert.True(Car.tutorialHandler.swipeTutor.activeSelf);
		Play.Do("wait 1.1", "touch", "swipe");
		Assert.True(Engine.RunUntil(() => Car.m_currentindex == 2, 5));
		Play.NoExceptions();
	}
	
	[Fact]
	public void SwipeTurnsIntoTheNextZone()
	{
		ToRun(traffic: true);
		TrafficManager tm = GameController.m_TrafficManager;
		// Spawn times of 1000 keep every traffic car from spawning, while the spawn objects can
		// still be checked.
		tm.CAREASY_SPAWNTIME = tm.CARMEDIUM_SPAWNTIME = tm.CARHARD_SPAWNTIME = tm.TAKEDOWN_CAR_SPAWNTIME = 1000;
		ToTurn(false);
		Assert.Same(Car.arrow_left, Car.swipe_arrow.texture);
		// While the car waits at the turn, tempSpawnObj stands in use and spawnTriggerObj is
		// hidden. The turn swaps them back.
		Assert.True(tm.tempSpawnObj.activeSelf);
		Assert.False(tm.spawnTriggerObj.activeSelf);
		Play.Do("swipe");
		Assert.True(Car.is_animation);
		Assert.False(Car.swipe_arrow.enabled);
		Assert.Equal(2, Car.m_currentindex);
		// The swipe starts the animation at once and moves the zone window on to zones 2 and 3.
		Assert.Equal("2_Zone", tm.start_zone.name);
		Assert.Equal("3_Zone", tm.end_zone.name);
		Assert.True(Engine.RunUntil(() => !Car.is_animation, 5));
		Assert.Equal(1, Car.m_leftTurns);
		Assert.True(tm.spawnTriggerObj.activeSelf);
		Assert.False(tm.tempSpawnObj.activeSelf);
		Play.Do("wait 1");
		Vector3 p = Car.transform.position;
		Assert.InRange(p.z, 795, 805);
		Assert.True(p.x < -30);
		// After the left turn the car heads towards -x, and the spawn trigger must be more than
		// 140 units ahead of it.
		Assert.True(tm.spawnTriggerObj.transform.position.x < p.x - 140);
		Play.NoExceptions();
	}
	
	[Fact]
	public void WithoutASwipeTheCarHitsTheWall()
	{
		ToRun();
		// A swipe on the straight road must do nothing: the index stays 1 and no animation starts.
		Play.Do("swipe", "wait 0.5");
		Assert.Equal(1, Car.m_currentindex);
		Assert.False(Car.is_animation);
		ToTurn(false);
		Assert.True(Engine.RunUntil(() => Car.gameSate == GameState.REVIVE, 5));
		Assert.Equal(CAMState.BUST, Car.cam_state);
		Assert.Equal(1, Car.m_currentindex);
		// With no swipe the car drives past z = 800 into the wall. The state becomes REVIVE, the
		// camera goes to BUST, and the revive offer shows about two seconds later.
		Assert.True(Car.transform.position.z > 800);
		Play.Do("wait 2.1");
		Assert.True(Play.Shows("Revive for 500 coins"));
	}
	
	[Fact]
	public void EscapeAndPauseButtonPauseAndResume()
	{
		ToRun(traffic: true);
		Play.Do("wait 1", "key Escape");
		Assert.Equal(GameState.PAUSE, Car.gameSate);
		Assert.True(FrameworkUtilitiesManager.isPaused);
		Assert.False(GameManager.m_instance.audio.isPlaying);
		Vector3 p = Car.transform.position, spawn = GameController.m_TrafficManager.spawnTriggerObj.transform.position;
		Play.Do("wait 1");
		// While paused, neither the car nor the spawn trigger may move.
		Assert.Equal(p, Car.transform.position);
		Assert.Equal(spawn, GameController.m_TrafficManager.spawnTriggerObj.transform.position);
		Assert.True(GameObject.Find("PauseMenu") != null);
		// The first mission's text is empty at first, and the mission name only shows after a
		// further 0.6 seconds.
		Assert.Equal("", GameObject.Find("Mission1").transform.GetChild(0).GetComponent<TextMesh>().text);
		Play.Do("wait 0.6");
		Assert.True(Play.Shows("Play5Games"));
		Play.Do("press ResumeButton");
		Assert.Equal(GameState.PLAY, Car.gameSate);
		Assert.True(GameManager.m_instance.audio.isPlaying);
		Play.Do("wait 0.5");
		// Half a second at a speed of about 40 covers about 20 units, so more than 15 shows that
		// driving resumed.
		Assert.True(Car.transform.position.z > p.z + 15);
		Play.Do("press PauseButton");
		Assert.Equal(GameState.PAUSE, Car.gameSate);
		Play.Do("key Escape");
		Assert.Equal(GameState.PLAY, Car.gameSate);
		Play.NoExceptions();
	}
	
	[Fact]
	public void TurnsCompleteMissionsAndALapPostsAchievements()
	{
		ToRun();
		GameController.m_TrafficManager.enabled = false;
		bool tanShown = false;
		// The 24 turns make 14 left and 10 right, and the index returns to 1, which counts as a
		// lap.
		for(int i = 0; i < 24; i++)
		{
			// The achievement banner shows only briefly, so the callback checks every frame of the
			// drive and latches the result.
			ToTurn(true, () => tanShown |= Play.Shows(Achievement.DescriptionName[(int)AchievementName.Tan]));
			// The three-right-turns mission must be complete on the turn where the count reaches
			// 3.
			if(Car.m_rightTurns == 3)
				Assert.Equal(1, GameManager.m_missionManager.Get3rightTurns());
			if(i == 10)
			{
				Assert.Equal(1, AchievementSaveManager.GetTan());
				Assert.Equal(0, AchievementSaveManager.GetLover());
				Assert.True(tanShown);
			}
		}
		Assert.Equal(1, Car.m_currentindex);
		Assert.Equal(14, Car.m_leftTurns);
		Assert.Equal(10, Car.m_rightTurns);
		Assert.Equal(1, AchievementSaveManager.GetLover());
		Assert.Equal(1, AchievementSaveManager.GetSalute());
		Assert.Equal(24, Car.m_turns);
		Play.NoExceptions();
	}
	
	[Fact]
	public void AHitShowsItsDialogForThreeSecondsOfRunTime()
	{
		Play.ToMainMenu();
		// A single health upgrade lets the hit use up the upgrade instead of ending the run.
		PlayerPrefs.SetInt("HealthUpgrade", 1);
		PlayerPrefs.SetInt("Tutorial_One", 1);
		Play.Do("press PlayGame", "wait 0.2", "touch", "wait 1.2");
		Car.HitCount();
		Assert.Equal(0, Car.m_HealthUpgrade);
		Assert.Equal(0, Car.dialogHandler.transform.localPosition.y);
		Assert.Equal("Ouch! Keep it\non the road!", Car.dialogHandler.dialogText.text);
		// Two seconds of driving and two seconds paused pass, and the dialog is still shown.
		// Paused time does not count towards its three seconds.
		Play.Do("wait 2", "key Escape", "wait 2", "key Escape");
		Assert.Equal(0, Car.dialogHandler.transform.localPosition.y);
		Play.Do("wait 1.1");
		// With 3.1 seconds of run time the dialog has moved back to y = -100.
		Assert.Equal(-100, Car.dialogHandler.transform.localPosition.y);
		Assert.Equal(GameState.PLAY, Car.gameSate);
	}
}
