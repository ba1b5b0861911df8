using UnityEngine;

/// <summary>
/// The game scene's traffic parts: TrafficManager's prefabs and what the traffic jobs look up.
/// </summary>
public static class TrafficParts
{
	public static void Fill(TrafficManager trafficManager, Transform sceneRoot)
	{
	}
}
