/*
 * Holds the tag strings the game compares against or searches by, as with FindWithTag and
 * FindGameObjectsWithTag, so callers avoid typing literals. Each value must also be defined as a
 * tag in the project, since Unity throws when searching for an undefined tag.
 */
using UnityEngine;

public class Tags : MonoBehaviour {

    public const string Enemy = "Enemy";
    public const string Player = "Player";
    public const string PlayerPartner = "PlayerPartner";
    public const string PlayerPartnerUnJoined = "PlayerPartnerUnJoined";
    public const string Dead = "Dead"; 
    public const string Untagged = "Untagged";
    public const string Water = "Water";
    public const string Graveyard = "Graveyard";
    public const string Ground = "Ground";
    public const string Cub = "Cub";
    public const string DrinkButton = "DrinkButton";
    public const string EatButton = "EatButton";
    public const string MateButton = "MateButton";
    /// <summary>
    /// Several constants differ from their value: AnimalArea is "Area", ElectricTarget is "Target",
    /// GameManager is "Manager" and Loading is "LoadingUi"; code that writes the literal must use
    /// the value.
    /// </summary>
    public const string AnimalArea = "Area";
    public const string DenArea = "DenArea";
    public const string SneakArea = "SneakArea";
    public const string MateFemale = "MateFemale";
    public const string UniStorm = "UniStorm";
    public const string DenStats = "DenStats";
    public const string JoinClan = "JoinClan";
    public const string ElectricTarget = "Target";
    public const string ElectricAttack = "ElectricAttack";
    public const string PowerAttack = "PowerAttack";

    public const string JumpPosition = "JumpPosition";
    public const string ModeSelection = "ModeSelection";
    public const string Hud = "Hud";
    public const string InGameHud = "InGameHud";
    public const string TutorialManager = "TutorialManager";
    public const string LevelManager = "LevelManager";
    public const string Loading = "LoadingUi";
    public const string PopUp = "PopUp";
    public const string GameManager = "Manager";
    public const string SoundManager = "SoundManager";

}
