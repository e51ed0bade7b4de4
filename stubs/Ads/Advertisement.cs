// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is played; Show returns at once and the
// result reaches resultCallback after the video's 2 s of real time: Finished, or Failed while the
// host sets ShowFails.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ShowFails;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: video shown " + placementId);
            AdsRunner.After(2f, delegate
            {
                if (options != null && options.resultCallback != null)
                {
                    options.resultCallback(ShowFails ? ShowResult.Failed : ShowResult.Finished);
                }
            });
        }
    }
}
