/*
 * Hands the inspector's speed, health and damage values to the Animal base on start and caches the
 * Animator.
 */
using UnityEngine;

public class Player : Animal
{
    public int speed;
    public int damge;
    public int Health;
    public bool IsDeath;
    public bool isActive;
    public bool isAIActive ;

    // Use this for initialization
    void Start()
    {
        setSpeed(speed);
        setHealth(Health);
        setDamageAmount(damge);
        CharactorAnimator = GetComponent<Animator>();
    }


}
