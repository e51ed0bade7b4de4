/*
 * Times interstitial and content ads from MoPub and Playhaven around the game state reported by
 * GameManager. DisplayAd is the entry point: in the main menu or gameplay it sends the one-time
 * launch request, shows a loaded MoPub interstitial, and asks for a new one three seconds later.
 * In gameplay it also arms ShowGamePlayAds, which polls every second and then calls DisplayAd
 * again, forming a repeating cycle. MoPubManager.INTERSTITIAL_AD_STATE and localCount are shared
 * by the request and show paths, and UserPrefs.isIgnoreAds turns off most of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : SingletonForScripts<AdsManager>
{
	private int localCount;

	public int displayAdAfterLvl = 1;

	private double pauseTime;

	private double timeLimit;

	private double timeDifference;

	private bool gameLaunch = true;

	private double SessionAdsTimer;

	private GameObject Ads_label;

	private int GamePlayAdTime;

	private bool Ads_status;

	private void Start()
	{
		SessionAdsTimer = 5.0;
		GamePlayAdTime = 180;
		Ads_status = false;
		pauseTime = 0.0;
		timeLimit = 180.0;
		timeDifference = 0.0;
		// SDK setup and event subscription run only while isUpsightConfigured is unset, so a later
		// Start does not add the purchase and reward handlers a second time.
		if (!UserPrefs.isIgnoreAds && !UserPrefs.isUpsightConfigured)
		{
			UserPrefs.isUpsightConfigured = true;
			Playhaven.init("YOUR_PLAYHAVEN_TOKEN", "YOUR_PLAYHAVEN_SECRET");
			Playhaven.requestAppOpen();
			PlayhavenManager.makePurchaseEvent += myMakePurchaseMethod;
			PlayhavenManager.unlockedRewardEvent += myUnlockedRewardMethod;
		}
	}

	public void DisplayAd()
	{
		// Amazon builds never show ads here; they only load prefs on the first call.
		if (UserPrefs.isAmazonBuild)
		{
			if (gameLaunch)
			{
				gameLaunch = false;
				UserPrefs.Load();
			}
			return;
		}
		// Any state other than MAINMENU and GamePlay does nothing.
		switch (SingletonForScripts<GameManager>.Instance.GetCurrentGameState())
		{
		case GameManager.GameState.MAINMENU:
			if (gameLaunch)
			{
				// Runs before the launch coroutine clears gameLaunch, because that coroutine only
				// resumes after its first yield.
				UserPrefs.Load();
			}
			StartCoroutine(PlayHavenOrMopubAdOnMainMenu(0f));
			ShowMopubAdOnLevelEnd();
			Invoke("RequestAgain", 3f);
			break;
		case GameManager.GameState.GamePlay:
			StartCoroutine(PlayHavenOrMopubAdOnMainMenu(0f));
			ShowMopubAdOnLevelEnd();
			Invoke("RequestAgain", 3f);
			// Ads_status lets only one pending ShowGamePlayAds timer exist; ShowGamePlayAds clears
			// it when it fires an ad.
			if (!Ads_status)
			{
				Invoke("ShowGamePlayAds", GamePlayAdTime);
				Ads_status = true;
			}
			break;
		}
	}

	private void ShowGamePlayAds()
	{
		if (SessionAdsTimer <= 0.0 && SingletonForScripts<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GamePlay)
		{
			Ads_status = false;
			SessionAdsTimer = 5.0;
			ShowMopubAdOnLevelEnd();
			// Calling DisplayAd again re-arms the gameplay timer, so ads keep cycling while the
			// player stays in gameplay.
			Invoke("DisplayAd", 5f);
		}
		else
		{
			// In gameplay without a loaded ad, each tick resets the timer to 5 and then drops it to
			// 4. It reaches 0 only after five ticks in a row where this test fails.
			if (SingletonForScripts<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GamePlay && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED && !UserPrefs.isIgnoreAds)
			{
				SessionAdsTimer = 5.0;
			}
			SessionAdsTimer -= 1.0;
			Invoke("ShowGamePlayAds", 1f);
		}
	}

	private void RequestAgain()
	{
		RequestForMopubAd();
	}

	public void RequestForMopubAd()
	{
		// Skipping when an ad is LOADED or LOADING keeps repeated calls from stacking requests.
		if (!UserPrefs.isIgnoreAds && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
		{
			localCount++;
			// Every third request uses the alternate unit: counts 1 and 2 use the main unit, and 3
			// uses the alternate one.
			if (localCount % 3 == 0 && localCount != 0)
			{
				MoPub.requestInterstitialAd("YOUR_MOPUB_ALT_AD_UNIT_ID", string.Empty);
			}
			else
			{
				MoPub.requestInterstitialAd("YOUR_MOPUB_AD_UNIT_ID", string.Empty);
			}
			// The state is set to LOADING here, so calls made before the SDK callback arrives are
			// ignored.
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
		}
	}

	private IEnumerator WaitForMopubAddOnMainMenu(float wait)
	{
		Debug.Log("----------- before : " + MoPubManager.INTERSTITIAL_AD_STATE);
		yield return new WaitForSeconds(wait);
		if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.DISPLAYED && SingletonForScripts<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
		{
			ShowMopubAdOnMainMenu();
		}
	}

	/// <summary>
	/// Together with WaitForMopubAddOnMainMenu, it retries once per second while the menu stays
	/// open and no interstitial is DISPLAYED.
	/// </summary>
	private void ShowMopubAdOnMainMenu()
	{
		ShowMopubAdOnMainMenuScreen();
		StartCoroutine(WaitForMopubAddOnMainMenu(1f));
	}

	private IEnumerator PlayHavenOrMopubAdOnMainMenu(float wait)
	{
		yield return new WaitForSeconds(wait);
		if (gameLaunch)
		{
			Playhaven.sendContentRequest("game_launch", true, true);
			if (!UserPrefs.isIgnoreAds)
			{
				MoPub.reportApplicationOpen();
			}
			gameLaunch = false;
		}
	}

	private void ShowMopubAdOnMainMenuScreen()
	{
		if (UserPrefs.isIgnoreAds)
		{
			return;
		}
		Debug.Log("----------- Show MoPub Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
		{
			// Uses the same localCount test as RequestForMopubAd, so the unit shown is the one
			// last requested.
			if (localCount % 3 == 0 && localCount != 0)
			{
				MoPub.showInterstitialAd("YOUR_MOPUB_ALT_AD_UNIT_ID");
			}
			else
			{
				MoPub.showInterstitialAd("YOUR_MOPUB_AD_UNIT_ID");
			}
		}
	}

	public void ShowMopubAdOnLevelEnd()
	{
		if (UserPrefs.isIgnoreAds)
		{
			return;
		}
		Debug.Log("----------- Show MoPub Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
		{
			if (localCount % 3 == 0 && localCount != 0)
			{
				MoPub.showInterstitialAd("YOUR_MOPUB_ALT_AD_UNIT_ID");
			}
			else
			{
				MoPub.showInterstitialAd("YOUR_MOPUB_AD_UNIT_ID");
			}
		}
	}

	public void PlayHavenOnMoreGames()
	{
		Playhaven.sendContentRequest("more_games", true, true);
	}

	/// <summary>
	/// Pausing stores the real time. On resume, an absence of at least timeLimit (180 s) sends
	/// game_resume: a pause at 100 and a resume at 290 gives 190.
	/// </summary>
	private void OnApplicationPause(bool status)
	{
		if (status)
		{
			pauseTime = Time.realtimeSinceStartup;
			return;
		}
		if (!UserPrefs.isIgnoreAds && !UserPrefs.isAmazonBuild)
		{
			Playhaven.requestAppOpen();
		}
		timeDifference = Time.realtimeSinceStartup - pauseTime;
		if (timeDifference >= timeLimit)
		{
			Debug.Log("Change the state");
			if (!UserPrefs.isIgnoreAds && !UserPrefs.isAmazonBuild)
			{
				Playhaven.sendContentRequest("game_resume", true, true);
			}
		}
	}

	public void removeAds()
	{
		// Saves only when the flag actually changes.
		if (!UserPrefs.isIgnoreAds)
		{
			UserPrefs.isIgnoreAds = true;
			UserPrefs.Save();
		}
	}

	private void myMakePurchaseMethod(PlayhavenPurchase purchase)
	{
		if (purchase != null)
		{
			// Playhaven purchase events are forwarded to Google billing by product identifier.
			GoogleIAB.purchaseProduct(purchase.productIdentifier);
		}
	}

	private void myUnlockedRewardMethod(PlayhavenReward reward)
	{
		if (reward != null)
		{
			// Reward quantity is added to the gem total and saved at once.
			UserCareerPrefs.Gems += reward.quantity;
			UserCareerPrefs.Save();
		}
	}

	private void CreateBannerAds()
	{
	}

	public void DestroyBannerAds()
	{
		if (!UserPrefs.isIgnoreAds)
		{
			MoPub.destroyBanner();
		}
	}

	private void hideBannerAds()
	{
	}

	public void OnRewardedVideoAdFailed()
	{
	}

	private void showBannnerAds()
	{
	}
}
