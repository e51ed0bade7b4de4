using UnityEngine;
using System.Collections;

/// <summary>
/// Den records: the fields and Hashtable are declared, but every method here has an empty body.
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
	
	public void Call_At_Start()
	{
    }
	
    public void saveRecord()
    {
    }
	
	void setDenValues(string value)
	{
	}
	
	public void DisplayStats()
	{
	}
	
	void DenSave(string ID, string Name, bool Own, float foodAmount)
	{
	}
	
	void SaveRecord()
	{
	}
}
