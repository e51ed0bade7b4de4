using UnityEngine;

/// <summary>
/// A marker over an enemy picked by the electric attack. Touching it sends the leader at that enemy.
/// </summary>
public class ElectricAttakMarkTarget : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (Target)
        {
            transform.position = Camera.main.WorldToScreenPoint(Target.position);
        }
    }

    public void OnTargetPress()
    {
        GameObject.FindWithTag("Player").GetComponent<Controller>().ElectricAttackOnSelectedTarget(Target);
    }
}
