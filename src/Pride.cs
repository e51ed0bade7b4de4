/*
 * Reads the pride list from the save data on the object tagged LevelManager. It fills one child
 * slot per member with that member's stats at full opacity, and shows the leftover slots faded to
 * a quarter alpha.
 */
using UnityEngine;

public class Pride : MonoBehaviour
{
    public PlyerSaveData LoadPrideData;
    
    void OnEnable()
    {
        LoadPrideData = GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>();
        // Rebuilt on each opening, so a removed member or a new leader shows as it is now.
        LoadPrideData.SetPride();
        SetData();
    }
    void SetData()
    {
        
        for (int I = 0; I < LoadPrideData.Pride.Count; I++)
        {
            gameObject.transform.GetChild(I).gameObject.SetActive(true);
            gameObject.transform.GetChild(I).GetComponent<CanvasGroup>().alpha = 1;
            gameObject.transform.GetChild(I).GetComponent<PrideStats>().StatsOf = LoadPrideData.Pride[I].GetComponent<PlayerStatsSystem>();
            gameObject.transform.GetChild(I).GetComponent<PrideStats>().GetUpdateData();
        }
        for (int I = LoadPrideData.Pride.Count; I < gameObject.transform.childCount; I++)
        {
            gameObject.transform.GetChild(I).gameObject.SetActive(true);
            gameObject.transform.GetChild(I).GetComponent<CanvasGroup>().alpha = 0.25f;
        }
    }
}
