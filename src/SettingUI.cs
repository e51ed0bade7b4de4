/*
 * Backs the settings panel. On enable it writes the current music volume to the prefs, then syncs
 * the music, sound, shadow and blood buttons and the camera and quality highlights with stored
 * state. Buttons pass an ID to OnButtonPress, which applies choices through the main camera's
 * SmoothFollow, the QualitySetting on the LevelManager object and the SoundManager. Shadow and
 * blood choices are saved to UserPrefs. The chosen camera and quality are kept only in fields of
 * this instance, starting as Locked and Low.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : MonoBehaviour
{
	public GameObject VolumeController;
	public GameObject SoundOn;
	public GameObject SoundOff;
	public GameObject MusicOn;
	public GameObject MusicOff;
	public GameObject BloodOn;
	public GameObject BloodOff;
	public GameObject ShadowOn;
	public GameObject ShadowOff;
	public Image Free;
	public Image locked;
	public Image high;
	public Image medium;
	public Image low;
	public Sprite FreeSelected;
	public Sprite FreeUnSelected;
	public Sprite LockSelected;
	public Sprite LockUnSelected;
	public Sprite HighSelected;
	public Sprite HighUnSelected;
	public Sprite MediumSelected;
	public Sprite MediumUnSelected;
	public Sprite LowSelected;
	public Sprite LowUnSelected;
	string CurrentCamera = "Locked";
	string CurrentQuality = "Low";
	
	void OnEnable()
	{
		// The background source volume is scaled by MaxVolume and truncated to an int; volume 0.5
		// with MaxVolume 10 stores 5.
		UserPrefs.GameVolume = (int) ((SingletonForScripts<SoundManager>.Instance.BackgroundSoundSource.volume)
		* VolumeController.GetComponent<VolumeSetting>().MaxVolume);
		SetState();
	}
	public void SetState()
	{
		// For music and sound, the On button is shown while the setting is off, and Off while it
		// is on.
		if (UserCareerPrefs.isMusic)
		{
			MusicOn.SetActive(false);
			MusicOff.SetActive(true);
		}
		if (!UserCareerPrefs.isMusic)
		{
			MusicOn.SetActive(true);
			MusicOff.SetActive(false);
		}
		if (UserCareerPrefs.isSound)
		{
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
		if (!UserCareerPrefs.isSound)
		{
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		// Shadow and blood show the button that matches the current state, and this code also
		// applies the stored state to QualitySetting.
		if (!UserPrefs.isShadow)
		{
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableShadow();
			ShadowOn.SetActive(false);
			ShadowOff.SetActive(true);
		}
		if (UserPrefs.isShadow)
		{
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableShadow();
			ShadowOn.SetActive(true);
			ShadowOff.SetActive(false);
		}
		if (!UserPrefs.isBlood)
		{
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableBlood();
			BloodOn.SetActive(false);
			BloodOff.SetActive(true);
		}
		if (UserPrefs.isBlood)
		{
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableBlood();
			BloodOn.SetActive(true);
			BloodOff.SetActive(false);
		}
		// Both calls go through SetCameraState, which also handles quality IDs, so the quality
		// highlight is restored by the same switch.
		SetCameraState(CurrentCamera);
		SetCameraState(CurrentQuality);
	}
	
	public void OnButtonPress(string ID)
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
		switch (ID)
		{
			//------------------------------------------Camera Settings------------------------------------------//
		case "Locked":
			// Locked and Free change only the main camera's SmoothFollow Free flag, the highlight
			// and CurrentCamera; nothing is saved.
			Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().Free = false;
			SetCameraState(ID);
			CurrentCamera = ID;
			break;
			
		case "Free":
			Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().Free = true;
			SetCameraState(ID);
			CurrentCamera = ID;
			break;
			
			// Each quality case updates the highlight and CurrentQuality first, then sets the
			// QualitySetting enum and calls setQuality on the same component.
			case "High":
			SetCameraState(ID);
			CurrentQuality = ID;
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().GameQuality = QualitySetting.Quality.High;
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().setQuality();
			break;
			
			case "Low":
			SetCameraState(ID);
			CurrentQuality = ID;
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().GameQuality = QualitySetting.Quality.Low;
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().setQuality();
			break;
			
			case "Medium" :
			SetCameraState(ID);
			CurrentQuality = ID;
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().GameQuality = QualitySetting.Quality.Medium;
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().setQuality();
			break;
			
			case "ShadowOn":
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableShadow();
			UserPrefs.isShadow = true;
			UserPrefs.Save();
			break;
			
			case "ShadowOff":
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableShadow();
			UserPrefs.isShadow = false;
			UserPrefs.Save();
			break;
			
			case "BloodOn":
			// The blood buttons set QualitySetting.Blood directly, while SetState calls
			// EnableBlood and DisableBlood.
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().Blood = true;
			UserPrefs.isBlood = true;
			UserPrefs.Save();
			break;
			
			case "BloodOff":
			GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().Blood = false;
			UserPrefs.isBlood = false;
			UserPrefs.Save();
			break;

			case "SoundOn":
			SingletonForScripts<SoundManager>.Instance.UnMuteSound();
			break;
			
			case "SoundOff":
			SingletonForScripts<SoundManager>.Instance.MuteSound();
			break;
			
			case "MusicOn":
			SingletonForScripts<SoundManager>.Instance.UnMuteMusic();
			break;
			
			case "MusicOff":
			SingletonForScripts<SoundManager>.Instance.MuteMusic();
			break;
		}
	}
	
	/// <summary>
	/// Both IDs run the same code: whichever button is pressed, VolumeSetting's finalVolume is
	/// applied to the background source and passed to setAllVolume.
	/// </summary>
	public void  OnVolumeButton(string ID)
	{
		switch (ID)
		{
		case "add":
			SingletonForScripts<SoundManager>.Instance.BackgroundSoundSource.volume = VolumeController.GetComponent<VolumeSetting>().finalVolume;
			SingletonForScripts<SoundManager>.Instance.setAllVolume(VolumeController.GetComponent<VolumeSetting>().finalVolume);
			break;
		case "less":
			SingletonForScripts<SoundManager>.Instance.BackgroundSoundSource.volume = VolumeController.GetComponent<VolumeSetting>().finalVolume;
			SingletonForScripts<SoundManager>.Instance.setAllVolume(VolumeController.GetComponent<VolumeSetting>().finalVolume);
			break;
		}	
	}
	/// <summary>
	/// Each case selects one sprite and unselects the others in its group. Camera IDs touch only
	/// Free and locked, quality IDs only high, medium and low, and any other ID changes nothing.
	/// </summary>
	void SetCameraState(string ID)
	{
		switch (ID)
		{
			case "Locked":
			Free.sprite = FreeUnSelected;
			locked.sprite = LockSelected;
			break;
			
			case "Free":
			Free.sprite = FreeSelected;
			locked.sprite =  LockUnSelected;
			break;
			
			case "High":
			high.sprite = HighSelected;
			medium.sprite = MediumUnSelected;
			low.sprite = LowUnSelected;
			break;
			
			case "Medium":
			medium.sprite = MediumSelected;
			high.sprite = HighUnSelected;
			low.sprite = LowUnSelected;
			break;
			
			case "Low":
			low.sprite = LowSelected;
			medium.sprite = MediumUnSelected;
			high.sprite = HighUnSelected;
			break;
		}		
	}
}
