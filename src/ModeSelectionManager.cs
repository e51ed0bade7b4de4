/*
 * On wake, activates the career pair or the free-mode pair of objects according to the mode stored
 * on GameManager. For any other mode, neither pair is activated.
 */
using UnityEngine;

public class ModeSelectionManager : MonoBehaviour {
	
	public GameObject CareerMode;
	public GameObject CareerModeUI;
	public GameObject FreeMode;
	public GameObject FreeModeUI;
	
	// Use this for initialization
	void Awake ()
	{
		// Runs in Awake, so the right objects are active before the first frame.
		LoadLevelType();
	}

	private void LoadLevelType()
	{
		if(SingletonForScripts<GameManager>.Instance.CurrentModeSelected==GameManager.GameMode.CareerMode)
		{
			CareerMode.SetActive(true);               
			CareerModeUI.SetActive(true);
		}
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
        {
            FreeMode.SetActive(true);
            FreeModeUI.SetActive(true);
        }
	}

}
