using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded video. The reward goes to the screen that asked once the video has played to
/// the end: the Revive popup, the LevelUnlock popup or the dog selection.
/// </summary>
public class UnityAdsHelper
{
    public static void ShowAd(string zone)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(zone, options);
    }

    static void HandleShowResult(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            SingletonForScripts<AdsManager>.Instance.OnRewardedVideoAdFailed();
            return;
        }
        GameObject popUp = GameObject.FindWithTag("PopUp");
        if (popUp && popUp.GetComponent<PopUp>() && popUp.GetComponent<PopUp>().revive)
        {
            popUp.GetComponent<PopUp>().resurrectForFree();
        }
        else if (popUp && popUp.name.Contains("LevelUnlock"))
        {
            // As CoinUnlock, without the gems.
            UserCareerPrefs.CurrentGameLevel++;
            UserCareerPrefs.Save();
            GameObject.FindWithTag("InGameHud").GetComponent<LoadLevelManager>().OnEnable();
            Object.Destroy(popUp);
            Object.Instantiate(Resources.Load("UI/Unlocked Successfully"));
        }
        else if (Object.FindObjectOfType<PlayerSelctionSystem>())
        {
            Object.FindObjectOfType<PlayerSelctionSystem>().UnlockWithVideo(Constants.selectedIDforVideoAd);
        }
    }
}
