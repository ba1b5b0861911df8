using UnityEngine;

/// <summary>
/// The game scene, "Occlution_test v4".
/// </summary>
public static class GameScene
{
	public static void Build()
	{
	}
}
