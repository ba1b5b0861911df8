using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes in the engine stand-in, as a player would, and feeds commands.
/// </summary>
public static class Play
{
	/// <summary>
	/// Fresh engine and prefs, the example's scenes, then the scene loaded and half a second run.
	/// </summary>
	public static void Start(string scene, Action<Dictionary<string, string>> settings = null)
	{
		Engine.Reset();
		PluginStandIns.Reset();
		Engine.Settings["PrefsFile"] = Path.GetTempFileName();
		if(settings != null)
			settings(Engine.Settings);
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Run(0.5f);
		Engine.Exceptions.Clear();
	}
	
	/// <summary>
	/// Runs example commands ("click 525 403", "wait 2", "press Upgrade"...).
	/// </summary>
	public static void Do(params string[] commands)
	{
		foreach(string command in commands)
			Program.Command(command.Split(' '));
	}
	
	/// <summary>
	/// The Login screen's "play offline" button, then the main menu.
	/// </summary>
	public static void ToMainMenu()
	{
		Start("Login");
		Do("click 525 365", "wait 1");
		Assert.Equal("MainMenu", Engine.LoadedScene);
	}
	
	public static bool Shows(string text)
	{
		return Engine.ScreenText().Exists(line => line.Contains(text));
	}
	
	public static void NoExceptions()
	{
		Assert.Empty(Engine.Exceptions);
	}
}
