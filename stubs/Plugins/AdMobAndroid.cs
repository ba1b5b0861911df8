// Stand-in for the AdMob Android plugin (not the real plugin): notes every interstitial and banner request with a log line and counts them for tests; shows nothing.
using System.Threading;
using UnityEngine;

public static class AdMobAndroid
{
	static int interstitialRequests;
	static int bannerRequests;

	/// <summary>Asks for an interstitial ad with the given unit id. Noted only.</summary>
	public static void requestInterstital(string adUnitId)
	{
		Interlocked.Increment(ref interstitialRequests);
		Debug.Log("[AdMob stand-in] interstitial requested: " + adUnitId);
	}

	public static int InterstitialRequestCount
	{
		get { return interstitialRequests; }
	}

	public static int BannerRequestCount
	{
		get { return bannerRequests; }
	}

	internal static void NoteBanner(string adUnitId)
	{
		Interlocked.Increment(ref bannerRequests);
		Debug.Log("[AdMob stand-in] banner created: " + adUnitId);
	}

	/// <summary>Forgets the counts (for tests).</summary>
	public static void TestReset()
	{
		interstitialRequests = 0;
		bannerRequests = 0;
	}
}
