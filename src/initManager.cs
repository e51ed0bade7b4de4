/*
 * Sets up the main menu. Awake spawns the sound and game managers from Resources if no object
 * carries their tags, asks for an ad, logs a start event and schedules the menu for six seconds
 * later. Update quits on Escape from the main menu and shows the menu early on a held press, and
 * ShowReward swaps the menu for the daily reward panel.
 */
using UnityEngine;
using System.Collections;

public class initManager : MonoBehaviour {

    public GameObject MainMenu;
    public GameObject DailyReward;
    public Animator MenuWolf;
    void Awake()
    {
        // The literal tags equal Tags.SoundManager and Tags.GameManager; prefab paths are relative
        // to a Resources folder.
        if (!GameObject.FindWithTag("SoundManager"))
        {
            Instantiate(Resources.Load("Level/SoundManager"));
        }
        if (!GameObject.FindWithTag("Manager"))
        {
            Instantiate(Resources.Load("Level/GameManager"));
        }
        ShowMainMenu();

        SingletonForScripts<AdsManager>.Instance.RequestForMopubAd();
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:GameStart");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while any object tagged PopUp exists; otherwise it quits only if
            // the InGameHud-tagged object's name contains Main Menu.
            if (GameObject.FindWithTag(Tags.PopUp))
                return;
            else {
                if (GameObject.FindWithTag(Tags.InGameHud))
                {
                    if (GameObject.FindWithTag(Tags.InGameHud).gameObject.name.Contains("Main Menu"))
                    {
                        
                        Application.Quit();
                    }
                }
            }

        }
        // Any held press shows the menu at once instead of waiting. It runs every frame while
        // held, but not while DailyReward shows, since ShowMenu would hide it before its button
        // takes the press.
        if (Input.GetMouseButton(0) && !(DailyReward && DailyReward.activeSelf))
        {
            ShowMenu();
        }
    }

    public void ShowMainMenu()
    {
        Invoke("ShowMenu", 6f);
    }

    void ShowMenu()
    {
        if (MainMenu)
        {
            MainMenu.SetActive(true);
        }
        if (DailyReward)
        {
            DailyReward.SetActive(false);
        }
    }

    public void ShowReward()
    {
        if(MainMenu)
        {
            MainMenu.SetActive(false);
        }
        
        DailyReward.SetActive(true);
    }
    /// <summary>
    /// Fires Roar, Rest, Eat and Rest ten seconds apart, once; without MenuWolf it waits one frame
    /// and ends.
    /// </summary>
    IEnumerator PlayWolfAnimations()
    {
        if (!MenuWolf)
            yield return null;
        else
        {
            MenuWolf.SetTrigger("Roar");
            yield return new WaitForSeconds(10);
            MenuWolf.SetTrigger("Rest");
            yield return new WaitForSeconds(10);
            MenuWolf.SetTrigger("Eat");
            yield return new WaitForSeconds(10);
            MenuWolf.SetTrigger("Rest");
        }

    }

   
}
