// Stand-in for the MoPub SDK's MoPub class: no ad is fetched; a request reports the interstitial
// LOADED one second of real time later, and showing a loaded one makes it DISPLAYED.
using UnityEngine;

public static class MoPub
{
    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        AdsRunner.After(1f, delegate
        {
            MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
        });
    }

    public static void showInterstitialAd(string adUnitId)
    {
        if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
        {
            Debug.Log("MoPub: interstitial shown " + adUnitId);
            MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.DISPLAYED;
        }
    }

    public static void reportApplicationOpen()
    {
    }

    public static void destroyBanner()
    {
    }
}
