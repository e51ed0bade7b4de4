/*
 * Finds buttons and HUD panels by part of their object name and locks, hides, shows or reskins
 * them, shared as a singleton through SingletonForScripts. Single-button operations stop at the
 * first entry of Buttons whose name contains the given text, while the specific-HUD methods change
 * every matching panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReferenceManager : SingletonForScripts<UIReferenceManager>
{

    public Image[] Buttons;
    public GameObject[] Huds;

    public GameObject MainMenuReferance;

    public Sprite[] SpriteStates;

    /// <summary>
    /// Names are matched by substring in array order, so LockButton("Attack") locks a PowerAttack
    /// button if that one is listed first. The matched object needs a Button component and a child
    /// named lock; no match changes nothing.
    /// </summary>
    public void LockButton(string ButtonName)
    {
       
           foreach (Image image in Buttons)
            {
                if (image.gameObject.name.Contains(ButtonName))
                {
                    image.gameObject.GetComponent<Button>().interactable = false;
                    image.gameObject.transform.FindChild("lock").gameObject.SetActive(true);
                    return;
                }
            }

        
    }

    public void UnLockButton(string ButtonName)
    {

        foreach (Image image in Buttons)
        {
            if (image.gameObject.name.Contains(ButtonName))
            {
                image.gameObject.GetComponent<Button>().interactable = true;
                image.gameObject.transform.FindChild("lock").gameObject.SetActive(false);
                return;
            }
        }
    }

    /// <summary>
    /// Hiding deactivates the whole button object, unlike HideHud, which keeps panels active.
    /// </summary>
    public void HideButton(string ButtonName)
    {
        foreach (Image image in Buttons)
        {
            if (image.gameObject.name.Contains(ButtonName))
            {
                image.gameObject.SetActive(false);
                return;
            }
        }
    }

    public void ShowButton(string ButtonName)
    {
        foreach (Image image in Buttons)
        {
            if (image.gameObject.name.Contains(ButtonName))
            {
                image.gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Panels stay active and only become invisible and non-interactable through their CanvasGroup,
    /// so each needs one.
    /// </summary>
    public void HideHud()
    {
                foreach(GameObject hud in Huds)
                {
                    hud.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                    hud.gameObject.GetComponent<CanvasGroup>().interactable = false;
                }
    }

    public void ShowHud()
    {
        foreach (GameObject hud in Huds)
        {
            hud.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            hud.gameObject.GetComponent<CanvasGroup>().interactable = true;
        }

        // Showing the HUD also resets the time scale to 1, which resumes play if it had been set
        // to 0.
        Time.timeScale = 1f;
    }

    public void HideAllButtons()
    {
        foreach (Image image in Buttons)
        {
                image.gameObject.SetActive(false);
        }
    }

    public void ShowAllButtons()
    {
        foreach (Image image in Buttons)
        {
                image.gameObject.SetActive(true);
        }
    }

    public void HideSpecificHud(string value)
    {
        foreach (GameObject hud in Huds)
        {
            if (hud.name.Contains(value))
            {
                hud.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                hud.gameObject.GetComponent<CanvasGroup>().interactable = false;
            }
        }
    }

    public void ShowSpecificHud(string value)
    {
        foreach (GameObject hud in Huds)
        {
            if (hud.name.Contains(value))
            {
                hud.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                hud.gameObject.GetComponent<CanvasGroup>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Returns null when no button name contains ButtonName.
    /// </summary>
    public GameObject GetButtonReferance(string ButtonName)
    {
        foreach (Image image in Buttons)
        {
            if (image.gameObject.name.Contains(ButtonName))
            {
                return image.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the first button matching ButtonSource to the first SpriteStates sprite whose name
    /// contains ChangeSpriteName; if no sprite matches, no button changes.
    /// </summary>
    public void ChnageSpriteTo(string ButtonSource, string ChangeSpriteName)
    {
        foreach (Image image in Buttons)
        {
            if (image.gameObject.name.Contains(ButtonSource))
            {
                foreach (Sprite spr in SpriteStates)
                {
                    if (spr.name.Contains(ChangeSpriteName))
                    {
                        image.sprite = spr;  
                        return;
                    }
                }
            }
        }
    }
}
