// Stand-in for the MoPub SDK's MoPubManager: the interstitial's state. NONE is the state before the
// first request, so that AdsManager asks for one.
public static class MoPubManager
{
    public enum INTERSTITIAL_STATES
    {
        NONE,
        LOADING,
        LOADED,
        DISPLAYED
    }

    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE;
}
