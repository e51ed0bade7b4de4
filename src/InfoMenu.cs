/*
 * Runs a tabbed help screen. Each press hides all five panels and gives every button its
 * unselected sprite, then shows the named panel and swaps in that button's selected sprite. Start
 * opens the General tab.
 */
using UnityEngine;
using UnityEngine.UI;
public class InfoMenu : MonoBehaviour {

    public GameObject General;
    public GameObject Controls;
    public GameObject Upgrades;
    public GameObject Bonding;
    public GameObject Breeding;
    public Button[] MenuButtons;
    public Sprite[] UnSelected, Selected;
    // Use this for initialization
    public void Start() {
        OnButtonPress("General");
    }

    public void OnButtonPress(string ButtonID) {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        ResetAll();
        // An unknown ID falls through to default, leaving every panel hidden and every button
        // unselected.
        switch (ButtonID) {
            case "General":
                General.SetActive(true);
                setSelectedImage("General");
                break;
            case "Controls":
                Controls.SetActive(true);
                setSelectedImage("Controls");
                break;
            case "Upgrades":
                Upgrades.SetActive(true);
                setSelectedImage("Upgrades");
                break;
            case "Bonding":
                Bonding.SetActive(true);
                setSelectedImage("Bonding");
                break;
            case "Breeding":
                Breeding.SetActive(true);
                setSelectedImage("Breeding");
                break;
            default:
                break;
        }
    }

    void setSelectedImage(string name) {
        foreach (Button item in MenuButtons) {
            // Matching is by substring of the GameObject name, so the first button whose name
            // contains the ID gets the highlight; for example, "Controls" matches a button named
            // "ControlsButton".
            if (item.name.Contains(name)) {
                item.GetComponent<Image>().sprite = GetSelectedSpriteByName(name);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first sprite whose name contains the given text, or null when none does.
    /// </summary>
    private Sprite GetUnSelectedSpriteByName(string name) {
        foreach (Sprite item in UnSelected) {
            if (item.name.Contains(name)) {
                return item;
            }
        }
        return null;
    }

    private Sprite GetSelectedSpriteByName(string name) {
        foreach (Sprite item in Selected) {
            if (item.name.Contains(name)) {
                return item;
            }
        }
        return null;
    }

    void ResetAll() {
        foreach (Button item in MenuButtons) {
            // Here the search text is the button's full name, so an unselected sprite's name must
            // contain the whole button name.
            item.GetComponent<Image>().sprite = GetUnSelectedSpriteByName(item.name);
        }
        General.SetActive(false);
        Controls.SetActive(false);
        Upgrades.SetActive(false);
        Bonding.SetActive(false);
        Breeding.SetActive(false);
    }
}
