/*
 * Checks login, leaderboards, score posting and cross promotion against a GameServer on a loopback
 * port. The server is started in the constructor and stopped in Dispose; xUnit creates a new
 * instance per test, so each test gets its own server and store. The constructor also clears
 * static login, player, global leaderboard and cross promotion state, which would otherwise carry
 * over from an earlier test. Start hands the Login scene the server address, the reachability flag
 * and a Facebook account setting. LogIn and PlayOffline press the two login buttons, and Seed
 * writes other players' scores straight into the server store.
 */
using System;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// The online jobs against the server stand-in, started on a free loopback port for each test.
/// </summary>
public class OnlineTests : IDisposable
{
	/// <summary>
	/// The leaderboard table the game posts to; Seed and the ranking checks use the same table.
	/// </summary>
	const string Table = "don2getaway";
	/// <summary>
	/// Port 0 lets the system pick a free port, which BaseUrl then carries.
	/// </summary>
	readonly GameServer server = new GameServer(0);
	
	public OnlineTests()
	{
		server.Start();
		NewLogin.loginID = string.Empty;
		PlayerProfile.playerState = PlayerProfile.PlayerState.Offline;
		LeaderBoardManager.GetInstance().DeleteGlobal();
		CrossPromotionalAd_MovieApp.CloseCrossPromotionalAd();
	}
	
	public void Dispose()
	{
		server.Stop();
	}
	
	void Start(bool reachable = true)
	{
		Play.Start("Login", s => {
			s["ServerUrl"] = server.BaseUrl;
			s["Reachable"] = reachable ? "true" : "false";
			s["FacebookAccount"] = "100001;Ann;Lee;ann@example.com";
		});
	}
	
	void LogIn()
	{
		Start();
		// The wait of 2 s covers the server authentication and the MainMenu load.
		Play.Do("click 525 255", "wait 2");
	}
	
	void PlayOffline()
	{
		Start();
		Play.Do("click 525 365", "wait 1");
	}
	
	string Seed(string first, double miles)
	{
		// Seeded players get "X" as their last name, which is what the full-name labels below
		// show.
		ServerUser user = server.Store.AddUser(new ServerUser { FirstName = first, LastName = "X", Email = first + "@example.com" });
		server.Store.PostScore(Table, user.Uid, miles);
		return user.Uid;
	}
	
	static string Text(string name)
	{
		return Engine.FindAny(name).GetComponent<TextMesh>().text;
	}
	
