// Stand-in for the Playhaven (Upsight) SDK's Playhaven class: the ad and promo service is not rebuilt;
// each call prints one line and does nothing else.
using UnityEngine;

public static class Playhaven
{
    public static void init(string token, string secret)
    {
        Debug.Log("Playhaven: init");
    }

    public static void requestAppOpen()
    {
        Debug.Log("Playhaven: app open");
    }

    public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate)
    {
        Debug.Log("Playhaven: content request " + placement);
    }
}
