/*
 * Shows a health bar and a row of point icons. The bar fills to CurrentHealth / TotalHealth. The
 * first CurrentPoints icons fade in over one second, and the rest vanish almost at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthSystem : MonoBehaviour
{
    public Image HealthBarFillImage;
    public Image[] Points;
    // Use this for initialization
    void Start()
    {

    }

    public void SetReferanceHealth(float TotalHealth, float CurrentHealth,int TotalPoints, int CurrentPoints)
    {
        HealthBarFillImage.fillAmount = CurrentHealth / TotalHealth;

        for (int a = 0; a < Points.Length; a++)
        {
            if (a < CurrentPoints)
            {
                Points[a].CrossFadeAlpha(1f, 1f, true);
            }
            else
            {
                Points[a].CrossFadeAlpha(0f, 0.01f, true);
            }
        }
    }
   
}
