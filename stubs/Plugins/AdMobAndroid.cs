// Stand-in for the AdMob Android plugin (not the real plugin): notes every interstitial and banner request with a log line and keeps them in lists a test can read; shows nothing.
using System.Collections.Generic;
using UnityEngine;

public static class AdMobAndroid
{
	static readonly object sync = new object();
	static readonly List<string> interstitialRequests = new List<string>();
	static readonly List<string> bannerRequests = new List<string>();

	/// <summary>Asks for an interstitial ad with the given unit id. Noted only.</summary>
	public static void requestInterstital(string adUnitId)
	{
		lock (sync)
			interstitialRequests.Add(adUnitId);
		Debug.Log("[AdMob stand-in] interstitial requested: " + adUnitId);
	}

	/// <summary>The unit ids of the interstitial requests so far, in order.</summary>
	public static IList<string> InterstitialRequests
	{
		get { lock (sync) return interstitialRequests.ToArray(); }
	}

	public static int InterstitialRequestCount
	{
		get { lock (sync) return interstitialRequests.Count; }
	}

	/// <summary>The unit ids of the banners created so far (through AdMobAndroidAdapter.createBanner), in order.</summary>
	public static IList<string> BannerRequests
	{
		get { lock (sync) return bannerRequests.ToArray(); }
	}

	public static int BannerRequestCount
	{
		get { lock (sync) return bannerRequests.Count; }
	}

	internal static void NoteBanner(string adUnitId)
	{
		lock (sync)
			bannerRequests.Add(adUnitId);
		Debug.Log("[AdMob stand-in] banner created: " + adUnitId);
	}

	/// <summary>Forgets the notes (for tests).</summary>
	public static void TestReset()
	{
		lock (sync)
		{
			interstitialRequests.Clear();
			bannerRequests.Clear();
		}
	}
}
