/*
 * Requests an interstitial ad from the Android ad plugin and logs the call.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour 
{
    public void call_ads()
    {
        AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
        Debug.Log("Ad called");
    }

}
