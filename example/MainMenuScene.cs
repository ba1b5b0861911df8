using UnityEngine;

/// <summary>
/// The "MainMenu" scene.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
	}
}
