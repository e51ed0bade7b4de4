/*
 * Drives a segmented bar of CanvasGroups as a level meter. CurrentVolume counts the opaque
 * segments, and GetVolume turns that count into a fraction of MaxVolume. Unless Evolve is set, the
 * count is read from and written back to UserPrefs.GameVolume. When one of the stat flags is set,
 * the same component shows the upgrade cost for that stat.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSetting : MonoBehaviour {

	public bool Evolve;
	public int MaxVolume = 19;
	/// <summary>
	/// for game play
	/// </summary>
	public GameObject FillBar;
	[HideInInspector]
	public int CurrentVolume;

	public float finalVolume;

	public Text UpgradText;


	public CanvasGroup[] AllBars;

	public bool isAgility, isDexterity, isVitality;
	void Awake () {

		// Segments are taken in child order. The increase path can light AllBars[MaxVolume], so
		// the bar needs at least MaxVolume + 1 segments.
		AllBars = FillBar.GetComponentsInChildren<CanvasGroup>();
		if (!Evolve) {
			CurrentVolume = UserPrefs.GameVolume;
		}

		foreach (CanvasGroup bar in AllBars) {
			bar.alpha = 0;
		}
		for (int i = 0; i < CurrentVolume; i++) {
			AllBars[i].alpha = 1;
		}
	}

	public void ShowUpgradPoint() 
	{
		if(isAgility)
		UpgradText.text = ""+Constants.Agility_Cost[UserPrefs.Agility-4];
		if(isDexterity)
		UpgradText.text = ""+Constants.Dexterity_Cost[UserPrefs.dexterity-4];
		if(isVitality)
		UpgradText.text = ""+Constants.Vitality_Cost[UserPrefs.vitality-4];
	}
	public void SetStartVolume()
	{
		for (int i = 0; i < CurrentVolume; i++) {
			AllBars[i].alpha = 1;
		}
	}
	public void IncreaseInVolume()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");
		if (CurrentVolume < 0)  {
			return;
		}
		if (CurrentVolume < MaxVolume) {
			
			AllBars[CurrentVolume].alpha = 1;
			// With no if-braces, only the increment depends on UpgradText. When UpgradText is set,
			// the segment lights but CurrentVolume stays the same.
			if(UpgradText == null)
			CurrentVolume++;
		} else {
			CurrentVolume = MaxVolume;
			AllBars[CurrentVolume].alpha = 1;
		}
		GetVolume ();
	}

	public void DescreaseInVolume()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");
		if (CurrentVolume > 0) {
			
			CurrentVolume--;
			AllBars[CurrentVolume].alpha = 0;
		} else {
			CurrentVolume = 0;
			AllBars[CurrentVolume].alpha = 0;
		}
		GetVolume ();
	}

	public float GetVolume()
	{
		if (!Evolve) {
			UserPrefs.GameVolume = CurrentVolume;

		}
		// For example, 10 lit segments out of 19 gives about 0.526.
		finalVolume = (CurrentVolume * 1f) / (MaxVolume * 1f);
		return finalVolume;
	}

	void setAndSave()
	{
		UserPrefs.GameVolume = CurrentVolume;
		UserPrefs.Save ();
	}
}
