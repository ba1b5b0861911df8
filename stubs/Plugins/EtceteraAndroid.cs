// Stand-in for the Etcetera Android plugin (not the real plugin): askForReview notes the rate-the-app request with a log line and keeps its count and numbers for tests; no prompt is shown.
using System.Threading;
using UnityEngine;

public static class EtceteraAndroid
{
	static int reviewRequests;
	static string lastReviewRequest = string.Empty;

	/// <summary>Asks the player to rate the app, once the launch and hour counts allow it. Noted only.</summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Interlocked.Increment(ref reviewRequests);
		lastReviewRequest = launchesUntilPrompt + "," + hoursUntilFirstPrompt + "," + hoursBetweenPrompts;
		Debug.Log("[Etcetera stand-in] review requested: \"" + title + "\" / \"" + message + "\"");
	}

	public static int ReviewRequestCount
	{
		get { return reviewRequests; }
	}

	/// <summary>The last request's launches until the prompt, hours until the first and hours between prompts, as "1,5,1".</summary>
	public static string LastReviewRequest
	{
		get { return lastReviewRequest; }
	}

	/// <summary>Forgets the requests (for tests).</summary>
	public static void TestReset()
	{
		reviewRequests = 0;
		lastReviewRequest = string.Empty;
	}
}
