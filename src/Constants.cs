/// <summary>
/// Game tables and tuning values. The per-level tables are indexed by UserPrefs.CurrentLevel, and the
/// cost tables by a stat minus 4 (stats are bought from 4 up to the cap of 19, whose cost is still shown).
/// </summary>
public class Constants
{
    public static int PlayerMakeDamage = 10;
    public static int PlayerRunSpeed = 5;
    public static int PlayerStart_Vitality = 10;
    public static int MaxPartnerCount = 2;
    // A tenth of it is the enemy's regeneration interval in seconds, longer than the one second between
    // hits, so an enemy heals only once it is left alone.
    public static float IncreaseEnemyHealthBy = 20f;
    public static int XpKillAnimal = 50;
    public static int XpSleep = 30;
    public static int XpMarkArea = 20;

    // XP needed to leave each level; the level tables below have one entry per level.
    public static float[] LevelXp = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
    public static float[] StaminaDescreaseLevel = { 0.5f, 0.5f, 0.45f, 0.45f, 0.4f, 0.4f, 0.35f, 0.35f, 0.3f, 0.3f };
    public static float[] ThirstDescreaseLevel = { 2f, 2f, 1.8f, 1.8f, 1.6f, 1.6f, 1.4f, 1.4f, 1.2f, 1.2f };
    public static float[] HungerDescreaseLevel = { 3f, 3f, 2.7f, 2.7f, 2.4f, 2.4f, 2.1f, 2.1f, 1.8f, 1.8f };
    public static float[] IncresePlayerHealthBy = { 50, 55, 60, 65, 70, 75, 80, 85, 90, 95 };

    public static int[] Agility_Cost = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 40, 40 };
    public static int[] Dexterity_Cost = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 40, 40 };
    public static int[] Vitality_Cost = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 40, 40 };

    // Index 1 to 3 name the three dogs; WeatherChanger reacts only to "Kimba".
    public static string[] Lion_Names = { "Rex", "Kimba", "Shadow", "Bruno", "Luna", "Daisy", "Rocky", "Bella" };
    public static string[] Main_Lion_Names = { "Kimba" };

    public static string[] Game_Tips =
    {
        "Hold Eat near food to eat it",
        "Sprint drains stamina; it refills while you walk",
        "Mark your den and sleep in it to gain XP",
        "Defeated rivals can join your pack"
    };

    public static string[] TutorialString =
    {
        "Welcome to the city",
        "Move with the joystick",
        "Tap Attack to fight",
        "Tap Sprint to run faster",
        "Watch your thirst",
        "Watch your hunger",
        "Keep your health up"
    };

    public static int selectedIDforVideoAd;
}
