/*
 * Shows a sound settings dialog with BGM and SE volume sliders, their off and max buttons, and a
 * master switch that mutes the sound and locks the sliders. The slider handlers keep the chosen
 * volumes in fields and, once Init has finished, pass them live to SoundManager. Back copies the
 * fields into the saved sound config.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogSettingSound : UIDialog
{
	/************************************************************/
	/* Member																	*/
	/************************************************************/
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UISlider SliderBgm;
	
	[SerializeField]
	private UISlider SliderSe;
	
	[SerializeField]
	private UICompactToggle BgmOff;

	[SerializeField]
	private UICompactToggle BgmMax;
	
	[SerializeField]
	private UICompactToggle SeOff;

	[SerializeField]
	private UICompactToggle SeMax;

	[SerializeField]
	private GameObject SwitchOn;
	
	[SerializeField]
	private GameObject SwitchOff;

	/// <summary>
	/// valBgm and valSe are set only by the slider handlers, and valMaster only by Init and
	/// OnClick_AllChange; Back saves all three.
	/// </summary>
	private float valMaster =0.0F;
	private float valBgm = 0.0F;
	private float valSe  = 0.0F;

	private bool bSwitch = true;
	/// <summary>
	/// Stays true until Init has set the sliders from save data, so the slider handlers do not send
	/// volumes to SoundManager before then.
	/// </summary>
	private bool bInit = true;

	/************************************************************/
	/* Method																	*/
	/************************************************************/
	protected override IEnumerator Init()
	{
		SaveDataManager.SoundConfig config = RsSingleton<SaveDataManager>.Instance.GetSoundConfig();
		
		// bInit is still true here, so any handler calls caused by these assignments only record
		// the values.
		this.SliderSe.value = config.seVolume;
		this.SliderBgm.value = config.bgmVolume;
		valMaster = config.masterVolume;
		bInit = false;

		if(SliderBgm.enabled == false)
		{
			SliderBgm.enabled = true;
		}

		// bSwitch is set opposite to the wanted state because OnClick_AllChange flips it first.
		// For example, a saved master of 0.5 gives false, which flips to true, enabling the
		// controls and setting the master to 1.0. A saved master of 0 ends muted.
		if(valMaster > 0)
		{
			bSwitch = false;
		}
		else
		{
			bSwitch = true;
		}

		OnClick_AllChange();

		yield return null;

		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
	}
	
	private void OnSliderChange_SE(float val)
	{
		valSe = val;
		if(!bInit)
		{
			SoundManager.SetSeVolume(val);
		}
	}

	private void OnSliderChange_BGM(float val)
	{
		valBgm = val;
		if(!bInit)
		{
			SoundManager.SetBgmVolume(val);
		}
	}

	private void OnClick_OffBgmButton()
	{
		SliderBgm.value = 0.0F;
	}

	private void OnClick_MaxBgmButton()
	{
		SliderBgm.value = 1.0F;
	}

	private void OnClick_OffSeButton()
	{
		SliderSe.value = 0.0F;
	}

	private void OnClick_MaxSeButton()
	{
		SliderSe.value = 1.0F;
	}
	
	private void OnClick_AllChange()
	{
		this.bSwitch = !this.bSwitch;

		SwitchOff.SetActive(false);
		SwitchOn.SetActive(false);

		if(!bSwitch)
		{
			BgmOff.Deactive();
			BgmMax.Deactive();

			SeOff.Deactive();
			SeMax.Deactive();

			// Turning off the BoxColliders under each slider stops it from taking input while
			// muted; the slider values are kept.
			foreach(Collider col in SliderBgm.GetComponentsInChildren<BoxCollider>())
			{
				col.enabled = false;
			}

			foreach(Collider col in SliderSe.GetComponentsInChildren<BoxCollider>())
			{
				col.enabled = false;
			}

			SwitchOff.SetActive(true);
			valMaster = 0.0F;
		}
		else
		{
			BgmOff.Active();
			BgmMax.Active();

			SeOff.Active();
			SeMax.Active();

			foreach(Collider col in SliderBgm.GetComponentsInChildren<BoxCollider>())
			{
				col.enabled = true;
			}
			
			foreach(Collider col in SliderSe.GetComponentsInChildren<BoxCollider>())
			{
				col.enabled = true;
			}

			SwitchOn.SetActive(true);
			valMaster = 1.0F;
		}

		// This switch only ever sets the master volume to 0 or 1.
		SoundManager.SetMasterVolume(valMaster);
	}
	
	public override void OnClick_BackButton()
	{
		SaveDataManager.SoundConfig config = RsSingleton<SaveDataManager>.Instance.GetSoundConfig();
		config.seVolume = this.valSe;
		config.bgmVolume = this.valBgm;
		config.masterVolume = this.valMaster;
		RsSingleton<SaveDataManager>.Instance.SetSoundConfig(config);
		RsSingleton<SaveDataManager>.Instance.Save();

		base.OnClick_BackButton();
	}
}
