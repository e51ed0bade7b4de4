/*
 * Applies saved display preferences to a level and sets Unity's graphics quality tier. On Start it
 * finds the UniStorm weather system on the object tagged "UniStorm" and resets GameQuality to Low.
 * In WildLife mode it then turns that system's shadow flags on or off from the saved preference.
 * The blood calls follow the same pattern but do nothing. setQuality maps GameQuality to a quality
 * level index inside a coroutine.
 */
using System.Collections;
using UniStorm;
using UnityEngine;

public class QualitySetting : SingletonForScripts<QualitySetting>  {


    public UniStormMobileWeatherSystem_C Uni;
    public Quality GameQuality;
    [HideInInspector]
    public bool Shadow = true;
    [HideInInspector]
    public bool Blood = true;
    public enum Quality
    {
        Low,
        Medium,
        High
    }

    public  void Start()
    {
        Uni = GameObject.FindWithTag("UniStorm").GetComponent<UniStormMobileWeatherSystem_C>();
        // Every Start overwrites any value set in the Inspector, so setQuality uses Low unless
        // GameQuality is changed after Start.
        GameQuality = Quality.Low;
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.WildLife)
        {
            // These calls go to the QualitySetting on the object tagged "LevelManager", which need
            // not be this component, and that instance's Uni must already be assigned.
            if (UserPrefs.isShadow == false)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableShadow();
            }
            if (UserPrefs.isShadow == true)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableShadow();
            }

            if (UserPrefs.isBlood == false)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableBlood();
            }
            if (UserPrefs.isBlood == true)
            {
                GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableBlood();
            }
        }  
    }
    public void EnableShadow()
    {
        Uni.shadowsLightning = true;
        Uni.shadowsDuringDay = true;
        Uni.shadowsDuringNight = true;
    }
    public void DisableShadow()
    {
        Uni.shadowsLightning = false;
        Uni.shadowsDuringDay = false;
        Uni.shadowsDuringNight = false;
    }
    public void EnableBlood()
    {
    }
    public void DisableBlood()
    {
    }
    public void setQuality()
    {
        StartCoroutine(LoadingQuality());
    }
    IEnumerator LoadingQuality()
    {
        if (GameQuality == Quality.Low)
        {
            // Low, Medium and High map to quality indices 0, 3 and 5 in the project's list.
            // Passing true applies expensive changes such as anti-aliasing at once.
            QualitySettings.SetQualityLevel(0, true);
        }
        if (GameQuality == Quality.Medium)
        {
            QualitySettings.SetQualityLevel(3, true);
        }
        if (GameQuality == Quality.High)
        {
            QualitySettings.SetQualityLevel(5, true);
        }

        yield return new WaitForSeconds(1f);
    }
}
