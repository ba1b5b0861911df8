/*
 * Starts the Login scene, clicks the offline button at 525,365, and checks that MainMenu loads in
 * offline mode.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class LoginTests
{
	[Fact]
	public void PlayOfflineOpensTheMainMenu()
	{
		Play.Start("Login");
		Play.Do("click 525 365", "wait 1");
		Assert.True(GameManager.m_instance.isOffline);
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Assert.NotNull(MainMenuEvtHandler.m_handler);
		Play.NoExceptions();
	}
}
