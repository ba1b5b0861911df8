/*
 * Drives the main menu through Play scripts that press named buttons, click screen points, wait,
 * swipe and touch. The tests then check active groups, PlayerPrefs, drawn GUI text, and the
 * requests recorded by the store and ad plugins. Each test begins with Play.ToMainMenu. Restart
 * reloads from Login with the same prefs file, so saved values must survive it as they would a
 * relaunch. Play.Shows matches drawn GUI elements, written as kind, [x,y,w,h] and content.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// False both when no object has the name and when the object or one of its parents is
	/// inactive.
	/// </summary>
	static bool Active(string name)
	{
		GameObject go = Engine.FindAny(name);
		return go != null && go.activeInHierarchy;
	}
	
	/// <summary>
	/// The prefs file setting is read before Engine.Reset and written back after it, so the
	/// reloaded game sees the PlayerPrefs saved so far. It then plays offline from Login to get
	/// back to the menu.
	/// </summary>
	static void Restart()
	{
		string prefs = Engine.Settings["PrefsFile"];
		Engine.Reset();
		PluginStandIns.Reset();
		Engine.Settings["PrefsFile"] = prefs;
		Engine.LoadScene("Login");
		Play.Do("wait 0.5", "click 525 365", "wait 1");
	}
	
	[Fact]
	public void PanelsOpenAndCloseWithTheirBackButtons()
	{
		Play.ToMainMenu();
		// Triples of open button, back button and the group the open button shows; the loop steps
		// by three.
		string[] panels = { "Upgrade", "UpgradeBack", "UpgradeGroup", "Achivement", "AC_Back", "AchievementsGroup",
			"LeaderBoard", "LB_Back", "LeaderBoardGroup", "Store", "StoreBack", "StoreGroup" };
		for(int i = 0; i < panels.Length; i += 3)
		{
			Play.Do("press " + panels[i]);
			Assert.True(Active(panels[i + 2]));
			Assert.False(Active("MainMenuGroup"));
			Play.Do("press " + panels[i + 1]);
			Assert.False(Active(panels[i + 2]));
			Assert.True(Active("MainMenuGroup"));
		}
		Play.Do("press Missions");
		// Missions opens over the menu rather than replacing it, and pPlane9ss closes it.
		Assert.True(Active("MissionsGroup") && Active("MainMenuGroup"));
		Play.Do("press pPlane9ss");
		Assert.False(Active("MissionsGroup"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void LinkButtonsOpenTheirAddresses()
	{
		Play.ToMainMenu();
		// OpenURL writes to Console.Out, so output is captured for the presses. The finally
		// restores the console even when a press throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Play.Do("press TwitterButton", "press FBButton", "press MoreGames");
		}
		finally
		{
			Console.SetOut(console);
		}
		string printed = output.ToString();
		Assert.Contains("OpenURL: http://twitter.com/intent/tweet", printed);
		Assert.Contains("OpenURL: https://www.facebook.com/dialog/feed", printed);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer", printed);
	}
	
	[Fact]
	public void LoginButtonShowsForAnUnregisteredPlayerAndLoadsLogin()
	{
		Play.ToMainMenu();
		// An unregistered player gets the login button at 20,550 with size 100×30. The click at
		// 70,565 is its centre (20 + 50, 550 + 15).
		Assert.True(Play.Shows("Button [20,550,100,30] (fbk_login_off)"));
		Play.Do("press Missions");
		Assert.False(Play.Shows("fbk_login_off"));
		Play.Do("press pPlane9ss", "click 70 565", "wait 0.2");
		Assert.Equal("Login", Engine.LoadedScene);
	}
	
	[Fact]
	public void ComicPanelPlaysAfterAGameUntilATouch()
	{
		Play.ToMainMenu();
		// A finished game marks isGameStarted. Reloading MainMenu with that flag shows the comic
		// in place of the main camera until a touch removes the ComicCam clone.
		GameManager.m_instance.isGameStarted = true;
		Engine.LoadScene("MainMenu");
		Play.Do("wait 1");
		Assert.False(Engine.FindAny("Main Camera").activeSelf);
		Assert.True(Play.Shows("Texture [0,0,1024,768] Comic_End"));
		Play.Do("touch", "wait 0.1");
		Assert.True(Engine.FindAny("Main Camera").activeSelf);
		Assert.Null(Engine.FindAny("ComicCam(Clone)"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void UpgradeSpendsCoinsAtThePriceAndLightsALevel()
	{
		Play.ToMainMenu();
		PlayerPrefs.SetInt("overallCoins", 1200);
		// Pressing waits 2.1 s after the panel opens. The first magnet level costs 500 (1200 →
		// 700), lights the first MagnetBits child only, and shows 1000 as the next price.
		Play.Do("press Upgrade", "wait 2.1", "press MagnetBuy");
		Assert.Equal(1, PlayerPrefs.GetInt("MagnetUpgrade"));
		Assert.Equal(700, PlayerPrefs.GetInt("overallCoins"));
		Assert.True(Engine.FindAny("MagnetBits").transform.GetChild(0).renderer.enabled);
		Assert.False(Engine.FindAny("MagnetBits").transform.GetChild(1).renderer.enabled);
		Assert.True(Play.Shows("Total Coins:700"));
		Assert.True(Play.Shows("1000"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void UpgradeIsRefusedWhenCoinsAreShort()
	{
		Play.ToMainMenu();
		PlayerPrefs.SetInt("overallCoins", 700);
		PlayerPrefs.SetInt("ShieldUpgrade", 1);
		// At shield level 1 the next price is more than 700 coins, so neither the level nor the
		// coins change and the popup appears instead.
		Play.Do("press Upgrade", "wait 2.1", "press ShieldBuy");
		Assert.Equal(1, PlayerPrefs.GetInt("ShieldUpgrade"));
		Assert.Equal(700, PlayerPrefs.GetInt("overallCoins"));
		Assert.True(Play.Shows("NOT ENOUGH COINS"));
		Play.Do("press UP_No");
		Assert.False(Active("CoinsPopUp"));
	}
	
	[Fact]
	public void CarColourChoiceIsKeptForTheRun()
	{
		Play.ToMainMenu();
		Play.Do("press Upgrade", "press blue");
		// The colour is kept on GameManager.m_instance, which outlives the menu scene; blue is
		// value 1.
		Assert.Equal(1, GameManager.m_instance.m_carTextureValue);
		Assert.Equal("Don_caar_Blue", Engine.FindAny("Car").renderer.material.mainTexture.name);
	}
	
	[Fact]
	public void StoreListsThePacksAndTotalCoinsAfterTwoSeconds()
	{
		Play.ToMainMenu();
		PlayerPrefs.SetInt("overallCoins", 300);
		// At 1.5 s the total is not yet drawn, and 0.6 s later it is, which puts the store's
		// fill-in at about 2 s.
		Play.Do("press Store", "wait 1.5");
		Assert.False(Play.Shows("TOTAL COINS:"));
		Play.Do("wait 0.6");
		Assert.True(Play.Shows("5000 COINS") && Play.Shows("$9.99") && Play.Shows("TOTAL COINS:300"));
	}
	
	[Fact]
	public void UnpaidPurchaseShowsTheFailureMessage()
	{
		Play.ToMainMenu();
		// With the network reachable, the request goes out for the product of Buy_2. No payment
		// was marked, so it fails.
		Engine.Settings["Reachable"] = "true";
		Play.Do("press Store", "wait 0.2", "press Buy_2", "wait 0.2");
		Assert.Equal(new[] { "com.zennoza.don2.cp2" }, GoogleIAB.PurchaseRequests);
		Assert.True(Play.Shows("PURCHASE FAILED"));
		Play.Do("press InAppFailureOk");
		// The failure Ok closes both the popup and the store and returns to the main menu.
		Assert.False(Active("InAppFailure") || Active("StoreGroup"));
		Assert.True(Active("MainMenuGroup"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void PaidPurchaseAddsThePackCoins()
	{
		Play.ToMainMenu();
		Engine.Settings["Reachable"] = "true";
		// Marking cp3 as paid makes Buy_3 succeed and end with 40000 coins.
		GoogleIAB.TestMarkPaid("com.zennoza.don2.cp3");
		Play.Do("press Store", "wait 2.1", "press Buy_3", "wait 0.2");
		Assert.Equal(40000, PlayerPrefs.GetInt("overallCoins"));
		Assert.True(Play.Shows("PURCHASE SUCCESSFUL") && Play.Shows("TOTAL COINS:40000"));
	}
	
	[Fact]
	public void PurchaseWithoutInternetShowsTheNoInternetMessage()
	{
		Play.ToMainMenu();
		// Without the Reachable setting the store sends no request at all.
		Play.Do("press Store", "wait 0.2", "press Buy_1", "wait 0.2");
		Assert.Empty(GoogleIAB.PurchaseRequests);
		Assert.True(Play.Shows("NO INTERNET CONNECTION"));
	}
	
	[Fact]
	public void MissionsPanelShowsTheThreeCurrentMissions()
	{
		Play.ToMainMenu();
		// Mission set 0 shows only after about 1.6 s.
		Play.Do("press Missions", "wait 1.6");
		Assert.True(Play.Shows("Play5Games") && Play.Shows("Collect50coins") && Play.Shows("3rightTurns"));
		Assert.False(Play.Shows("Takedown1Car"));
	}
	
	[Fact]
	public void CompletingTheSetAdvancesAndSurvivesARestart()
	{
		Play.ToMainMenu();
		GameManager.m_missionManager.SetPlay5Games(1);
		GameManager.m_missionManager.SetCollect50coins(1);
		// The stack advances only when the third mission of the set is done: it stays 0 after two
		// and becomes 1 after three.
		Assert.Equal(0, PlayerPrefs.GetInt("MissionStackNumber"));
		GameManager.m_missionManager.Set3rightTurns(1);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionStackNumber"));
		Restart();
		Play.Do("press Missions", "wait 1.6");
		Assert.True(Play.Shows("Takedown1Car") && Play.Shows("Bump10cars") && Play.Shows("2powerups"));
		Assert.False(Play.Shows("Play5Games"));
		PlayerPrefs.SetInt("MissionStackNumber", 9);
		Restart();
		GameManager.m_missionManager.SetCollect1000CoinsOverall(1);
		GameManager.m_missionManager.SetSurviveFor6Minutes(1);
		GameManager.m_missionManager.SetTakedown20cars(1);
		// At 9 the stack does not move even when its whole set is done, and that set still shows
		// after a restart.
		Assert.Equal(9, PlayerPrefs.GetInt("MissionStackNumber"));
		Restart();
		Play.Do("press Missions", "wait 1.6");
		Assert.True(Play.Shows("Takedown20cars"));
	}
	
	[Fact]
	public void AchievementsListShowsEarnedRowsAndScrollsWithADrag()
	{
		Play.ToMainMenu();
		// Achievement 1 is flagged before the list is built. The check below finds row 1 with
		// unlockedMaterial and row 0 with lockedMaterial.
		GameManager.m_achievementManager.achievements[1].m_locked = true;
		Play.Do("press Achivement", "wait 1.4");
		Transform list = Engine.FindAny("AchievementList").transform;
		Assert.Equal(0, list.childCount);
		Play.Do("wait 0.2");
		// The list is empty at 1.4 s and holds 19 rows by 1.6 s. Rows 0 to 7 are drawn and row 8
		// is hidden.
		Assert.Equal(19, list.childCount);
		AchievementsScroll scroll = list.GetComponent<AchievementsScroll>();
		Assert.Same(scroll.unlockedMaterial, list.GetChild(1).renderer.sharedMaterial);
		Assert.Same(scroll.lockedMaterial, list.GetChild(0).renderer.sharedMaterial);
		Assert.True(list.GetChild(0).renderer.enabled && !list.GetChild(8).renderer.enabled);
		Play.Do("swipe up", "wait 1");
		// Equal to one decimal place. After the swipe, row 0 is hidden and row 8 shown.
		Assert.Equal(140f, list.position.y, 1);
		Assert.True(!list.GetChild(0).renderer.enabled && list.GetChild(8).renderer.enabled);
		Play.NoExceptions();
	}
	
	[Fact]
	public void CreditsRiseAndBackClosesThem()
	{
		Play.ToMainMenu();
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The credits start under a culture whose decimal mark is a comma. The culture is restored
		// in finally, and the checks after it show that the credits still run.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Play.Do("press Credits", "wait 1");
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Assert.False(Play.Shows("Game Design"));
		Play.Do("wait 3");
		// Text rises into view: "Game Design" by 4 s, and the design team line only by 5 s. The
		// click at 50,45 closes the credits and clears isCreditPage.
		Assert.True(Play.Shows("Game Design") && !Play.Shows("The design team"));
		Play.Do("wait 1");
		Assert.True(Play.Shows("The design team"));
		Play.Do("click 50 45", "wait 0.1");
		Assert.Null(Engine.FindAny("Credits(Clone)"));
		Assert.False(MainMenuEvtHandler.m_handler.isCreditPage);
		Play.NoExceptions();
	}
	
	[Fact]
	public void SoundTogglesPersistTheVolumes()
	{
		Play.ToMainMenu();
		AudioSource click = GameObject.Find("ButtonSFX").audio;
		Assert.False(click.isPlaying);
		Play.Do("press Options");
		// Any button press plays the ButtonSFX click.
		Assert.True(click.isPlaying);
		Play.Do("press Sound", "press Music");
		Assert.Equal(0f, click.volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
		Play.Do("wait 0.3", "press Music");
		// Each press of Music toggles it between 0 and 1 and saves it. The SFX volume of 0 is read
		// back after Restart.
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Restart();
		Assert.Equal(0f, GameManager.m_SoundManager.GetSFXVolume());
	}
	
	[Fact]
	public void MenuRequestsAnInterstitialAndPlayCreatesTheBanner()
	{
		Play.ToMainMenu();
		// Reaching the menu requests one interstitial; PlayGame requests the banner and loads
		// "Loading".
		Assert.Equal(1, AdMobAndroid.InterstitialRequestCount);
		Play.Do("press PlayGame");
		Assert.Equal(1, AdMobAndroid.BannerRequestCount);
		Assert.Equal("Loading", Engine.LoadedScene);
	}
}