	[Fact]
	public void FacebookLoginAuthenticatesWithTheServerAndOpensTheMainMenu()
	{
		Start();
		// The email field is left empty here, and the login still succeeds.
		Engine.Settings["FacebookAccount"] = "100001;Ann;Lee;";
		Play.Do("click 525 255", "wait 2");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Player player = PlayerProfile.playerProfile.player;
		Assert.True(PlayerProfile.playerProfile.isRegistered());
		Assert.Equal(PlayerProfile.PlayerState.LoggedIn, PlayerProfile.playerState);
		Assert.Equal(server.Store.FindByFbId("100001").Uid, player.uid);
		Assert.Equal("Ann Lee", player.name);
		Assert.Equal(player.uid, PlayerPrefs.GetString("uid"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void FacebookButtonWithoutNetworkShowsThePopupAndARefusedSignInShowsItAgain()
	{
		Start(false);
		Play.Do("click 525 255", "wait 0.5");
		// With no network the popup shows and no Facebook request is made; the popup is gone 1.6 s
		// after the click.
		Assert.True(Play.Shows("No Internet Connecction"));
		Assert.Equal(0, FacebookAndroid.LoginRequestCount);
		Play.Do("wait 1.1");
		Assert.False(Play.Shows("No Internet Connecction"));
		Engine.Settings["Reachable"] = "true";
		Engine.Settings["FacebookAccount"] = string.Empty;
		Play.Do("click 525 255", "wait 1");
		Assert.Equal(1, FacebookAndroid.LoginRequestCount);
		// An empty account makes the sign-in fail. The Facebook button is drawn again at
		// [400,220,250,70], and 525,255 is its centre.
		Assert.True(Play.Shows("Button [400,220,250,70]"));
		Assert.Equal("Login", Engine.LoadedScene);
		Assert.False(PlayerProfile.playerProfile.isRegistered());
		Play.Do("click 525 365", "wait 1");
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Play.NoExceptions();
	}
	
	[Fact]
	public void LeaderBoardShowsTheServersRowsAndTheLoggedInPlayersRank()
	{
		Seed("Bob", 1500);
		LogIn();
		server.Store.PostScore(Table, PlayerProfile.playerProfile.player.uid, 700);
		Play.Do("press LeaderBoard", "swipe up", "wait 2.5");
		// The swipe scrolls the list so row 19's first child is hidden. The server rows fill the
		// three text meshes, and the logged-in player, with 700 against 1500, is second.
		Assert.False(Engine.FindAny("LB_Scroll").transform.GetChild(19).GetChild(0).renderer.enabled);
		Assert.Equal("1", Text("LB_Rank"));
		Assert.Equal("Bob", Text("LB_Name"));
		Assert.Equal("1500", Text("LB_Score"));
		Assert.Equal("Ann", Text("LB_PlayerName"));
		Assert.Equal("2", Text("LB_PlayerRank"));
		Assert.True(Play.Shows("Label [277,258,768,32] Ann Lee"));
		// Ranked rows are drawn 42 px apart: the first at y 216, the second at 258.
		Assert.True(Play.Shows("TextArea [110,58,300,50] 2"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void TabsSwitchBetweenGlobalAndWeeklyAndAGuestHasNoRank()
	{
		// The store's clock is moved back 30 days for the first score only, so that score drops
		// out of the weekly tab but stays in the global one.
		server.Store.Now = () => DateTime.UtcNow.AddDays(-30);
		Seed("Bob", 1500);
		server.Store.Now = () => DateTime.UtcNow;
		Seed("Cy", 900);
		PlayOffline();
		Play.Do("press LeaderBoard", "wait 2.5");
		Assert.True(Play.Shows("You are not logged in"));
		Assert.True(Play.Shows("TextArea [110,58,300,50] -"));
		Assert.True(Play.Shows("Label [277,216,768,32] Bob X"));
		// The click at 495,573 selects the weekly tab and 275,573 the global tab.
		Play.Do("click 495 573", "wait 0.1");
		Assert.False(Play.Shows("Bob X"));
		Assert.True(Play.Shows("Label [277,216,768,32] Cy X"));
		Play.Do("click 275 573", "wait 0.1");
		Assert.True(Play.Shows("Label [277,216,768,32] Bob X"));
		Assert.True(Play.Shows("Label [277,258,768,32] Cy X"));
		Play.NoExceptions();
	}
	
	[Fact]
	public void UnreachableServerLeavesTheLeaderBoardEmptyAndTheMenuWorking()
	{
		PlayOffline();
		// The server is stopped after the menu is reached, so the leaderboard request fails. The
		// board stays empty and the back button still works.
		server.Stop();
		Play.Do("press LeaderBoard", "wait 3");
		Assert.Equal(string.Empty, Text("LB_Name"));
		Assert.True(Play.Shows("TextArea [110,58,300,50] -"));
		Play.Do("press LB_Back", "wait 0.5");
		Assert.False(Engine.FindAny("LeaderBoardGroup").activeSelf);
		Assert.True(Engine.FindAny("MainMenuGroup").activeSelf);
	}
	
	[Fact]
	public void GameOverPostsTheMilesAndKeepsTheBestRecord()
	{
		LogIn();
		PlayerProfile profile = GameManager.m_playerProfile;
		foreach(int miles in new int[] { 1234, 800 })
		{
			profile.player.gameScore = "" + miles;
			profile.player.StopGameStatTracking();
			profile.PostScoreThread(miles);
			Play.Do("wait 1");
		}
		// The record keeps the best of 1234 and 800, both locally and as the server's top row.
		Assert.Equal(1234f, PlayerPrefs.GetFloat("YourRecord"));
		Assert.Equal(1234, server.Store.Ranking(Table, false)[0].Score);
		// Splitting on "<stat " gives one more piece than there are entries, so two queued games
		// give 3 − 1 = 2.
		Assert.Equal(2, PlayerPrefs.GetString("unsendGameDataXML").Split("<stat ").Length - 1);
	}
	
	[Fact]
	public void AGuestsScoreIsNotPosted()
	{
		PlayOffline();
		GameManager.m_playerProfile.PostScoreThread(500);
		Play.Do("wait 1");
		// A guest posts nothing and keeps a record of 0.
		Assert.Empty(server.Store.Ranking(Table, false));
		Assert.Equal(0f, PlayerPrefs.GetFloat("YourRecord"));
	}
	
	[Fact]
	public void CrossPromotionShowsTheDownloadedAdWithTryNowAndNoThanks()
	{
		PlayOffline();
		// The P key opens the cross promotion. The click at 890,60 is its Try now button and opens
		// the store page, and 890,150 closes it.
		Play.Do("key P");
		Assert.True(Play.Shows("Texture [0,0,1024,768] movieapp"));
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Play.Do("click 890 60");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.movieapp", printed.ToString());
		Play.Do("click 890 150");
		Assert.False(Play.Shows("(Try_now)"));
		Play.NoExceptions();
	}
}
