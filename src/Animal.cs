using UnityEngine;

/// <summary>
/// Base of Controller, Charactor and Player: the animal's current health, speed, damage and health
/// packs, and its animator triggers.
/// </summary>
public class Animal : MonoBehaviour
{
    public bool isFemale;
    public Animator CharactorAnimator;

    float currentHealth;
    float currentSpeed;
    float damageAmount;
    int healthPack;

    public void setHealth(float value)
    {
        currentHealth = value;
    }

    public float getHealth()
    {
        return currentHealth;
    }

    public void setSpeed(float value)
    {
        currentSpeed = value;
    }

    public void setDamageAmount(float value)
    {
        damageAmount = value;
    }

    public void setHealthPack(int value)
    {
        healthPack = value;
    }

    public int getHealthPack()
    {
        return healthPack;
    }

    public void PlayAnimation(string name)
    {
        if (CharactorAnimator)
        {
            CharactorAnimator.SetTrigger(name);
        }
    }
}
