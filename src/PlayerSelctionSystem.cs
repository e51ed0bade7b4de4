/*
 * Runs the three-character selection screen against the owned-player flags in UserCareerPrefs.
 * OnEnable refreshes the gem count and the cards, swapping an owned card's unlock buttons for its
 * Play button. A player is unlocked either by spending 25 gems or through a rewarded video, and
 * after either path OnEnable is called again by hand to redraw the screen. Choosing an owned card
 * saves its index as SelectedPlayerID and loads level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelctionSystem : MonoBehaviour {
	
	public GameObject Card1;
	public GameObject Card2;
	public GameObject Card3;
    public Text CurrencyText;
	
	
	// Use this for initialization
    void OnEnable()
    {
        CurrencyText.text = UserCareerPrefs.Gems.ToString();
        SetCard();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
	
	/// <summary>
	/// Only switches owned cards to Play. A card whose flag is false keeps whatever its child
	/// objects already show.
	/// </summary>
	public void SetCard()
	{
        if (UserCareerPrefs.Player1)
        {
            Card1.transform.FindChild("UnlockWithGems").gameObject.SetActive(false);
            Card1.transform.FindChild("UnlockWithVideo").gameObject.SetActive(false);
            Card1.transform.FindChild("Play").gameObject.SetActive(true);
        }
        if (UserCareerPrefs.Player2)
        {
            Card2.transform.FindChild("UnlockWithGems").gameObject.SetActive(false);
            Card2.transform.FindChild("UnlockWithVideo").gameObject.SetActive(false);
            Card2.transform.FindChild("Play").gameObject.SetActive(true);
        }
        if (UserCareerPrefs.Player3)
        {
            Card3.transform.FindChild("UnlockWithGems").gameObject.SetActive(false);
            Card3.transform.FindChild("UnlockWithVideo").gameObject.SetActive(false);
            Card3.transform.FindChild("Play").gameObject.SetActive(true);
        }

	}
	
	
	public void OnButtonPress(string ID)
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
		
		switch(ID)
		{
			case "Card1":
                // Pressing a card that is not owned does nothing beyond the click sound.
                if (UserCareerPrefs.Player1)
                {
                    // Stored IDs are 0-based: Card1 is 0, Card2 is 1 and Card3 is 2. They are
                    // saved before the level loads.
                    UserCareerPrefs.SelectedPlayerID=0;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection DalmationDog");
                }
				break;
				
			
			case "Card2":
                if ( UserCareerPrefs.Player2)
                {
                    UserCareerPrefs.SelectedPlayerID = 1;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection SheepDog");
                }
				break;
			
			
			case "Card3":
                if ( UserCareerPrefs.Player3)
                {
                    UserCareerPrefs.SelectedPlayerID = 2;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection GermanShephard");
                }
				break;
			
			
			case "VideoCard1":
                // Stores 1 for Player2; UnlockWithVideo maps the same values 1 and 2 to Player2
                // and Player3.
                UnityAdsHelper.ShowAd("rewardedVideoZone");
                Constants.selectedIDforVideoAd = 1;
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection:WatchVideoFor SheepDog");
			break;
			
			
			case "VideoCard2":
                UnityAdsHelper.ShowAd("rewardedVideoZone");
                Constants.selectedIDforVideoAd = 2;
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection:WatchVideoFor GermanShephard");
			break;
			
		}
	}



    public void PurchaseWithCoin(string ID)
    {
        
            // The price is 25 gems, so a balance of 30 leaves 5. The deduction happens before the
            // switch on ID.
            if (UserCareerPrefs.Gems >= 25)
            {

                UserCareerPrefs.Gems -= 25;
                switch (ID)
                {
                    case "Player2":
                
                        UserCareerPrefs.Player2 = true;
                        UserCareerPrefs.Save();
                        SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection:BuyWithCoin SheepDog");
                        break;
                    case "Player3":
                        UserCareerPrefs.Player3 = true;
                        UserCareerPrefs.Save();
                        SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection:BuyWithCoin GermanShephard");

               
                        break;
                }
                // Shows the success popup, then refreshes the gem text and the cards through
                // OnEnable.
                Instantiate(Resources.Load("UI/Unlocked Successfully"));
                OnEnable();
            }
            else
            {
                // The first PopUp found is removed, so the shortage popup is not stacked on top of
                // it.
                if (GameObject.FindWithTag("PopUp"))
                {
                    Destroy(GameObject.FindWithTag("PopUp"));
                }
                Instantiate(Resources.Load("UI/ShortOfCoins"));
            }
        


    }


    /// <summary>
    /// ID 1 unlocks Player2 and ID 2 unlocks Player3. Any other ID unlocks nothing, but OnEnable
    /// still refreshes the screen.
    /// </summary>
    public void UnlockWithVideo(int ID)
    {
        switch(ID)
        {
            case 1:
                UserCareerPrefs.Player2 = true;
                UserCareerPrefs.Save();
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection:UlockedFromVideo SheepDog");
                break;
                case 2:
                UserCareerPrefs.Player3 = true;
                UserCareerPrefs.Save();
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:PlayerSelection:UlockedFromVideo GermanShephard");


                break;


        }
        OnEnable();

    }


}
