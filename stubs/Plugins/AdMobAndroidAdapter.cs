// Stand-in for the AdMob Android plugin's scene adapter (not the real plugin): a component the menu finds on "AdMobAdapter"; createBanner notes a banner request through AdMobAndroid.
using UnityEngine;

public class AdMobAndroidAdapter : MonoBehaviour
{
	/// <summary>The banner unit id, set in the scene like an inspector value.</summary>
	public string bannerAdUnitId = "YOUR_ADMOB_BANNER_ID";

	/// <summary>True once createBanner has been called on this component.</summary>
	public bool bannerCreated;

	/// <summary>Asks for a banner ad. Noted only; nothing is shown.</summary>
	public void createBanner()
	{
		bannerCreated = true;
		AdMobAndroid.NoteBanner(bannerAdUnitId);
	}
}
