using UnityEngine;
using UnityEngine.UI;


public class PlayerSelectionSystem : MonoBehaviour
{

    public Image Speed;
    public Image Health;
    public Image Hunger;
    public Image Thirst;

    public GameObject ActivePlayerGameObject;
    // Use this for initialization
    void Start()
    {
        setActivePlayer();
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
        {
            // The level label is shown 1-based, so stored level 0 reads "Lvl : 1".
            GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
        }

    }


    //to update the GUI and make the Active Player at Top
    public void SetTopStats(float CurrentSpeed, float MaxSpeed, float CurrentHealth, float MaxHealth
		, float CurrentHunger, float MaxHunger, float CurrentThirst, float MaxThirst)
    {
        // The bars fill only while a Player exists and is marked as the active player. A maximum
        // of 0 gives a NaN fill.
        if (GameObject.FindWithTag("Player") && GameObject.FindWithTag("Player").GetComponent<PlayerStatsSystem>().isActivePlayer)
        {
            Speed.fillAmount = CurrentSpeed / MaxSpeed;
            Health.fillAmount = CurrentHealth / MaxHealth;
            Hunger.fillAmount = CurrentHunger / MaxHunger;
            Thirst.fillAmount = CurrentThirst / MaxThirst;
        }
    }
    public void setActivePlayer()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");

    }
}
