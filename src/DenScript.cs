using UnityEngine;
using System.Collections;

/// <summary>
/// Den records: each den keeps "DenID|DenName|OwnDen|FoodAmount" in UserPrefs.DenRecord under its
/// DenID, which must be a number from 1 (UserPrefs writes keys "1" to Count).
/// </summary>
public class DenScript : MonoBehaviour
{
	
	public string  DenID;
	public string DenName;
	public bool OwnDen;
	public float FoodAmount;
	public System.Collections.Hashtable DenRecord = new System.Collections.Hashtable ();
	public string RecordString;
	
	GameObject temp;
	int count;
	
	void Start()
	{
		Call_At_Start();
	}

	public void Call_At_Start()
	{
		// The saved record, if this den has one, is read back; the prefs may not be loaded yet.
		UserPrefs.Load();
		DenRecord = UserPrefs.DenRecord;
		if (DenRecord[DenID] != null)
		{
			setDenValues(DenRecord[DenID].ToString());
		}
    }
	
    public void saveRecord()
    {
		DenSave(DenID, DenName, OwnDen, FoodAmount);
    }
	
	void setDenValues(string value)
	{
		string[] values = value.Split('|');
		DenName = values[1];
		OwnDen = bool.Parse(values[2]);
		FoodAmount = float.Parse(values[3]);
	}
	
	public void DisplayStats()
	{
	}
	
	void DenSave(string ID, string Name, bool Own, float foodAmount)
	{
		RecordString = ID + "|" + Name + "|" + Own + "|" + foodAmount;
		DenRecord[ID] = RecordString;
		SaveRecord();
	}
	
	void SaveRecord()
	{
		UserPrefs.DenRecord = DenRecord;
		UserPrefs.Save();
	}
}
