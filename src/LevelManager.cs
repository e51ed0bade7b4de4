using UnityEngine;

/// <summary>
/// Experience and player levels. Each level needs Constants.LevelXp of its own before the next one;
/// the last level of the tables is the highest.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public void IncreaseInXp(float xp)
    {
        UserPrefs.CurrentLevelXP += xp;
        if (UserPrefs.CurrentLevelXP >= Constants.LevelXp[UserPrefs.CurrentLevel] && UserPrefs.CurrentLevel < Constants.LevelXp.Length - 1)
        {
            UserPrefs.CurrentLevelXP -= Constants.LevelXp[UserPrefs.CurrentLevel];
            UserPrefs.CurrentLevel++;
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("LevelUp");
            GameObject popUp = (GameObject)Instantiate(Resources.Load("UI/LevelUp"));
            popUp.GetComponent<PopUp>().Value = (int)xp;
        }
        UserPrefs.Save();
    }
}
