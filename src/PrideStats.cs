/*
 * Copies one pride member's stamina, hunger, thirst and health values from its stats system and
 * Controller. It then shows health as a bar fill and the member's object name as the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrideStats : MonoBehaviour
{
    public float CurrentSpeed;
    public float MaxSpeed;
    public float CurrentHealth;
    public float MaxHealth;
    public float CurrentHunger;
    public float MaxHunger;
    public float CurrentThirst;
    public float MaxThirst;
    public Text Name;

    public InternalHealthSystem PlayerStats;

    [System.Serializable]
    public class InternalHealthSystem
    {
        public Image Speed;
        public Image Health;
        public Image Hunger;
        public Image Thirst;
    }

    public PlayerStatsSystem StatsOf;

    public void GetUpdateData()
    {
        CurrentSpeed = StatsOf.CurrentSpeedStamina;
        MaxSpeed = StatsOf.MaxSpeedStamina;
        CurrentHunger = StatsOf.CurrentHunger;
        MaxHunger = StatsOf.MaxHunger;
        CurrentThirst = StatsOf.CurrentThirst;
        MaxThirst = StatsOf.MaxThirst;
        // Health comes from the Controller: getHealth gives the current value and the Health field
        // the maximum.
        CurrentHealth = StatsOf.GetComponent<Controller>().getHealth();
        MaxHealth = StatsOf.GetComponent<Controller>().Health;
        SetSystem();
    }
    void SetSystem()
    {
        // The fill is a ratio, so 30 of 120 health gives 0.25. Only the health bar is set; the
        // other three images are left as they are.
        PlayerStats.Health.fillAmount = CurrentHealth / MaxHealth;
        Name.text = StatsOf.gameObject.name;
    }
}
