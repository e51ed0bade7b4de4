/*
 * Holds career progress and settings in static fields and copies them to and from
 * PreviewLabs.CareerPrefs under keys that match the field names. Save writes every field and then
 * calls Flush. Load reads each key back and passes the field's current value as the fallback, so
 * the initializers (Gems = 5, Player1 = true) are the values in use when a key has not been stored
 * yet.
 */
using UnityEngine;

public class UserCareerPrefs : MonoBehaviour
{
    public static bool IsFirstTime;
    public static int CurrentGameLevel;
    public static int Gems = 5;
    public static bool isSound;
    public static bool isMusic;
    public static bool Player1 = true;
    public static bool Player2;
    public static bool Player3;
    public static int SelectedPlayerID;
    public static bool IsTutorialFinished;
    public static bool isMenuTutorialFinished;
    public static bool hasRated;

    
    public static void Save()
    {
        
        PreviewLabs.CareerPrefs.SetInt("CurrentGameLevel", CurrentGameLevel);
        PreviewLabs.CareerPrefs.SetBool("IsTutorialFinished", IsTutorialFinished);
        PreviewLabs.CareerPrefs.SetBool("isMenuTutorialFinished", isMenuTutorialFinished);
        PreviewLabs.CareerPrefs.SetInt("Gems", Gems);
        PreviewLabs.CareerPrefs.SetBool("isSound", isSound);
        PreviewLabs.CareerPrefs.SetBool("isMusic", isMusic);
        PreviewLabs.CareerPrefs.SetInt("SelectedPlayerID", SelectedPlayerID);
        PreviewLabs.CareerPrefs.SetBool("Player1", Player1);
        PreviewLabs.CareerPrefs.SetBool("Player2", Player2);
        PreviewLabs.CareerPrefs.SetBool("Player3", Player3);
        PreviewLabs.CareerPrefs.SetBool("hasRated", hasRated);

        // IsFirstTime is only ever stored as true: a Save that runs while the field is false
        // writes true, and the next Load sets the field to true. Save itself leaves the static
        // field unchanged.
        if (!IsFirstTime)
        {
            PreviewLabs.CareerPrefs.SetBool("IsFirstTime", true);
        }

        PreviewLabs.CareerPrefs.Flush();
    }

    public static void Load()
    {
        CurrentGameLevel = PreviewLabs.CareerPrefs.GetInt("CurrentGameLevel", CurrentGameLevel);
        IsFirstTime = PreviewLabs.CareerPrefs.GetBool("IsFirstTime", IsFirstTime);
        IsTutorialFinished = PreviewLabs.CareerPrefs.GetBool("IsTutorialFinished", IsTutorialFinished);
        isMenuTutorialFinished = PreviewLabs.CareerPrefs.GetBool("isMenuTutorialFinished", isMenuTutorialFinished);
        Gems = PreviewLabs.CareerPrefs.GetInt("Gems", Gems);
        isSound = PreviewLabs.CareerPrefs.GetBool("isSound", isSound);
        isMusic = PreviewLabs.CareerPrefs.GetBool("isMusic", isMusic);
        hasRated = PreviewLabs.CareerPrefs.GetBool("hasRated", hasRated);
        SelectedPlayerID = PreviewLabs.CareerPrefs.GetInt("SelectedPlayerID", SelectedPlayerID);
        Player1 = PreviewLabs.CareerPrefs.GetBool("Player1", Player1);
        Player2 = PreviewLabs.CareerPrefs.GetBool("Player2", Player2);
        Player3 = PreviewLabs.CareerPrefs.GetBool("Player3", Player3);
    }
}
