/*
 * Each frame, copies the stored power and electric attack counts onto their buttons' text for
 * whichever flags are set. A count above zero shows as a number, and a count of zero shows a blank
 * label.
 */
using UnityEngine;
using UnityEngine.UI;


public class CurrentPower : MonoBehaviour
{
    public bool PowerAttack;
    public Button PowerAttackButton;
    public bool ElectricAttack;
    public Button ElectricAttackButton;
    
    void Update()
    {
        // A negative count leaves the label as it was, because neither branch runs.
        if (PowerAttack && UserPrefs.PowerAttack >= 0)
        {
            if (UserPrefs.PowerAttack > 0)
            {
                PowerAttackButton.GetComponentInChildren<Text>().text = UserPrefs.PowerAttack.ToString();
            }
            else
            {
                PowerAttackButton.GetComponentInChildren<Text>().text = string.Empty;
            }
        }
        
        if (ElectricAttack && UserPrefs.ElectricAttack >= 0)
        {
            if (UserPrefs.ElectricAttack > 0)
            {
                ElectricAttackButton.GetComponentInChildren<Text>().text = UserPrefs.ElectricAttack.ToString();
            }
            else
            {
                ElectricAttackButton.GetComponentInChildren<Text>().text = string.Empty;
            }
        }
    }
}
