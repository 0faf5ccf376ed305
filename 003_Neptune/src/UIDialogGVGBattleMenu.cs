/*
 * Builds the guild battle menu: Init fills each assigned widget from the current guild battle
 * status and the player's stored deck, job, tower rank and option data, and it reports failure
 * when there is no status. The skip-animation toggle saves its value locally, and also sends it to
 * the server when the server-side skip setting is on. The auto-recovery toggle always sends its
 * value to the server. Server changes go out on a cloned option list, and the stored list is
 * replaced only in the success callback. The tweet flow fetches candidate messages, picks one at
 * random, and on completion closes the dialog and then invokes OnCompleteTwitter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGBattleMenu : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UITexture Texture_MyAttackCard;

	[SerializeField]
	private UITexture Texture_MyDefenseCard;

	[SerializeField]
	private UIViewBattleStatusSummary View_BattleStatusSummary;

	[SerializeField]
	private UIPartsPVPStayBonus Parts_PVPStayBonus;

	[SerializeField]
	private UIViewMyJobSummary View_Job;

	[SerializeField]
	private UIPartsJobExpBar Parts_JExpBar;

	[SerializeField]
	private GameObject Obj_JEXPx2;

	[SerializeField]
	private UICompositeToggle Toggle_SkipAnimSetting;

	[SerializeField]
	private UICompositeToggle Toggle_AutoRecoverySetting;

	[SerializeField]
	private UICompositeToggle Toggle_TwitterBtn;

	[SerializeField]
	private UIViewGVGRewards View_GvgRewards;

	public Action OnCompleteTwitter;

	protected override IEnumerator Init()
	{
		// canvas is the only widget used without a null check here and in OnShown, so it must be
		// assigned; every other widget is optional.
		canvas.CanvasIn();
		GVGStatus gvg = UIScreenGuildBattle.GvgStatus;
		// Without a guild battle status the dialog reports failure and stops, leaving every widget
		// after the canvas untouched.
		if (gvg == null)
		{
			InitFailed();
			yield break;
		}
		if (Texture_MyAttackCard != null)
		{
			// The icon loads run asynchronously and their callbacks assign the texture later, so
			// Init does not wait for either card image.
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(masterDataManager.Instance.UserCardDeckInfo.MainAttackCardId, Texture_MyAttackCard, delegate(Texture2D x)
			{
				Texture_MyAttackCard.mainTexture = x;
			}, true);
		}
		if (Texture_MyDefenseCard != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(masterDataManager.Instance.UserCardDeckInfo.MainDefenseCardId, Texture_MyDefenseCard, delegate(Texture2D x)
			{
				Texture_MyDefenseCard.mainTexture = x;
			}, true);
		}
		if (View_BattleStatusSummary != null)
		{
			View_BattleStatusSummary.JobId = masterDataManager.Instance.UserJob.jobId;
			View_BattleStatusSummary.AvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
		}
		if (Parts_PVPStayBonus != null)
		{
			// The rank is 0 when the sub-tutorial check passes or when no tower status is stored;
			// otherwise it is the stored tower rank. Either way it selects the rank data shown as
			// the stay bonus.
			int rank = 0;
			if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
			{
				rank = 0;
			}
			else if (masterDataManager.Instance.BattleTowerUserStatus != null && masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus != null)
			{
				rank = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank;
			}
			Parts_PVPStayBonus.Data = masterDataManager.Instance.GetBattleTowerRankData(rank);
		}
		if (View_Job != null)
		{
			View_Job.SetJobAndAvatarId(masterDataManager.Instance.UserJob.jobId, masterDataManager.Instance.UserJob.jobAvatarId, null);
		}
		if (Parts_JExpBar != null)
		{
			Parts_JExpBar.SetInitData(masterDataManager.Instance.UserJob.jobId, masterDataManager.Instance.UserJob.exp);
		}
		if (Obj_JEXPx2 != null)
		{
			Obj_JEXPx2.SetActive(gvg.IsJEXPx2);
		}
		if (Toggle_SkipAnimSetting != null)
		{
			// The toggle shows isGuild directly, while OnChange_SkipSetting stores the negation of
			// the toggle value.
			Toggle_SkipAnimSetting.booleanValue = RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isGuild;
		}
		if (Toggle_AutoRecoverySetting != null)
		{
			Toggle_AutoRecoverySetting.indexValue = masterDataManager.Instance.UserLogin.optionList.autoRecovery;
		}
		if (Toggle_TwitterBtn != null)
		{
			Toggle_TwitterBtn.booleanValue = (masterDataManager.Instance.TodayGvgTwitterRewardCheck == 1);
		}
		if (View_GvgRewards != null)
		{
			View_GvgRewards.ApplyParam();
		}
		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	private void OnClick_Equip()
	{
		RsGUIManager.RemoveDialog(this, true, false);
		masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_REGULAR;
		masterDataManager.statusWork.deckEditData.SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
		masterDataManager.statusWork.isFromGvg = true;
		RsGUIManager.ReqDialog("UIDialogEquipMyPage", true, null, null, false);
	}

	private void OnChange_SkipSetting()
	{
		bool flag = true;
		if (!Toggle_SkipAnimSetting)
		{
			return;
		}
		SaveDataManager.SkipConfig skipConfig = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();
		// XOR with true negates the toggle value: a toggle value of true stores isGuild = false.
		// The result is saved to local data before any server call.
		skipConfig.isGuild = Toggle_SkipAnimSetting.booleanValue ^ flag;
		RsSingleton<SaveDataManager>.Instance.SetSkipConfig(skipConfig);
		RsSingleton<SaveDataManager>.Instance.Save();
		// The setting reaches the server only when SettingSkipConfig is 1; the error callback is
		// empty, so a failed call leaves the local save in place and the server option list
		// unchanged.
		if (masterDataManager.Instance.SettingSkipConfig == 1)
		{
			// A clone is edited so that the stored option list changes only once the success
			// callback replaces it.
			uOptionData option = (uOptionData)masterDataManager.Instance.UserLogin.optionList.Clone();
			option.skipViewGuild = (skipConfig.isGuild ? 1 : 0);
			APIAccessParameter request = new APIAccessParameter();
			request.m_OptionSetting = option;
			APIAgent.Instance.AccessUserOptionList(request, delegate(APIResponseBase res)
			{
				masterDataManager.Instance.UserLogin.optionList = option;
				// After success the toggle is synced again from the stored skipViewGuild value.
				Toggle_SkipAnimSetting.booleanValue = (masterDataManager.Instance.UserLogin.optionList.skipViewGuild == 1);
			}, delegate
			{
			}, false);
		}
		else if ((bool)Toggle_SkipAnimSetting)
		{
			// Without a server sync, the toggle value is flipped back with the same XOR.
			Toggle_SkipAnimSetting.booleanValue ^= flag;
		}
	}

	private void OnChange_AutoRecoverySetting(int value)
	{
		if (!Toggle_AutoRecoverySetting)
		{
			return;
		}
		// As with the skip setting, a cloned option list carries the new autoRecovery value. The
		// toggle index is synced from the stored list only on success.
		uOptionData option = (uOptionData)masterDataManager.Instance.UserLogin.optionList.Clone();
		option.autoRecovery = value;
		APIAccessParameter request = new APIAccessParameter();
		request.m_OptionSetting = option;
		APIAgent.Instance.AccessUserOptionList(request, delegate(APIResponseBase res)
		{
			masterDataManager.Instance.UserLogin.optionList = option;
			Toggle_AutoRecoverySetting.indexValue = masterDataManager.Instance.UserLogin.optionList.autoRecovery;
		}, delegate
		{
		}, false);
	}

	private void OnClick_AutoRecoveryTowa()
	{
		List<string> imageList = new List<string>
		{
			"UIParts/GVG/GVG_AutoBpRecovery"
		};
		// Opens the help dialog with a single image, the circle touch type and an empty completion
		// callback.
		RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null).Boot(delegate
		{
		}, imageList, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
	}

	private void OnClick_WinSecret()
	{
		UIDialogWebView.ShowDialog("ギルドバトル完全攻略", "simpleView/Index?page=GuildBattleCompleteCapture&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_Twitter()
	{
		APIRequestDatabaseUnityAssign request = new APIRequestDatabaseUnityAssign();
		// Requests the server entries stored under the "twitterMessage" key; each entry's
		// unityValue is one candidate tweet text.
		request.unityKey = "twitterMessage";
		APIAgent.Instance.Access<uDataBaseUnityAssign>(request, delegate(uDataBaseUnityAssign res)
		{
			OnSuccess_TwitterApi(res);
		}, delegate
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void OnSuccess_TwitterApi(uDataBaseUnityAssign res)
	{
		// A missing response or an empty list ends the flow with no tweet view.
		if (res == null || res.valueList == null || res.valueList.Count == 0)
		{
			return;
		}
		// The int overload of Random.Range excludes its maximum, so with 3 entries the index is 0,
		// 1 or 2.
		int index = UnityEngine.Random.Range(0, res.valueList.Count);
		string tweetText = res.valueList[index].unityValue;
		Debug.LogWarning("OpenTweetWebView", false);
		NpSingleton<Neptune.Sns.NpTwitter>.Instance.OpenTweetWebview(tweetText, delegate(string compUrl)
		{
			// The dialog is closed before OnCompleteTwitter runs, and that callback is skipped
			// when it is unset.
			OnClick_BackButton();
			if (OnCompleteTwitter != null)
			{
				Debug.LogWarning("onTweetComplete compUrl=" + compUrl, false);
				OnCompleteTwitter();
			}
		});
	}
}
