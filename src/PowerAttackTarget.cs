using UnityEngine;

/// <summary>
/// One of the three markers on an enemy's body during the slow-motion power attack. Touching it
/// deals the power hit and removes the marker.
/// </summary>
public class PowerAttackTarget : MonoBehaviour
{
    public GameObject Target;
    // The body point: "p1", "p2" or "p3", a child of the enemy; without it the enemy itself.
    public string inSidePlacement;

    void Update()
    {
        if (Target)
        {
            Transform point = Target.transform.FindChild(inSidePlacement);
            transform.position = Camera.main.WorldToScreenPoint(point ? point.position : Target.transform.position);
        }
    }

    public void OnTargetPress()
    {
        // The pounce's damage: four times the dexterity bonus over the base of 4.
        Target.GetComponent<Charactor>().getPowerhit(Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4) * 4);
        Destroy(gameObject);
    }
}
