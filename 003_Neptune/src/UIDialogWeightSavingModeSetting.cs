/*
 * Lets the player switch low-effect mode on or off. Init shows the current PerformanceManager
 * setting, with switch index 1 meaning on; each toggle click applies the new value at once and
 * marks it changed; the back button writes it to PlayerPrefs only when something changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogWeightSavingModeSetting : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase		canvas;
	[SerializeField]
	private UICompositeToggle		toggleModeText;
	[SerializeField]
	private UICompositeToggle		toggleModeSwitch;
	private bool changed;

	protected override IEnumerator Init()
	{
		toggleModeSwitch.indexValue = PerformanceManager.performanceLowEffect ? 1 : 0;
		if(toggleModeSwitch.indexValue == 0)
		{
			toggleModeText.booleanValue = false;
		}
		else
		{
			toggleModeText.booleanValue = true;
		}
		yield return null;

		// Dialogが出現するアニメーション再生
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	private void OnClick_ToggleMode(UICompositeToggle _v)
	{
		// Flips 1 to 0 and 0 to 1; the setting takes effect now but is saved only on close.
		_v.indexValue = _v.indexValue == 1 ? 0 : 1;
		if(_v.indexValue == 0)
		{
			PerformanceManager.performanceLowEffect = false;
		}
		else
		{
			PerformanceManager.performanceLowEffect = true;
		}
		changed = true;
	}
	
	private void Callback_Toggle(UICompositeToggle _v)
	{

	}
	public override void OnClick_BackButton()
	{
		if(changed)
		{
			// Stored as 1 or 0 and saved before the base close runs.
			PlayerPrefs.SetInt("PerformanceLowEffect", PerformanceManager.performanceLowEffect ? 1 : 0);
			PlayerPrefs.Save();
		}
		base.OnClick_BackButton();
	}

	private void OnClick_Web()
	{
		Application.OpenURL("http://official-site.example/");
	}
}
