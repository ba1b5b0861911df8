// Stand-in for the Etcetera Android plugin (not the real plugin): askForReview notes the rate-the-app request with a log line; no prompt is shown.
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>Asks the player to rate the app, once the launch and hour counts allow it. Noted only.</summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Debug.Log("[Etcetera stand-in] review requested: \"" + title + "\" / \"" + message + "\"");
	}
}
