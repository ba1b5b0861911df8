// Stand-in for the Etcetera Android plugin (not the real plugin): askForReview notes the rate-the-app request with a log line and keeps it for tests; no prompt is shown.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>One noted rate-the-app request.</summary>
	public class ReviewRequest
	{
		public int launchesUntilPrompt;
		public int hoursUntilFirstPrompt;
		public int hoursBetweenPrompts;
		public string title;
		public string message;
		public bool isAmazonAppStore;
	}

	static readonly object sync = new object();
	static readonly List<ReviewRequest> reviewRequests = new List<ReviewRequest>();

	/// <summary>Asks the player to rate the app, once the launch and hour counts allow it. Noted only.</summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		lock (sync)
		{
			reviewRequests.Add(new ReviewRequest
			{
				launchesUntilPrompt = launchesUntilPrompt,
				hoursUntilFirstPrompt = hoursUntilFirstPrompt,
				hoursBetweenPrompts = hoursBetweenPrompts,
				title = title,
				message = message,
				isAmazonAppStore = isAmazonAppStore
			});
		}
		Debug.Log("[Etcetera stand-in] review requested: \"" + title + "\" / \"" + message + "\"");
	}

	public static IList<ReviewRequest> ReviewRequests
	{
		get { lock (sync) return reviewRequests.ToArray(); }
	}

	public static int ReviewRequestCount
	{
		get { lock (sync) return reviewRequests.Count; }
	}

	/// <summary>Forgets the notes (for tests).</summary>
	public static void TestReset()
	{
		lock (sync)
			reviewRequests.Clear();
	}
}
