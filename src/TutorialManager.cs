/*
 * Runs the first-play tutorial and the menu tutorial, with a separate finished flag for Amateur
 * mode in UserPrefs and for CareerMode in UserCareerPrefs. Tutorial_Start hides the HUD pieces,
 * then each ShowTutorial call reveals one piece of setObjectActive with its text until the steps
 * run out and OtherObjectActive is restored. The Drink and Grab call-outs animate a button, show a
 * hint and hide the tutorial object seven seconds later.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

   

    public enum TutorialState
    {
        WELCOME = 0,
        JOYSTICK,
        ATTACK,
        SPRINT,
        THIRST,
        HUNGER,
        HEALTH,
        DRINK,
        EAT,
        JUMPATTACK,
        DENSTATE,
        PEE,
        SLEEP,
        NIGHTVISION,
        POWERATTACK,
        ELECTRICATTACK,
        JOINCLAN,
        MENU,
        MAP,
        Roar,
        Mate,
        Den,
        Den2
    }

    /// <summary>
    /// Holds the next step to show, not the one on screen, because ShowTutorial advances it after
    /// displaying.
    /// </summary>
    public TutorialState Tutorial;

    /// <summary>
    /// Indexed by step number; every entry needs an Animator, and entries named TopStats also need
    /// a CanvasGroup.
    /// </summary>
    public GameObject[] setObjectActive;
    public GameObject[] OtherObjectActive;

    public GameObject MenuTutorial;
    public GameObject Drink;
    public GameObject Grab;


    public TextMeshProUGUI TutorialPanelText;
    public Image TutorialPanel;
	

    /// <summary>
    /// Other game modes match neither branch and leave the tutorial object as it was. Each branch
    /// reads its own mode's flag, and if the tutorial is finished the object is disabled instead.
    /// </summary>
    public void Tutorial_Start()
    {
        SHowMenuTutorial();
       
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Amateur)
        {
            if(!UserPrefs.IsTutorialFinished)
            {
                Tutorial = TutorialState.WELCOME;
                foreach (GameObject obj in OtherObjectActive)
                {
                    obj.SetActive(false);
                }
                foreach(GameObject tut in setObjectActive )
                {
                    // TopStats is only faded to alpha 0 and stays active, while every other piece
                    // is deactivated.
                    if (tut.name.Contains("TopStats"))
                    {
                        tut.GetComponent<CanvasGroup>().alpha = 0;
                    }
                    else
                        tut.SetActive(false);

                    tut.GetComponent<Animator>().enabled = false;
                }
                ShowTutorial();
            }
            else
            {
                this.gameObject.SetActive(false);
                TutorialPanel.enabled = false;
            }
        }

        if(SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            if (!UserCareerPrefs.IsTutorialFinished)
            {
                Tutorial = TutorialState.WELCOME;
                foreach (GameObject obj in OtherObjectActive)
                {
                    obj.SetActive(false);
                }
                foreach (GameObject tut in setObjectActive)
                {
                    if (tut.name.Contains("TopStats"))
                    {
                        tut.GetComponent<CanvasGroup>().alpha = 0;
                    }
                    else
                        tut.SetActive(false);

                    tut.GetComponent<Animator>().enabled = false;
                }
                ShowTutorial();
            }
            else
            {
                this.gameObject.SetActive(false);
                TutorialPanel.enabled = false;
            }
        }
    }

    /// <summary>
    /// Adds one to the enum value, so WELCOME (0) gives JOYSTICK (1). Nothing wraps, so Den2 plus
    /// one is an unnamed value, 23.
    /// </summary>
    public TutorialState NextState(TutorialState CurrentTutorial)
    {
        return CurrentTutorial += 1;
    }

    /// <summary>
    /// Shows the current step, then advances. Only WELCOME through HEALTH (steps 0 to 6) are shown,
    /// and setObjectActive needs at least 7 entries; the press after HEALTH, at DRINK, ends the
    /// tutorial.
    /// </summary>
    public void ShowTutorial()
    {
        if (Tutorial < TutorialState.DRINK)
        {
            // At THIRST (4) this logs "Tutorial:Step 4", shows Constants.TutorialString[4] and
            // reveals setObjectActive[4], so TutorialString also needs at least 7 entries.
            SingletonForScripts<GAManager>.Instance.LogDesignEvent("Tutorial:Step " + (int)Tutorial);
            DisplayText(Constants.TutorialString[(int)Tutorial]);

            setObjectActive[((int)Tutorial)].GetComponent<Animator>().enabled = true;
            setObjectActive[((int)Tutorial)].SetActive(true);

            Tutorial = NextState(Tutorial);
            return;
        }

        if(Tutorial >= TutorialState.DRINK)
        {
            foreach (GameObject obj in OtherObjectActive)
            {
                obj.SetActive(true);
            }
            
            this.gameObject.SetActive(false);
            TutorialPanel.enabled = false;

            // Only the current mode's flag is saved, so the other mode still runs its own
            // tutorial.
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Amateur)
            {
                UserPrefs.IsTutorialFinished = true;
                UserPrefs.Save();
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                UserCareerPrefs.IsTutorialFinished = true;
                UserCareerPrefs.Save();
            }
        }
    }

    public void DisplayMate()
    {
        TutorialPanel.enabled = true;
        TutorialPanelText.text = "You Can't mate Unless you reach level 4";
    }

    /// <summary>
    /// Enabling the panel Image makes the text visible again after Tutorial_Start or ShowTutorial
    /// disabled it.
    /// </summary>
    public void DisplayText(string txt)
    {
        TutorialPanel.enabled = true;
        TutorialPanelText.text = txt;
    }

    /// <summary>
    /// Sets only MenuTutorial's active state from the saved flag; the flag itself is never changed
    /// here.
    /// </summary>
    public void SHowMenuTutorial()
    {
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Amateur)
        {
            if (!UserPrefs.isMenuTutorialFinished) {
                MenuTutorial.SetActive(true);
            }
            else {
                MenuTutorial.SetActive(false);
            }
        }

        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            if (!UserCareerPrefs.isMenuTutorialFinished)
            {
                MenuTutorial.SetActive(true);
            }
            else {
                MenuTutorial.SetActive(false);
            }
        }
    }

    public void MenuTutorialIsSeen()
    {
        // Saves the menu tutorial as seen for both modes, then reapplies visibility through
        // SHowMenuTutorial.
        UserPrefs.isMenuTutorialFinished = true;
        UserPrefs.Save();
        UserCareerPrefs.isMenuTutorialFinished = true;
        UserCareerPrefs.Save();
        SHowMenuTutorial();
    }

    /// <summary>
    /// Hides this object's Next child, then schedules HideCallOut for seven seconds later; Invoke
    /// finds it by name, so renaming HideCallOut would stop the call without an error. The
    /// animators stay on until StopAnimation.
    /// </summary>
    public void ShowCallOutForDrink()
    {
        Drink.GetComponent<Animator>().enabled = true;
        Drink.transform.FindChild("Icon").GetComponent<Animator>().enabled = true;
        DisplayText("Tap and hold drink button to drink milk");
        gameObject.transform.FindChild("Next").gameObject.SetActive(false);
        Invoke("HideCallOut", 7f);
    }

    public void ShowCallOutForGrab()
    {
        Grab.GetComponent<Animator>().enabled = true;
        Grab.transform.FindChild("Icon").GetComponent<Animator>().enabled = true;
        DisplayText("Tap and hold Bone button to Collect Bones");
        gameObject.transform.FindChild("Next").gameObject.SetActive(false);
        Invoke("HideCallOut", 7f);
    }
    public void StopAnimation()
    {
        // These checks use Unity's null test, so an unassigned or destroyed Grab or Drink is
        // skipped.
        if(Grab)
        {
            Grab.GetComponent<Animator>().enabled = false;
            Grab.transform.FindChild("Icon").GetComponent<Animator>().enabled = false;
        }
        if(Drink)
        {
             Drink.GetComponent<Animator>().enabled = false;
            Drink.transform.FindChild("Icon").GetComponent<Animator>().enabled = false;
        }
       
    }
    /// <summary>
    /// Only deactivates this object; the button animators and the Next child are left as they are.
    /// </summary>
    public void HideCallOut()
    {
        if (this.gameObject)
            this.gameObject.SetActive(false);
    }
}
