/*
 * Turns named effect objects on and off, and toggles the night-vision component on one object.
 */
using System;
using UnityEngine;

public class EffectReferance : SingletonForScripts<EffectReferance>
{
	public GameObject[] Effects;

	public GameObject NightVision;

	private bool IsActive;

	public void HideEffect(string Value)
	{
		// Only the first object whose name contains Value is changed, so a short Value can match
		// an unintended object that comes earlier.
		foreach (GameObject effect in Effects)
		{
			if (effect.name.Contains(Value))
			{
				effect.SetActive(false);
				return;
			}
		}
	}

	public void ShowEffect(string Value)
	{
		foreach (GameObject effect in Effects)
		{
			if (effect.name.Contains(Value))
			{
				effect.SetActive(true);
				return;
			}
		}
	}

	public void ActiveNightVision()
	{
		// IsActive is flipped, and the component's enabled flag is set to match it.
		IsActive = !IsActive;
		if (IsActive)
		{
			NightVision.GetComponent<AdvancedNightVision.DemoAdvancedNightVision>().enabled = true;
		}
		if (!IsActive)
		{
			NightVision.GetComponent<AdvancedNightVision.DemoAdvancedNightVision>().enabled = false;
		}
	}

	public void SwitchOffNightVision()
	{
		if (NightVision.GetComponent<AdvancedNightVision.DemoAdvancedNightVision>().enabled)
		{
			// Clearing IsActive makes the next ActiveNightVision call turn vision back on.
			IsActive = false;
			NightVision.GetComponent<AdvancedNightVision.DemoAdvancedNightVision>().enabled = false;
		}
	}
}
