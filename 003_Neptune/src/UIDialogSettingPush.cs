/*
 * Shows a notification settings dialog whose on/off switches read and write the push flags in the
 * logged-in user's shared option list. On close, that list is sent to the server. Init fires a
 * campaign push request, sets each switch from the stored flags and restores the all-on/all-off
 * button from local save data. It then waits for the request to finish before sliding the canvas
 * in. Each OnChange method both draws one switch and writes its flags, and OnClick_AllButton
 * drives all of them at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogSettingPush : UIDialog
{
	/************************************************************/
	/* Member																	*/
	/************************************************************/
	[SerializeField]
	private UICanvasWidgetBase canvas;

	/// <summary>
	/// Each SwitchObj here drives option-list flags through its own OnChange method.
	/// GroupPushProfile, GroupPushGuildBattleStart and GroupPushGuildAgree each also write a second
	/// flag.
	/// </summary>
	[SerializeField]
	private SwitchObj GroupPushFriend;

	[SerializeField]
	private SwitchObj GroupPushGuildAgree;

	[SerializeField]
	private SwitchObj GroupPushGuildDestroy;

	[SerializeField]
	private SwitchObj GroupPushStory;
	
	[SerializeField]
	private SwitchObj GroupPushEvent;

	[SerializeField]
	private SwitchObj GroupPushApRecover;

	[SerializeField]
	private SwitchObj GroupPushProfile;

	[SerializeField]
	private SwitchObj GroupPushUserNotification;

	[SerializeField]
	private SwitchObj GroupPushGuildBattleStart;
	
	/// <summary>
	/// OnClick_AllButton shows ButtonAllOn when bAll ends true and ButtonAllOff when it ends false.
	/// Init touches these buttons only when the saved all flag is set.
	/// </summary>
	[SerializeField]
	private GameObject ButtonAllOn;
	
	[SerializeField]
	private GameObject ButtonAllOff;

	[SerializeField]
	GameObject Go_CampaignIconEvent;

	/** Is AllOn? */
	public bool bAll = true;

	/// <summary>
	/// Pairs the two visuals of one switch with index. Before an OnChange call, index 0 asks for on
	/// and 1 asks for off. Afterwards index holds the flag just written, 1 for on and 0 for off, so
	/// a second call with no change in between flips the switch.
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
		// Both the success and the error callback clear this, so the wait loop below ends
		// whichever way the request finishes.
		bool _isWait = true;

		// キャンペーンお知らせ送信OFFかどうか確認する
		APIRequestCampaignPushSendSetting _request = new APIRequestCampaignPushSendSetting();
		APIAgent.Instance.Access<uCampaignPushSned>(
			_request,
			(uCampaignPushSned res) =>
			{
				_isWait = false;
			},
			(APIError e) =>
			{
				_isWait = false;
			});

		// UI初期化
		uOptionData option = masterDataManager.Instance.UserLogin.optionList;
		
		// Index is set to the inverse of the stored flag because OnChange reads index 0 as on. For
		// example, pushEvent 1 gives index 0; OnChange then writes pushEvent 1, shows ObjOn and
		// leaves index 1. A stored nonzero value such as 2 comes back as 1.
		if(option.pushEvent == 0)
		{
			GroupPushEvent.index = 1;
		}
		else
		{
			GroupPushEvent.index = 0;
		}

		OnChange_GroupPushEvent();

		// When pushApRecover is stored as 0, this call also reaches LocalPushAllOff in
		// OnChange_GroupPushApRecover just from opening the dialog.
		if(option.pushApRecover == 0)
		{
			GroupPushApRecover.index = 1;
		}
		else
		{
			GroupPushApRecover.index = 0;
		}

		OnChange_GroupPushApRecover();

		if(option.pushFriend == 0)
		{
			GroupPushFriend.index = 1;
		}
		else
		{
			GroupPushFriend.index = 0;
		}
		
		OnChange_GroupPushFriend();

		if(option.pushStory == 0)
		{
			GroupPushStory.index = 1;
		}
		else
		{
			GroupPushStory.index = 0;
		}
		
		OnChange_GroupPushStory();

		if(option.pushProfile == 0)
		{
			GroupPushProfile.index = 1;
		}
		else
		{
			GroupPushProfile.index = 0;
		}
		
		OnChange_GroupPushProfile();

		if(option.pushGuildBattleStart == 0)
		{
			GroupPushGuildBattleStart.index = 1;
		}
		else
		{
			GroupPushGuildBattleStart.index = 0;
		}
		
		OnChange_GroupPushGuildBattleStart();

		if(option.pushGuildAgree == 0)
		{
			GroupPushGuildAgree.index = 1;
		}
		else
		{
			GroupPushGuildAgree.index = 0;
		}

		OnChange_GroupPushGuildAgree();

		if(option.teamDestroy == 0)
		{
			GroupPushGuildDestroy.index = 1;
		}
		else
		{
			GroupPushGuildDestroy.index = 0;
		}
		
		OnChange_GroupPushGuildDestroy();

		if(option.userNotification == 0)
		{
			GroupPushUserNotification.index = 1;
		}
		else
		{
			GroupPushUserNotification.index = 0;
		}
		
		OnChange_GroupPushUserNotification();

		// A saved isPush of true matches a bAll of false when Back last ran, so bAll is flipped
		// from its starting value and the off button is shown. When isPush is false, neither
		// button is touched here.
		bool isAll = RsSingleton<SaveDataManager>.Instance.GetAllSettingConfig().isPush;
		if(isAll == true)
		{
			this.bAll = !this.bAll;
			ButtonAllOn.SetActive(false);
			ButtonAllOff.SetActive(true);
		}

		// Yields one frame at a time until a callback clears _isWait.
		while(_isWait)
		{
			yield return null;
		}

		bool _isOpne = false;

		// The campaign icon is optional; when it is present it is hidden here.
		if(Go_CampaignIconEvent != null)
		{
			Go_CampaignIconEvent.SetActive(_isOpne);
		}

		yield return null;

		// The canvas slides in only after the request has finished and every switch has been set.
		this.canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The fade runs as a coroutine on this dialog after the base shown handling.
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
	}

	private void SendApi()
	{
		var _parameter 			= new APIAccessParameter();
		// The whole option list, holding every flag the switches wrote, goes to the server in one
		// request.
		_parameter.m_OptionSetting	= masterDataManager.Instance.UserLogin.optionList;
	 
		//APIアクセス
		APIAgent.Instance.AccessUserOptionList(
			_parameter,
			res =>
			{
				// The base back-button handling runs only from this success path, so it waits for
				// the server reply.
				this.cbSuccessForOptionList();
			},
	        e =>
			{
				this.cbErrorForOption();
			});
	}

	private void cbSuccessForOptionList()
	{
		base.OnClick_BackButton();
	}

	private void cbErrorForOption()
	{
	}

	public override void OnClick_BackButton()
	{
		// SendApi only starts the request. The local save below runs at once, without waiting for
		// the reply.
		SendApi();
		SaveDataManager.AllSettingConfig config = RsSingleton<SaveDataManager>.Instance.GetAllSettingConfig();
		// Stored inverted: bAll true saves isPush as false and bAll false saves true, which is how
		// Init reads it back.
		config.isPush = !this.bAll;
		RsSingleton<SaveDataManager>.Instance.SetAllSettingConfig(config);
		RsSingleton<SaveDataManager>.Instance.Save();
	}

	private void OnClick_AllButton()
	{
		// Flipping first sets the direction: from true every switch turns off, and from false
		// every switch turns on.
		this.bAll = !this.bAll;

		// Both buttons are hidden, and exactly one is shown again at the end of whichever branch
		// runs.
		ButtonAllOn.SetActive(false);
		ButtonAllOff.SetActive(false);

		if(bAll)
		{
			// Index 0 asks each OnChange method to turn its switch on and write 1 to its flags.
			GroupPushStory.index = 0;
			OnChange_GroupPushStory();

			GroupPushEvent.index = 0;
			OnChange_GroupPushEvent();

			GroupPushApRecover.index = 0;
			OnChange_GroupPushApRecover();

			GroupPushFriend.index = 0;
			OnChange_GroupPushFriend();

			GroupPushProfile.index = 0;
			OnChange_GroupPushProfile();

			GroupPushGuildBattleStart.index = 0;
			OnChange_GroupPushGuildBattleStart();

			GroupPushGuildAgree.index = 0;
			OnChange_GroupPushGuildAgree();
			
			GroupPushGuildDestroy.index = 0;
			OnChange_GroupPushGuildDestroy();

			GroupPushUserNotification.index = 0;
			OnChange_GroupPushUserNotification();

			ButtonAllOn.SetActive(true);
		}
		else
		{
			// Index 1 asks for off, so every flag becomes 0. This branch also reaches
			// LocalPushAllOff through the AP recovery switch.
			GroupPushStory.index = 1;
			OnChange_GroupPushStory();

			GroupPushEvent.index = 1;
			OnChange_GroupPushEvent();
			
			GroupPushApRecover.index = 1;
			OnChange_GroupPushApRecover();

			GroupPushFriend.index = 1;
			OnChange_GroupPushFriend();
			
			GroupPushProfile.index = 1;
			OnChange_GroupPushProfile();

			GroupPushGuildBattleStart.index = 1;
			OnChange_GroupPushGuildBattleStart();

			GroupPushGuildAgree.index = 1;
			OnChange_GroupPushGuildAgree();
			
			GroupPushGuildDestroy.index = 1;
			OnChange_GroupPushGuildDestroy();
			
			GroupPushUserNotification.index = 1;
			OnChange_GroupPushUserNotification();

			ButtonAllOff.SetActive(true);
		}
	}
	
	private void OnChange_GroupPushFriend()
	{
		// Both visuals are hidden first so that exactly one is visible when the method returns.
		GroupPushFriend.ObjOff.SetActive(false);
		GroupPushFriend.ObjOn.SetActive(false);
		
		if(GroupPushFriend.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushFriend = 1;
			GroupPushFriend.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushFriend = 0;
			GroupPushFriend.ObjOff.SetActive(true);
		}
		
		// Copying the flag back makes index 1 for on and 0 for off, so the next call with an
		// unchanged index flips the switch.
		GroupPushFriend.index = masterDataManager.Instance.UserLogin.optionList.pushFriend;
	}

	private void OnChange_GroupPushStory()
	{
		GroupPushStory.ObjOff.SetActive(false);
		GroupPushStory.ObjOn.SetActive(false);
		
		if(GroupPushStory.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushStory = 1;
			GroupPushStory.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushStory = 0;
			GroupPushStory.ObjOff.SetActive(true);
		}
		
		GroupPushStory.index = masterDataManager.Instance.UserLogin.optionList.pushStory;
	}
	
	private void OnChange_GroupPushEvent()
	{
		GroupPushEvent.ObjOff.SetActive(false);
		GroupPushEvent.ObjOn.SetActive(false);
		
		if(GroupPushEvent.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushEvent = 1;
			GroupPushEvent.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushEvent = 0;
			GroupPushEvent.ObjOff.SetActive(true);
		}
		
		GroupPushEvent.index = masterDataManager.Instance.UserLogin.optionList.pushEvent;
	}
	
	private void OnChange_GroupPushApRecover()
	{
		GroupPushApRecover.ObjOff.SetActive(false);
		GroupPushApRecover.ObjOn.SetActive(false);
		
		if(GroupPushApRecover.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushApRecover = 1;
			GroupPushApRecover.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushApRecover = 0;
			GroupPushApRecover.ObjOff.SetActive(true);
			// Each time this branch runs, turning AP recovery off also calls LocalPushAllOff on
			// the local push manager.
			RsSingleton<LocalPushManager>.Instance.LocalPushAllOff();
		}
		
		GroupPushApRecover.index = masterDataManager.Instance.UserLogin.optionList.pushApRecover;
	}

	private void OnChange_GroupPushProfile()
	{
		GroupPushProfile.ObjOff.SetActive(false);
		GroupPushProfile.ObjOn.SetActive(false);
		
		if(GroupPushProfile.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushProfile = 1;
			// The profile switch sets pushGuildBbs to the same value as pushProfile; index follows
			// pushProfile only.
			masterDataManager.Instance.UserLogin.optionList.pushGuildBbs = 1;
			GroupPushProfile.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushProfile = 0;
			masterDataManager.Instance.UserLogin.optionList.pushGuildBbs = 0;
			GroupPushProfile.ObjOff.SetActive(true);
		}
		
		GroupPushProfile.index = masterDataManager.Instance.UserLogin.optionList.pushProfile;
	}

	private void OnChange_GroupPushGuildBattleStart()
	{
		GroupPushGuildBattleStart.ObjOff.SetActive(false);
		GroupPushGuildBattleStart.ObjOn.SetActive(false);
		
		if(GroupPushGuildBattleStart.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushGuildBattleStart = 1;
			// pushGuildBattlePriorStart always takes the same value as pushGuildBattleStart.
			masterDataManager.Instance.UserLogin.optionList.pushGuildBattlePriorStart = 1;
			GroupPushGuildBattleStart.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushGuildBattleStart = 0;
			masterDataManager.Instance.UserLogin.optionList.pushGuildBattlePriorStart = 0;
			GroupPushGuildBattleStart.ObjOff.SetActive(true);
		}
		
		GroupPushGuildBattleStart.index = masterDataManager.Instance.UserLogin.optionList.pushGuildBattleStart;
	}

	private void OnChange_GroupPushGuildAgree()
	{
		GroupPushGuildAgree.ObjOff.SetActive(false);
		GroupPushGuildAgree.ObjOn.SetActive(false);
		
		if(GroupPushGuildAgree.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.pushGuildAgree = 1;
			// pushGuildJoin is set together with pushGuildAgree, and index follows pushGuildAgree.
			masterDataManager.Instance.UserLogin.optionList.pushGuildJoin = 1;
			GroupPushGuildAgree.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.pushGuildAgree = 0;
			masterDataManager.Instance.UserLogin.optionList.pushGuildJoin = 0;
			GroupPushGuildAgree.ObjOff.SetActive(true);
		}
		
		GroupPushGuildAgree.index = masterDataManager.Instance.UserLogin.optionList.pushGuildAgree;
	}
	
	private void OnChange_GroupPushGuildDestroy()
	{
		GroupPushGuildDestroy.ObjOff.SetActive(false);
		GroupPushGuildDestroy.ObjOn.SetActive(false);
		
		if(GroupPushGuildDestroy.index == 0)
		{
			// This switch is stored in teamDestroy.
			masterDataManager.Instance.UserLogin.optionList.teamDestroy = 1;
			GroupPushGuildDestroy.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.teamDestroy = 0;
			GroupPushGuildDestroy.ObjOff.SetActive(true);
		}
		
		GroupPushGuildDestroy.index = masterDataManager.Instance.UserLogin.optionList.teamDestroy;
	}
	
	private void OnChange_GroupPushUserNotification()
	{
		GroupPushUserNotification.ObjOff.SetActive(false);
		GroupPushUserNotification.ObjOn.SetActive(false);
		
		if(GroupPushUserNotification.index == 0)
		{
			masterDataManager.Instance.UserLogin.optionList.userNotification = 1;
			GroupPushUserNotification.ObjOn.SetActive(true);
		}
		else
		{
			masterDataManager.Instance.UserLogin.optionList.userNotification = 0;
			GroupPushUserNotification.ObjOff.SetActive(true);
		}
		
		GroupPushUserNotification.index = masterDataManager.Instance.UserLogin.optionList.userNotification;
	}

	private void OnClick_CampaignInfomation()
	{
		// Opens another dialog by its resource path; nothing on this dialog changes.
		RsGUIManager.ReqDialog("Social/UIDialogPushNotification");
	}
}
