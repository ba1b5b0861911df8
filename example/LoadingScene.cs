using UnityEngine;

/// <summary>
/// The "Loading" scene.
/// </summary>
public static class LoadingScene
{
	public static void Build()
	{
	}
}
