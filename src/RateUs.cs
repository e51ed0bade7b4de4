/*
 * Star-rating widget. Choosing a star lights that many stars, then two seconds later asks the
 * PopUp on the object tagged "PopUp" to run its "Review" action.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	public GameObject[] Stars;

	public int StarRate;

	public void SetStar(int ID)
	{
		foreach (GameObject star in Stars) {
			star.transform.GetChild (0).gameObject.SetActive (false);
		}
		// ID is a count of stars, so ID 3 lights Stars[0] to Stars[2], and ID must not exceed
		// Stars.Length.
		for(int i=0;i<ID;i++)
		{
			Stars [i].transform.GetChild (0).gameObject.SetActive (true);
		}
		StarRate = ID;

		Invoke ("review", 2f);
    }
	public int GetStar()
	{
		return StarRate;
	}

	void review()
	{
        GameObject.FindWithTag("PopUp").GetComponent<PopUp>().OnButtonPress("Review");
	}
}
