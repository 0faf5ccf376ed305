/*
 * Shows an animation-skip settings dialog with six on/off switches whose state lives in one of two
 * places, chosen by masterDataManager.Instance.SettingSkipConfig. When that value is 1, the
 * switches read and write the skipView flags of the shared option list, and the list is sent to
 * the server on Back. Otherwise the switches come from a SkipConfig kept in local save data. Every
 * OnChange call also updates the Config field, and Back always stores Config and the all-button
 * state locally. The base back step runs once the server accepts the list in mode 1, or straight
 * away in any other mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogSettingSkip : UIDialog
{
	/************************************************************/
	/* Member																	*/
	/************************************************************/
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private SwitchObj GroupSkipRaid;

	[SerializeField]
	private SwitchObj GroupSkipColosseum;

	[SerializeField]
	private SwitchObj GroupSkipGuild;

	[SerializeField]
	private SwitchObj GroupSkipDecompo;

	[SerializeField]
	private SwitchObj GroupSkipEvolution;

	[SerializeField]
	private SwitchObj GroupSkipLimitBreak;

	[SerializeField]
	private GameObject ButtonAllOn;

	[SerializeField]
	private GameObject ButtonAllOff;

	/// <summary>
	/// Working copy of the local skip settings. Init loads it, every OnChange call changes it in
	/// either mode, and Back writes it back to save data.
	/// </summary>
	private SaveDataManager.SkipConfig Config; 

	/** Is AllOn? */
	public bool bAll = true;

	/// <summary>
	/// Before an OnChange call, index 0 requests on and 1 requests off. Afterwards it holds 1 for
	/// on and 0 for off, so a repeated call toggles the switch.
	/// </summary>
	[Serializable]
	public class SwitchObj
	{
		public GameObject ObjOn;
		public GameObject ObjOff;
		public int index;
	}

	/************************************************************/
	/* Method																	*/
	/************************************************************/
	protected override IEnumerator Init()
	{
		uOptionData option = masterDataManager.Instance.UserLogin.optionList;
		Config = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();

		// Mode 1 takes switch state from the server option list; any other value uses the local
		// SkipConfig.
		if (masterDataManager.Instance.SettingSkipConfig == 1)
		{
			//レイド
			if (option.skipViewRaid == 0)
			{
				// A stored 0 becomes index 1, which OnChange reads as off. For example,
				// skipViewRaid 1 gives index 0; OnChange then sets it to 1, shows ObjOn and leaves
				// index 1.
				GroupSkipRaid.index = 1;
			}
			else
			{
				GroupSkipRaid.index = 0;
			}
			OnChange_GroupSkipRaid();

			//コロッセオ
			if (option.skipViewTower == 0)
			{
				// The other switches read flags with different names: Colosseum uses
				// skipViewTower, Decompo uses skipViewDivide, Evolution uses skipViewFusion and
				// LimitBreak uses skipViewEvolution. The OnChange methods write the same flags.
				GroupSkipColosseum.index = 1;
			}
			else
			{
				GroupSkipColosseum.index = 0;
			}
			OnChange_GroupSkipColosseum();

			//ギルド
			if (option.skipViewGuild == 0)
			{
				GroupSkipGuild.index = 1;
			}
			else
			{
				GroupSkipGuild.index = 0;
			}
			OnChange_GroupSkipGuild();

			//分解
			if (option.skipViewDivide == 0)
			{
				GroupSkipDecompo.index = 1;
			}
			else
			{
				GroupSkipDecompo.index = 0;
			}
			OnChange_GroupSkipDecompo();

			//進化
			if (option.skipViewFusion == 0)
			{
				GroupSkipEvolution.index = 1;
			}
			else
			{
				GroupSkipEvolution.index = 0;
			}
			OnChange_GroupSkipEvolution();

			//リミットブレイク
			if (option.skipViewEvolution == 0)
			{
				GroupSkipLimitBreak.index = 1;
			}
			else
			{
				GroupSkipLimitBreak.index = 0;
			}
			OnChange_GroupSkipLimitBreak();
		}
		else
		{
			//まだ初期設定を行っていない
			if(Config.isInit == false)
			{
				// On first use in local mode every switch starts off. isInit records that this
				// default was set, and the default is saved immediately so this block runs only
				// once.
				Config.isInit = true;
				Config.isRaid = false;
				Config.isColosseum = false;
				Config.isGuild = false;
				Config.isDecompo = false;
				Config.isEvolution = false;
				Config.isLimitBreak = false;
				RsSingleton<SaveDataManager>.Instance.SetSkipConfig(Config);
				RsSingleton<SaveDataManager>.Instance.Save();
			}

			//レイド
			if(Config.isRaid == false)
			{
				// false maps to index 1, which OnChange reads as off.
				GroupSkipRaid.index = 1;
			}
			else
			{
				GroupSkipRaid.index = 0;
			}
			OnChange_GroupSkipRaid();

			//コロッセオ
			if(Config.isColosseum == false)
			{
				GroupSkipColosseum.index = 1;
			}
			else
			{
				GroupSkipColosseum.index = 0;
			}
			OnChange_GroupSkipColosseum();

			//ギルド
			if(Config.isGuild == false)
			{
				GroupSkipGuild.index = 1;
			}
			else
			{
				GroupSkipGuild.index = 0;
			}
			OnChange_GroupSkipGuild();

			//分解
			if(Config.isDecompo == false)
			{
				GroupSkipDecompo.index = 1;
			}
			else
			{
				GroupSkipDecompo.index = 0;
			}
			OnChange_GroupSkipDecompo();

			//進化
			if(Config.isEvolution == false)
			{
				GroupSkipEvolution.index = 1;
			}
			else
			{
				GroupSkipEvolution.index = 0;
			}
			OnChange_GroupSkipEvolution();

			//リミットブレイク
			if(Config.isLimitBreak == false)
			{
				GroupSkipLimitBreak.index = 1;
			}
			else
			{
				GroupSkipLimitBreak.index = 0;
			}
			OnChange_GroupSkipLimitBreak();
		}

		// Uses the same inverted storage as Back: isAnimationSkip true means bAll was false, so
		// bAll is flipped and the off button is shown.
		bool isAll = RsSingleton<SaveDataManager>.Instance.GetAllSettingConfig().isAnimationSkip;
		if(isAll == true)
		{
			this.bAll = !this.bAll;
			ButtonAllOn.SetActive(false);
			ButtonAllOff.SetActive(true);
		}

		// One frame passes before the canvas slides in.
		yield return null;

		this.canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
	}
	
	private void SendApi()
	{
		var _parameter = new APIAccessParameter();
		// Reached only in mode 1; sends the whole option list, including the skipView flags the
		// switches wrote.
		_parameter.m_OptionSetting	= masterDataManager.Instance.UserLogin.optionList;
	 
		//APIアクセス
		APIAgent.Instance.AccessUserOptionList(
			_parameter,
			res =>
			{
				this.cbSuccessForOptionList();
			},
	        e =>
			{
				this.cbErrorForOption();
			});
		
	}
	
	private void cbSuccessForOptionList()
	{
		// Base back handling after the server has accepted the list.
		base.OnClick_BackButton();
	}
	
	private void cbErrorForOption()
	{
	}

	public override void OnClick_BackButton()
	{
		// In mode 1 the base back step is left to the success callback of SendApi. The local saves
		// below still run straight away.
		if (masterDataManager.Instance.SettingSkipConfig == 1)
		{
			SendApi();
		}

		// Config is stored in both modes because the OnChange methods update it either way.
		RsSingleton<SaveDataManager>.Instance.SetSkipConfig(Config);
		SaveDataManager.AllSettingConfig config = RsSingleton<SaveDataManager>.Instance.GetAllSettingConfig();
		// Stored inverted: bAll true saves false, which Init reads back as bAll false.
		config.isAnimationSkip = !this.bAll;
		RsSingleton<SaveDataManager>.Instance.SetAllSettingConfig(config);
		RsSingleton<SaveDataManager>.Instance.Save();

		//SendApi内では直後に閉じてないのでここで閉じる
		if (masterDataManager.Instance.SettingSkipConfig != 1)
		{
			base.OnClick_BackButton();
		}
	}

	private void OnClick_AllButton()
	{
		// Flipping first sets the direction. From true, every switch turns off and ButtonAllOff
		// shows; from false, every switch turns on and ButtonAllOn shows.
		this.bAll = !this.bAll;

		ButtonAllOn.SetActive(false);
		ButtonAllOff.SetActive(false);

		if(bAll)
		{
			GroupSkipRaid.index = 0;
			OnChange_GroupSkipRaid();

			GroupSkipColosseum.index = 0;
			OnChange_GroupSkipColosseum();

			GroupSkipGuild.index = 0;
			OnChange_GroupSkipGuild();

			GroupSkipDecompo.index = 0;
			OnChange_GroupSkipDecompo();

			GroupSkipEvolution.index = 0;
			OnChange_GroupSkipEvolution();

			GroupSkipLimitBreak.index = 0;
			OnChange_GroupSkipLimitBreak();

			ButtonAllOn.SetActive(true);
		}
		else
		{
			GroupSkipRaid.index = 1;
			OnChange_GroupSkipRaid();

			GroupSkipColosseum.index = 1;
			OnChange_GroupSkipColosseum();

			GroupSkipGuild.index = 1;
			OnChange_GroupSkipGuild();

			GroupSkipDecompo.index = 1;
			OnChange_GroupSkipDecompo();

			GroupSkipEvolution.index = 1;
			OnChange_GroupSkipEvolution();

			GroupSkipLimitBreak.index = 1;
			OnChange_GroupSkipLimitBreak();

			ButtonAllOff.SetActive(true);
		}
	}
	
	private void OnChange_GroupSkipRaid()
	{
		GroupSkipRaid.ObjOff.SetActive(false);
		GroupSkipRaid.ObjOn.SetActive(false);
		
		if(GroupSkipRaid.index == 0)
		{
			// Config is updated in both modes, while the option list changes only in mode 1.
			Config.isRaid = true;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewRaid = 1;
			}
			GroupSkipRaid.ObjOn.SetActive(true);
		}
		else
		{
			Config.isRaid = false;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewRaid = 0;
			}
			GroupSkipRaid.ObjOff.SetActive(true);
		}
		
		// Index is rebuilt from Config as 1 for on and 0 for off, so the next call flips the
		// switch.
		GroupSkipRaid.index = Config.isRaid ? 1 : 0;
	}

	private void OnChange_GroupSkipColosseum()
	{
		GroupSkipColosseum.ObjOff.SetActive(false);
		GroupSkipColosseum.ObjOn.SetActive(false);
		
		if(GroupSkipColosseum.index == 0)
		{
			Config.isColosseum = true;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewTower = 1;
			}
			GroupSkipColosseum.ObjOn.SetActive(true);
		}
		else
		{
			Config.isColosseum = false;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewTower = 0;
			}
			GroupSkipColosseum.ObjOff.SetActive(true);
		}
		
		GroupSkipColosseum.index = Config.isColosseum ? 1 : 0;
	}

	private void OnChange_GroupSkipGuild()
	{
		GroupSkipGuild.ObjOff.SetActive(false);
		GroupSkipGuild.ObjOn.SetActive(false);
		
		if(GroupSkipGuild.index == 0)
		{
			Config.isGuild = true;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewGuild = 1;
			}
			GroupSkipGuild.ObjOn.SetActive(true);
		}
		else
		{
			Config.isGuild = false;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewGuild = 0;
			}
			GroupSkipGuild.ObjOff.SetActive(true);
		}
		
		GroupSkipGuild.index = Config.isGuild ? 1 : 0;
	}
	
	private void OnChange_GroupSkipDecompo()
	{
		GroupSkipDecompo.ObjOff.SetActive(false);
		GroupSkipDecompo.ObjOn.SetActive(false);
		
		if(GroupSkipDecompo.index == 0)
		{
			Config.isDecompo = true;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewDivide = 1;
			}
			GroupSkipDecompo.ObjOn.SetActive(true);
		}
		else
		{
			Config.isDecompo = false;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewDivide = 0;
			}
			GroupSkipDecompo.ObjOff.SetActive(true);
		}
		GroupSkipDecompo.index = Config.isDecompo ? 1 : 0;
	}

	private void OnChange_GroupSkipEvolution()
	{
		GroupSkipEvolution.ObjOff.SetActive(false);
		GroupSkipEvolution.ObjOn.SetActive(false);
		
		if(GroupSkipEvolution.index == 0)
		{
			Config.isEvolution = true;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewFusion = 1;
			}
			GroupSkipEvolution.ObjOn.SetActive(true);
		}
		else
		{
			Config.isEvolution = false;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewFusion = 0;
			}
			GroupSkipEvolution.ObjOff.SetActive(true);
		}

		GroupSkipEvolution.index = Config.isEvolution ? 1 : 0;
	}
	
	private void OnChange_GroupSkipLimitBreak()
	{
		GroupSkipLimitBreak.ObjOff.SetActive(false);
		GroupSkipLimitBreak.ObjOn.SetActive(false);
		
		if(GroupSkipLimitBreak.index == 0)
		{
			Config.isLimitBreak = true;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				// LimitBreak writes skipViewEvolution, which is the flag Init reads for it.
				masterDataManager.Instance.UserLogin.optionList.skipViewEvolution = 1;
			}
			GroupSkipLimitBreak.ObjOn.SetActive(true);
		}
		else
		{
			Config.isLimitBreak = false;
			if(masterDataManager.Instance.SettingSkipConfig == 1)
			{
				masterDataManager.Instance.UserLogin.optionList.skipViewEvolution = 0;
			}
			GroupSkipLimitBreak.ObjOff.SetActive(true);
		}

		GroupSkipLimitBreak.index = Config.isLimitBreak ? 1 : 0;
	}
}
