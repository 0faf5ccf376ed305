/*
 * Sets up a raid battle menu. Init fades the canvas in, fills the attack and defense card icons
 * and the job views from masterDataManager, picks the stay-bonus rank data, copies the raid skip
 * setting into a toggle and shows a label while a raid campaign runs. Button handlers open the
 * equipment, hint web view and battle-history dialogs. Closing the equipment dialog reloads the
 * deck display and raises OnDeckChangeCallback. A skip-setting change goes into SaveDataManager at
 * once and may also be sent to the server, but it is written to storage only when the back button
 * is pressed.
 */
using System.Collections;
using UnityEngine;

public class UIDialogRaidBattleMenu : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	protected UILabel m_LabelSpecialRewardDayBattleMenu;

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
	private UICompositeToggle Toggle_SkipAnimSetting;

	/// <summary>
	/// Raised after the equipment dialog closes, once SetDeck has refreshed this menu's own deck
	/// display.
	/// </summary>
	public System.Action OnDeckChangeCallback;

	/// <summary>
	/// Set when the skip setting changes; OnClick_BackButton checks it, so storage is written once
	/// on leaving rather than on every toggle.
	/// </summary>
	private bool isNeedSave;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		SetDeck();
		if (Parts_PVPStayBonus != null)
		{
			// The rank stays 0 while the sub-tutorial check passes or while the tower status is
			// missing, so the bonus view then shows the rank-0 data.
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
			View_Job.SetJobAndAvatarId(masterDataManager.Instance.UserJob.jobId, masterDataManager.Instance.UserJob.jobAvatarId);
		}
		if (Parts_JExpBar != null)
		{
			Parts_JExpBar.SetInitData(masterDataManager.Instance.UserJob.jobId, masterDataManager.Instance.UserJob.exp);
		}
		if (Toggle_SkipAnimSetting != null)
		{
			Toggle_SkipAnimSetting.booleanValue = RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid;
		}
		// Only campaigns in their holding period count. The first one of type RaidJobExp or
		// RaidItem supplies the label text and ends the search, so a later match never replaces
		// it.
		bool hasCampaign = false;
		if (masterDataManager.Instance.CampaignList != null)
		{
			foreach (uCampaignData campaign in masterDataManager.Instance.CampaignList.campaignList)
			{
				if (campaign.status != uCampaignData.eStatus.HoldingPeriod)
				{
					continue;
				}
				if (campaign.type == uCampaignData.eType.RaidJobExp)
				{
					if (m_LabelSpecialRewardDayBattleMenu != null)
					{
						m_LabelSpecialRewardDayBattleMenu.text = campaign.setting.description;
					}
					hasCampaign = true;
					break;
				}
				if (campaign.type == uCampaignData.eType.RaidItem)
				{
					if (m_LabelSpecialRewardDayBattleMenu != null)
					{
						m_LabelSpecialRewardDayBattleMenu.text = campaign.setting.description;
					}
					hasCampaign = true;
					break;
				}
			}
		}
		// The label is hidden whenever no matching campaign was found, including when the campaign
		// list is null.
		if (hasCampaign)
		{
			if (m_LabelSpecialRewardDayBattleMenu != null)
			{
				m_LabelSpecialRewardDayBattleMenu.gameObject.SetActive(true);
			}
		}
		else if (m_LabelSpecialRewardDayBattleMenu != null)
		{
			m_LabelSpecialRewardDayBattleMenu.gameObject.SetActive(false);
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// Card icons load asynchronously, so each texture appears when its callback runs. The status
	/// summary receives only the job and avatar ids.
	/// </summary>
	private void SetDeck()
	{
		if (Texture_MyAttackCard != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(masterDataManager.Instance.UserCardDeckInfo.MainAttackCardId, Texture_MyAttackCard, delegate(Texture2D x)
			{
				Texture_MyAttackCard.mainTexture = x;
			});
		}
		if (Texture_MyDefenseCard != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(masterDataManager.Instance.UserCardDeckInfo.MainDefenseCardId, Texture_MyDefenseCard, delegate(Texture2D x)
			{
				Texture_MyDefenseCard.mainTexture = x;
			});
		}
		if (View_BattleStatusSummary != null)
		{
			View_BattleStatusSummary.JobId = masterDataManager.Instance.UserJob.jobId;
			View_BattleStatusSummary.AvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
		}
	}

	private void OnClick_Equip()
	{
		// These statusWork fields put the shared equipment screen into regular-deck mode and mark
		// it as opened from the raid menu, before the dialog is requested.
		masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_REGULAR;
		masterDataManager.statusWork.deckEditData.SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
		masterDataManager.statusWork.isFromRaid = true;
		System.Action<int> closeCallback = delegate
		{
			SetDeck();
			if (OnDeckChangeCallback != null)
			{
				OnDeckChangeCallback();
			}
		};
		RsGUIManager.ReqDialog("UIDialogEquipMyPage", true, closeCallback);
	}

	private void OnClick_RaidBattleSecretSubjugation()
	{
		UIDialogWebView.ShowDialog("討伐の極意", "simpleView/Index?page=HintRaidSubjugation&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	private void OnChange_SkipSetting()
	{
		if (!Toggle_SkipAnimSetting)
		{
			return;
		}
		// The new raid skip value is the negation of the toggle's current state. Afterwards the
		// toggle is brought into line with the saved value, either by the server response or by a
		// local flip.
		SaveDataManager.SkipConfig skipConfig = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();
		skipConfig.isRaid = !Toggle_SkipAnimSetting.booleanValue;
		RsSingleton<SaveDataManager>.Instance.SetSkipConfig(skipConfig);
		isNeedSave = true;
		// When SettingSkipConfig is 1, the choice is also sent as skipViewRaid (1 or 0) on a
		// cloned option list. The stored list and the toggle change only in the success callback;
		// the failure callback is empty.
		if (masterDataManager.Instance.SettingSkipConfig == 1)
		{
			uOptionData uOptionData = (uOptionData)masterDataManager.Instance.UserLogin.optionList.Clone();
			uOptionData.skipViewRaid = (skipConfig.isRaid ? 1 : 0);
			APIAccessParameter accessParameter = new APIAccessParameter();
			accessParameter.m_OptionSetting = uOptionData;
			APIAgent.Instance.AccessUserOptionList(accessParameter, delegate(APIResponseBase res)
			{
				masterDataManager.Instance.UserLogin.optionList = uOptionData;
				Toggle_SkipAnimSetting.booleanValue = masterDataManager.Instance.UserLogin.optionList.skipViewRaid == 1;
			}, delegate
			{
			});
		}
		else if ((bool)Toggle_SkipAnimSetting)
		{
			// Without server sync, the toggle is flipped here so it matches the value just saved.
			Toggle_SkipAnimSetting.booleanValue = !Toggle_SkipAnimSetting.booleanValue;
		}
	}

	private void OnClick_BattleHistory()
	{
		RsGUIManager.ReqDialog("MonsterSubjugation/UIDialogMonsterSubjugationBattleSituation", true);
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
		// Saves only if a skip change happened during this visit to the menu.
		if (isNeedSave)
		{
			RsSingleton<SaveDataManager>.Instance.Save();
		}
	}
}
