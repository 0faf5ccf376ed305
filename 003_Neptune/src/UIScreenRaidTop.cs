/*
 * Runs the top screen of one raid boss: it shows the boss summary and sends attacks against it.
 * SetData copies the current boss from masterDataManager's shared state into RaidSummary. It then
 * sets buttons, toggles and labels from three things: whether the player owns the boss, the
 * first-attack state and the boss type. Attack sends a batched request;
 * co_cbSuccessForRaidbossAttack then either shows a dialog or hands the result to
 * RaidBattleManager to play the battle, and OnEndAttack restores the screen afterwards. Clickable
 * buttons are switched together through buttonList, and a one-second cooldown that Update counts
 * down throttles attacks and back navigation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIScreenRaidTop : UIScreen
{
	[SerializeField]
	public UIPartsRaidAttackCutinContainer CutinContainer = null;

	[SerializeField]
	public UIViewRaidSummary RaidSummary = null;

	[SerializeField]
	public UICompositeToggle ToggleButtonSupport = null;

	[SerializeField]
	private UIScrollStringFont marqueeObj;

	[SerializeField]
	public UICompositeToggle RareRaidRanking = null;

	[SerializeField]
	private UIPanel BackButtonfooter;

	private UIPartsCommonBack commonBack;

	[SerializeField]
	public GameObject BtnBarrier = null;

	[SerializeField]
	private List<UIButtonTween> tutorialInvalidButtonList = null;

	[SerializeField]
	private List<UIButtonTween> buttonList = null;

	[SerializeField]
	private GameObject AnimationTopIn = null;

	[SerializeField]
	private GameObject Btn_FooterHowTo = null;

	/// <summary>
	/// Remaining cooldown in seconds. It starts at -1 so the first press passes the "&gt; 0" check.
	/// Attack and the back handlers set it to BUTTON_INTERBAL_TIME and Update subtracts deltaTime,
	/// so a press at 60 fps is blocked for about 60 frames.
	/// </summary>
	private float m_AttackButtonIntarbalTime = -1f;

	private float BUTTON_INTERBAL_TIME = 1f;

	private bool m_IsBtnBarrier;

	/// <summary>
	/// Chosen in Attack and read after a successful response: true plays DoAttackCommand, false
	/// plays DoAttackNormal.
	/// </summary>
	private bool attackNormalOrSkillCheckFlag;

	/// <summary>
	/// Decides where the back button leads and is passed to the raid list dialog as QuestFlg, so it
	/// must be set before Init runs.
	/// </summary>
	private bool _fromQuest;

	public int CutinAttackLogId;

	[SerializeField]
	private UILabel Label_SpecialRewardDay = null;

	[SerializeField]
	private UICompositeToggle Toggle_FindMyself = null;

	[SerializeField]
	private UILabel Label_RemainingRewardText = null;

	[SerializeField]
	private UICompositeToggle toggleFirstDamageRanking = null;

	/// <summary>
	/// Copied from the current boss in SetData. RaidbossId selects the discoverer rewards;
	/// UserRaidbossId is sent by the support request and by the info refresh in Callback_Dialog.
	/// </summary>
	public int RaidbossId;

	public int UserRaidbossId;

	public static bool m_isTutorialGuy;

	[SerializeField]
	private UIBadge badgeFreeBpRaidbossCnt;

	[SerializeField]
	private UIPanel PocoSysParentPanel;

	private UIPartsPocoSystem m_PocoSystem;

	/// <summary>
	/// Reset in SetData so that the first successful attack after each SetData initializes the
	/// BATTLE animator stage exactly once.
	/// </summary>
	private bool m_IsInitializeStage;

	/// <summary>
	/// False while SetData is running and true once it finishes by either exit, so other code can
	/// poll it.
	/// </summary>
	public bool m_IsCompleteFirstSetData;

	/// <summary>
	/// Input blocker shown while either live-list drawer is open or being dragged.
	/// </summary>
	[SerializeField]
	[Header("RankingParts")]
	private GameObject Barrier3;

	[SerializeField]
	private UIDragDrawer dragDrawerLiveList2;

	[SerializeField]
	private UIDragDrawer dragDrawerLiveList3;

	/// <summary>
	/// The setter mirrors the flag onto BtnBarrier's active state; with no BtnBarrier assigned,
	/// only the flag is stored.
	/// </summary>
	public bool IsBtnBarrier
	{
		get
		{
			return m_IsBtnBarrier;
		}
		set
		{
			m_IsBtnBarrier = value;
			if (BtnBarrier != null)
			{
				if (m_IsBtnBarrier)
				{
					BtnBarrier.SetActive(true);
				}
				else
				{
					BtnBarrier.SetActive(false);
				}
			}
		}
	}

	public bool FromQuest
	{
		get
		{
			return _fromQuest;
		}
		set
		{
			_fromQuest = value;
		}
	}

	[SerializeField]
	private GameObject skillStoneObject;

	[SerializeField]
	private UICompositeToggle raidInfoButton;

	/// <summary>
	/// Picks FirstAttackFlag. It is 2 when the player owns the boss and joinUserCount is 0, and 1
	/// when the player is not the owner and assistUserAttackFlg is false. Otherwise it is 0, and
	/// only then is the support toggle configured. The early returns leave the support toggle as it
	/// was for flags 1 and 2. Attack reads this flag to turn the attack into a free first attack.
	/// </summary>
	public void SetSummaryData()
	{
		RaidSummary.ToggleNormalAtBtn.gameObject.SetActive(true);
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.joinUserCount == 0 && masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			RaidSummary.FirstAttackFlag = 2;
			return;
		}
		if (!masterDataManager.Instance.UserRaidbossInfo.assistUserAttackFlg && masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId != masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			RaidSummary.FirstAttackFlag = 1;
			return;
		}
		RaidSummary.FirstAttackFlag = 0;
		if (!(ToggleButtonSupport != null))
		{
			return;
		}
		// Only the owner sees the support toggle. A pending assist call shows it off, an earlier
		// help request (helpFlg) shows it on, and otherwise it is hidden.
		if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			if (masterDataManager.Instance.UserRaidbossInfo.isAssistCall)
			{
				ToggleButtonSupport.gameObject.SetActive(true);
				ToggleButtonSupport.booleanValue = false;
			}
			else if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.helpFlg)
			{
				ToggleButtonSupport.gameObject.SetActive(true);
				ToggleButtonSupport.booleanValue = true;
			}
			else
			{
				ToggleButtonSupport.gameObject.SetActive(false);
			}
		}
		else
		{
			ToggleButtonSupport.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Turns off both the tween and the BoxCollider, so the button neither animates nor receives
	/// clicks.
	/// </summary>
	private void SetEnableButtonTween(UIButtonTween button, bool isEnable)
	{
		if (button != null)
		{
			button.enabled = isEnable;
		}
		BoxCollider boxCollider = button.GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.enabled = isEnable;
		}
	}

	/// <summary>
	/// Called before an attack or a support request; every response path of those requests calls
	/// EnableAllButton again.
	/// </summary>
	public void DisableAllButton()
	{
		foreach (UIButtonTween button in buttonList)
		{
			SetEnableButtonTween(button, false);
		}
	}

	/// <summary>
	/// During a tutorial, buttons in tutorialInvalidButtonList are skipped and keep whatever state
	/// DisableAllButton left them in.
	/// </summary>
	public void EnableAllButton()
	{
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			foreach (UIButtonTween button in buttonList)
			{
				if (tutorialInvalidButtonList.IndexOf(button) >= 0)
				{
					continue;
				}
				SetEnableButtonTween(button, true);
			}
		}
		else
		{
			foreach (UIButtonTween button2 in buttonList)
			{
				SetEnableButtonTween(button2, true);
			}
		}
	}

	protected override IEnumerator Init()
	{
		// Clears the previous attack result, so OnEndAttack's null check finds nothing stale
		// before this screen's first attack.
		masterDataManager.Instance.UserRaidbossAttack = null;
		m_PocoSystem = UIPartsPocoSystem.Create(PocoSysParentPanel, false);
		commonBack = UIPartsCommonBack.Create(BackButtonfooter, false, null);
		// From a quest, back runs OnClick_BackButton and so returns to the quest; otherwise the
		// back button is forced to a fixed screen name.
		if (FromQuest)
		{
			commonBack.ForceSetButtonFunc(OnClick_BackButton, 21);
			commonBack.isQuestRaid = true;
		}
		else
		{
			commonBack.ForceSetButton("UIScreenLoginBonus", 1);
		}
		// Adding these two buttons puts the poco button and the back button under DisableAllButton
		// and EnableAllButton as well.
		buttonList.Add(m_PocoSystem.GetButtonTween());
		buttonList.Add(commonBack.Button);
		// Loads the talk master that StartTalkCharaEventEquip uses. SetData starts that talk under
		// the same status check.
		if (masterDataManager.Instance.GetTalkEventStatus(1) == 1)
		{
			yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_chara_event_001"));
		}
		// Keeps the attack toggles in step with BP. The success coroutine detaches this callback
		// during a battle and OnEndAttack reattaches it.
		RaidSummary.BPGauge.BpChangeCallback = OnBpChange;
		// Pools the attack result dialog prefab; OnDestroy releases it.
		RsGUIManager.PoolPrefabDialog<UIDialogRaidAttackResult>("QuestUI/UIDialogRaidAttackResult");
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		RsGUIManager.ReleasePrefabDialog("QuestUI/UIDialogRaidAttackResult");
	}

	public void BootFromRaidList()
	{
		AnimationTopIn.SetActive(false);
	}

	public void AnimationSequence()
	{
	}

	public void UpdateCutinContainerAnimTransform()
	{
		// The cut-in sits at y 400, or at 355 when the chain parts are visible in the hierarchy.
		float y = 400f;
		if ((bool)RaidSummary.partsChain && RaidSummary.partsChain.gameObject.activeInHierarchy)
		{
			y = 355f;
		}
		RsUtil.SetLocalPosY(CutinContainer.transform, y);
	}

	public void ShowCutin()
	{
		RsUtil.StartCoroutineSafe(this, ShowCutinCoroutine());
	}

	public void HideCutin()
	{
		CutinContainer.ClearList();
	}

	/// <summary>
	/// Clears the container, waits two seconds, then stops if the container was destroyed or is
	/// inactive. It sorts a copy of the log list so the shared list keeps its order, then shows
	/// only the three highest log ids, oldest first. Example: ids 5, 9, 2, 7 sort to 2, 5, 7, 9;
	/// RemoveRange drops the 2, and 5, 7, 9 are added at indices 0, 1, 2.
	/// </summary>
	private IEnumerator ShowCutinCoroutine()
	{
		CutinContainer.ClearList();
		// An empty log returns before the delay, leaving the container just cleared.
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.Count == 0)
		{
			yield break;
		}
		yield return new WaitForSeconds(2f);
		if (!CutinContainer)
		{
			yield break;
		}
		if (!CutinContainer.gameObject.activeInHierarchy)
		{
			yield break;
		}
		UpdateCutinContainerAnimTransform();
		// The count is read again here because the list is re-read after the two-second wait.
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.Count > 0)
		{
			uRaidbossAttackLogData[] attackLogListCopy = new uRaidbossAttackLogData[masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.Count];
			masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.CopyTo(attackLogListCopy);
			List<uRaidbossAttackLogData> attackLogList = attackLogListCopy.Select((uRaidbossAttackLogData x) => new { x = x }).OrderBy(x => x.x.userRaidbossAttackLogId).Select(x => x.x).ToList();
			if (attackLogList.Count() > 3)
			{
				attackLogList.RemoveRange(0, attackLogList.Count - 3);
			}
			int i = 0;
			while (i < attackLogList.Count)
			{
				CutinContainer.AddItem(attackLogList[i], i);
				i++;
			}
		}
	}

	/// <summary>
	/// Counts raids where the player can still attack for free. When the raid list is loaded, it
	/// adds up the assist raids with userAttackFlg false in the area list and in the rare list.
	/// Otherwise it uses the server's FreeBpCnt. Example: 2 unattacked area raids and 1 unattacked
	/// rare raid show "3". A count of 0 hides the badge.
	/// </summary>
	public void CheckFreeBp()
	{
		int freeBpCount = 0;
		masterDataManager instance;
		if (masterDataManager.Instance.UserRaidbossList != null && masterDataManager.Instance.UserRaidbossList.raidbossList != null)
		{
			uRaidbossListData raidbossList = masterDataManager.Instance.UserRaidbossList.raidbossList;
			if (raidbossList.areaRaidList.assistRaidboss != null && raidbossList.areaRaidList.assistRaidboss.Count > 0 && raidbossList.areaRaidList.assistRaidboss.Find((uUserRaidListData x) => !x.userAttackFlg) != null)
			{
				freeBpCount += raidbossList.areaRaidList.assistRaidboss.FindAll((uUserRaidListData x) => !x.userAttackFlg).Count();
			}
			if (raidbossList.rareRaidList.assistRaidboss != null && raidbossList.rareRaidList.assistRaidboss.Count > 0 && raidbossList.rareRaidList.assistRaidboss.Find((uUserRaidListData x) => !x.userAttackFlg) != null)
			{
				freeBpCount += raidbossList.rareRaidList.assistRaidboss.FindAll((uUserRaidListData x) => !x.userAttackFlg).Count();
			}
		}
		else
		{
			instance = masterDataManager.Instance;
			if (instance.RaidbossFreeCount != null)
			{
				APIResponseRaidbossFreeCount raidbossFreeCount = instance.RaidbossFreeCount;
				freeBpCount = raidbossFreeCount.FreeBpCnt;
			}
		}
		if (freeBpCount > 0)
		{
			badgeFreeBpRaidbossCnt.gameObject.SetActive(true);
			badgeFreeBpRaidbossCnt.text = freeBpCount.ToString();
		}
		else
		{
			badgeFreeBpRaidbossCnt.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs only when the ranking toggle exists and the summary holds boss data. It reloads the
	/// marquee with the current text list; Attack requests that list again.
	/// </summary>
	private void SetupMarquee()
	{
		if (!(RareRaidRanking != null))
		{
			return;
		}
		if (RaidSummary == null || RaidSummary.UserRaidbossData == null)
		{
			return;
		}
		if ((bool)marqueeObj)
		{
			marqueeObj.SetTextList(masterDataManager.Instance.UserMarquee.MarqueeTextList);
			marqueeObj.ReStart();
		}
	}

	/// <summary>
	/// Rebuilds the screen from UserRaidbossInfo. The full reconfiguration after ApplyParam runs
	/// only when WaitFlg is true. This method sets WaitFlg when the summary switches to a different
	/// boss, and Attack clears it. When WaitFlg is false, the method stops after ApplyParam and
	/// marks the data complete.
	/// </summary>
	public void SetData()
	{
		EnableAllButton();
		m_IsInitializeStage = false;
		m_IsCompleteFirstSetData = false;
		if (RaidSummary.UserRaidbossData != null && RaidSummary.UserRaidbossData.userRaidbossId != masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId)
		{
			RaidSummary.WaitFlg = true;
		}
		RaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossId;
		UserRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;
		RaidSummary.UserRaidbossData = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData;
		RaidSummary.UserRaidbossInfo = masterDataManager.Instance.UserRaidbossInfo;
		RaidSummary.ApplyParam();
		if (!RaidSummary.WaitFlg)
		{
			m_IsCompleteFirstSetData = true;
			return;
		}
		// isOwner is true only in the flag-2 case (owner, nobody joined yet), not for every owner.
		// It later decides the KingEgg ranking toggle.
		bool isOwner = false;
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.joinUserCount == 0 && masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			RaidSummary.FirstAttackFlag = 2;
			isOwner = true;
		}
		else if (!masterDataManager.Instance.UserRaidbossInfo.assistUserAttackFlg && masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId != masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			RaidSummary.FirstAttackFlag = 1;
		}
		else
		{
			RaidSummary.FirstAttackFlag = 0;
			// Each attack toggle shows whether its cost is affordable. Example: Bp 20, BPAttackNum
			// 10, BPSkillNum 30 turns normal on and strong off.
			if (masterDataManager.Instance.UserStatus.playerInfo.Bp < RaidSummary.BPAttackNum)
			{
				RaidSummary.ToggleNormalAtBtn.booleanValue = false;
			}
			else
			{
				RaidSummary.ToggleNormalAtBtn.booleanValue = true;
			}
			if (masterDataManager.Instance.UserStatus.playerInfo.Bp < RaidSummary.BPSkillNum)
			{
				RaidSummary.ToggleStrongAtBtn.booleanValue = false;
			}
			else
			{
				RaidSummary.ToggleStrongAtBtn.booleanValue = true;
			}
			if (ToggleButtonSupport != null)
			{
				if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
				{
					if (masterDataManager.Instance.UserRaidbossInfo.isAssistCall)
					{
						ToggleButtonSupport.gameObject.SetActive(true);
						ToggleButtonSupport.booleanValue = false;
					}
					else if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.helpFlg)
					{
						ToggleButtonSupport.gameObject.SetActive(true);
						ToggleButtonSupport.booleanValue = true;
					}
					else
					{
						ToggleButtonSupport.gameObject.SetActive(false);
					}
				}
				else
				{
					ToggleButtonSupport.gameObject.SetActive(false);
				}
			}
		}
		// Rare bosses show the how-to button, the ranking toggle set off, and the skill stone only
		// when RaidIsHideDropReward is 0. KingEgg shows the ranking toggle set on with the info
		// button on. Other types hide the ranking toggle.
		if (RareRaidRanking != null)
		{
			if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
			{
				Btn_FooterHowTo.SetActive(true);
				int raidIsHideDropReward = masterDataManager.Instance.RaidIsHideDropReward;
				skillStoneObject.SetActive(raidIsHideDropReward == 0);
				raidInfoButton.SetBooleanValue(false);
				RareRaidRanking.gameObject.SetActive(true);
				RareRaidRanking.booleanValue = false;
			}
			else if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.KingEgg)
			{
				Btn_FooterHowTo.SetActive(false);
				skillStoneObject.SetActive(false);
				raidInfoButton.SetBooleanValue(true);
				RareRaidRanking.gameObject.SetActive(true);
				RareRaidRanking.booleanValue = true;
			}
			else
			{
				Btn_FooterHowTo.SetActive(false);
				skillStoneObject.SetActive(false);
				raidInfoButton.SetBooleanValue(true);
				RareRaidRanking.gameObject.SetActive(false);
			}
		}
		// Starts the cut-in coroutine without waiting for it.
		ShowCutin();
		// Joins the descriptions of the RaidJobExp and RaidItem campaigns in their holding period,
		// one per line; two campaigns A and B give "A\nB". With none, the label is hidden.
		if ((bool)Label_SpecialRewardDay)
		{
			bool boolDataOpend = false;
			Label_SpecialRewardDay.text = string.Empty;
			if (masterDataManager.Instance.CampaignList != null)
			{
				foreach (uCampaignData campaign in masterDataManager.Instance.CampaignList.campaignList)
				{
					if (campaign.status != uCampaignData.eStatus.HoldingPeriod)
					{
						continue;
					}
					switch (campaign.type)
					{
					case uCampaignData.eType.RaidJobExp:
						if (boolDataOpend)
						{
							Label_SpecialRewardDay.text += "\n";
						}
						Label_SpecialRewardDay.text += campaign.setting.description;
						boolDataOpend = true;
						break;
					case uCampaignData.eType.RaidItem:
						if (boolDataOpend)
						{
							Label_SpecialRewardDay.text += "\n";
						}
						Label_SpecialRewardDay.text += campaign.setting.description;
						boolDataOpend = true;
						break;
					}
				}
			}
			if (boolDataOpend)
			{
				Label_SpecialRewardDay.gameObject.SetActive(true);
			}
			else
			{
				Label_SpecialRewardDay.gameObject.SetActive(false);
			}
		}
		if ((bool)Toggle_FindMyself)
		{
			Toggle_FindMyself.booleanValue = (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId);
		}
		if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			if ((bool)Label_RemainingRewardText)
			{
				// From the discoverer rewards of the Match count type with Count at least the boss
				// level, it takes the smallest Count. The label then shows Count minus level plus
				// 1. Example: level 3 with counts 5 and 10 picks 5 and shows 3.
				List<RaidbossRewardData> raidbossreward3list = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId(RaidbossId).FindAll((RaidbossRewardData x) => x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match && x.Count >= RaidSummary.UserRaidbossData.raidbossLevel);
				if (raidbossreward3list != null && raidbossreward3list.Count > 0)
				{
					RaidbossRewardData raidbossrewardData = (from x in raidbossreward3list.Select((RaidbossRewardData x) => new { x = x }).OrderBy(x => x.x.Count)
						select x.x).ToList()[0];
					Label_RemainingRewardText.text = "あと" + (raidbossrewardData.Count - RaidSummary.UserRaidbossData.raidbossLevel + 1) + "体自発討伐で" + AssetSupport.GetRewardName(raidbossrewardData.AssetCategoryId, raidbossrewardData.AssetValue) + "獲得!";
				}
				else
				{
					Label_RemainingRewardText.gameObject.SetActive(false);
				}
			}
			// For the owner, a Rare boss shows the first-damage toggle set on once ParticipantNum
			// is non-zero. KingEgg shows it off only in the isOwner case, and every other case
			// hides it.
			if ((bool)toggleFirstDamageRanking)
			{
				if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
				{
					toggleFirstDamageRanking.gameObject.SetActive(true);
					toggleFirstDamageRanking.booleanValue = ((RaidSummary.ParticipantNum != 0) ? true : false);
				}
				else if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.KingEgg && isOwner)
				{
					toggleFirstDamageRanking.gameObject.SetActive(true);
					toggleFirstDamageRanking.booleanValue = false;
				}
				else
				{
					toggleFirstDamageRanking.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			if ((bool)Label_RemainingRewardText)
			{
				Label_RemainingRewardText.gameObject.SetActive(false);
			}
			// For non-owners, only Rare bosses show the first-damage toggle, and it is set on.
			if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
			{
				if ((bool)toggleFirstDamageRanking)
				{
					toggleFirstDamageRanking.gameObject.SetActive(true);
					toggleFirstDamageRanking.booleanValue = true;
				}
			}
			else if ((bool)toggleFirstDamageRanking)
			{
				toggleFirstDamageRanking.gameObject.SetActive(false);
			}
		}
		// The same talk status that made Init load the talk master starts the equip talk and the
		// card reward.
		if (masterDataManager.Instance.GetTalkEventStatus(1) == 1)
		{
			int equipedCardId = 4045;
			StartTalkCharaEventEquip(EventWork.TALK_EVENT.GUY, "GUY", "GET_EQUIP_GUY", equipedCardId);
		}
		m_IsCompleteFirstSetData = true;
	}

	protected override void OnHide()
	{
		base.OnHide();
		// Exits the BATTLE stage that the success coroutine initialized.
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
	}

	private void Update()
	{
		if (m_AttackButtonIntarbalTime > 0f)
		{
			m_AttackButtonIntarbalTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Ignored while the cooldown runs; otherwise it restarts the cooldown. The cost is BPAttackNum
	/// for type 1, BPSkillNum for type 2, and 30 for any other type. FirstAttackFlag 1 turns the
	/// attack into type 3 and flag 2 into a type 2 command attack, both costing 0 BP.
	/// </summary>
	private void Attack(int attackType)
	{
		if (m_AttackButtonIntarbalTime > 0f)
		{
			return;
		}
		m_AttackButtonIntarbalTime = BUTTON_INTERBAL_TIME;
		int ap = 30;
		switch (attackType)
		{
		case 1:
			ap = RaidSummary.BPAttackNum;
			attackNormalOrSkillCheckFlag = false;
			break;
		case 2:
			ap = RaidSummary.BPSkillNum;
			attackNormalOrSkillCheckFlag = true;
			break;
		}
		if (RaidSummary.FirstAttackFlag == 1)
		{
			attackType = 3;
			attackNormalOrSkillCheckFlag = false;
			ap = 0;
		}
		else if (RaidSummary.FirstAttackFlag == 2)
		{
			attackType = 2;
			attackNormalOrSkillCheckFlag = true;
			ap = 0;
		}
		// Example: Bp 5 with cost 10 gives -5, which opens the recovery dialog. A free first
		// attack costs 0, so it passes whenever Bp is not negative.
		if ((float)(masterDataManager.Instance.UserStatus.playerInfo.Bp - ap) >= 0f)
		{
			RaidSummary.WaitFlg = false;
			masterDataManager.AnimationRaidBattleData.IsBlowIntimacy = false;
			// One batch carries the attack, user status, boss info, marquee, and campaign
			// requests. The raid list is added only for a flag-1 attack, so that CheckFreeBp in
			// the response counts from fresh data.
			List<APIRequestBase> apiRequestList = new List<APIRequestBase>();
			APIRequestRaidbossAttack apiRaidbossAttack = new APIRequestRaidbossAttack();
			apiRaidbossAttack.userRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;
			apiRaidbossAttack.attackType = attackType;
			apiRequestList.Add(apiRaidbossAttack);
			apiRequestList.Add(new APIRequestUserStatus());
			APIRequestRaidbossInfo apiRaidbossInfo = new APIRequestRaidbossInfo();
			apiRaidbossInfo.userRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;
			apiRequestList.Add(apiRaidbossInfo);
			APIRequestUserMarqueeRaid apiUserMarqueeRaid = new APIRequestUserMarqueeRaid();
			apiUserMarqueeRaid.userRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;
			apiRequestList.Add(apiUserMarqueeRaid);
			if (RaidSummary.FirstAttackFlag == 1)
			{
				apiRequestList.Add(new APIRequestRaidbossList());
			}
			apiRequestList.Add(new APIRequestCampaignJExp());
			APIAgent.Instance.Access<uRaidbossAttack>(apiRequestList, delegate(uRaidbossAttack res)
			{
				// A response without an errorListKey goes to the success path; an error key or a
				// failed request re-enables the buttons.
				if (res.errorListKey == null)
				{
					cbSuccessForRaidbossAttack();
				}
				else
				{
					cbErrorForRaidbossAttack();
				}
				if (RaidSummary.FirstAttackFlag == 1)
				{
					CheckFreeBp();
				}
			}, delegate
			{
				cbErrorForRaidbossAttack();
			}, false, false, false, false, -1, -1, 0f, false);
		}
		else
		{
			// Too little BP: BPRecovery, the recovery dialog's callback, re-reads the gauge and
			// refreshes the attack toggles.
			UIDialogStatusRecovery uIDialogStatusRecovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null);
			uIDialogStatusRecovery.Boot(true, BPRecovery);
			EnableAllButton();
		}
	}

	public override void OnClick_BackButton()
	{
		// Hides the barrier on every press, but navigation is still blocked during the cooldown.
		// From a quest it returns to the quest; otherwise it leaves the raid.
		RsGUIManager.ShowBarrier(false);
		if (!(m_AttackButtonIntarbalTime > 0f))
		{
			m_AttackButtonIntarbalTime = BUTTON_INTERBAL_TIME;
			if (FromQuest)
			{
				RaidBattleManager.ReturnQuest();
			}
			else
			{
				RaidBattleManager.ExitRaid();
			}
		}
	}

	private void OnClick_BackHome()
	{
		if (!(m_AttackButtonIntarbalTime > 0f))
		{
			m_AttackButtonIntarbalTime = BUTTON_INTERBAL_TIME;
			RaidBattleManager.ExitRaid();
		}
	}

	private void OnClick_NormalAttack()
	{
		DisableAllButton();
		Attack(1);
	}

	private void OnClick_StrongAttack()
	{
		DisableAllButton();
		Attack(2);
	}

	public void cbSuccessForRaidbossAttack()
	{
		RsUtil.StartCoroutineSafe(this, co_cbSuccessForRaidbossAttack());
	}

	private void BackToMypage()
	{
		RaidBattleManager.ExitRaid();
	}

	/// <summary>
	/// Initializes the battle stage once per SetData. It then reads the attack result and checks
	/// its flags in this order: time over, already won, BP short, participant limit, then plays the
	/// battle. Every branch runs synchronously; the final yield break only makes this method an
	/// iterator.
	/// </summary>
	public IEnumerator co_cbSuccessForRaidbossAttack()
	{
		if (!m_IsInitializeStage)
		{
			m_IsInitializeStage = true;
			AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.BATTLE, 0);
		}
		uRaidbossAttack attackData = masterDataManager.Instance.UserRaidbossAttack;
		Action actAttackBtnNoTap = delegate
		{
		};
		if (attackData.timeOverFlg)
		{
			UIDialogMsg.ShowDialog(string.Empty, "このレイドは既に時間切れとなり\n逃亡してしまいました", UIDialog.CommandType.OK, delegate
			{
				BackToMypage();
			});
		}
		else if (attackData.wonFlg)
		{
			// After a free first attack the raid list opens with the home flag set. Otherwise the
			// raid exits through the after-result path, since no BP was spent.
			if (RaidSummary.FirstAttackFlag > 0)
			{
				UIDialogMsg.ShowDialog(string.Empty, "このレイドは既に討伐されています\n別のレイドを攻撃しましょう", UIDialog.CommandType.OK, delegate
				{
					RequestRaidList(true);
				});
			}
			else
			{
				UIDialogMsg.ShowDialog(string.Empty, "このレイドは既に討伐されています\nBPは消費されていません", UIDialog.CommandType.OK, delegate
				{
					RaidBattleManager.ExitRaidResultAfter();
				});
			}
			EnableAllButton();
		}
		else if (attackData.battlePointLess)
		{
			UIDialogStatusRecovery _uiDialogAE = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null);
			_uiDialogAE.Boot(true, BPRecovery);
			EnableAllButton();
		}
		else if (attackData.userLimitOver)
		{
			UIDialogMsg.ShowDialog(string.Empty, "参加人数を超えました\nホームに戻ります", UIDialog.CommandType.OK, delegate
			{
				BackToMypage();
			});
			EnableAllButton();
		}
		else
		{
			// The barrier blocks input during the battle. The BP callback is detached before
			// ReRead so the attack toggles do not change mid-battle; OnEndAttack reattaches it.
			IsBtnBarrier = true;
			masterDataManager.AnimationRaidBattleData.SetData(attackData);
			RaidSummary.BPGauge.BpChangeCallback = null;
			RaidSummary.BPGauge.ReRead();
			if (attackNormalOrSkillCheckFlag)
			{
				RaidBattleManager.DoAttackCommand();
			}
			else
			{
				RaidBattleManager.DoAttackNormal();
			}
		}
		yield break;
	}

	public void cbErrorForRaidbossAttack()
	{
		EnableAllButton();
	}

	public void OnClick_SkillStone()
	{
		UIDialogWebView.ShowDialog("報酬一覧", "rareRaidboss/DropRewardGetStatus/?isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// Runs after the battle plays: it re-enables the buttons, refreshes the marquee, reattaches
	/// the BP callback and updates the attack toggles. When the result belongs to the boss on
	/// screen, the support toggle is taken from the result's isAssistCall and helpFlg. A Rare
	/// boss's first-damage toggle is forced on, and a KingEgg boss's toggle is hidden.
	/// </summary>
	public void OnEndAttack()
	{
		EnableAllButton();
		SetupMarquee();
		RaidSummary.BPGauge.BpChangeCallback = OnBpChange;
		RaidSummary.BPGauge.ReRead();
		UpdateAtkButton();
		uRaidbossAttack attackUserData = masterDataManager.Instance.UserRaidbossAttack;
		if (attackUserData != null && attackUserData.battleResult != null && attackUserData.battleResult.userRaidbossData != null && masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId == attackUserData.battleResult.userRaidbossData.userRaidbossId)
		{
			if (ToggleButtonSupport != null)
			{
				if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
				{
					if (attackUserData.isAssistCall)
					{
						ToggleButtonSupport.gameObject.SetActive(true);
						ToggleButtonSupport.booleanValue = false;
					}
					else if (attackUserData.battleResult.userRaidbossData.helpFlg)
					{
						ToggleButtonSupport.gameObject.SetActive(true);
						ToggleButtonSupport.booleanValue = true;
					}
					else
					{
						ToggleButtonSupport.gameObject.SetActive(false);
					}
				}
				else
				{
					ToggleButtonSupport.gameObject.SetActive(false);
				}
			}
			if ((bool)toggleFirstDamageRanking)
			{
				if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare && !toggleFirstDamageRanking.booleanValue)
				{
					toggleFirstDamageRanking.booleanValue = true;
				}
				if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.KingEgg)
				{
					toggleFirstDamageRanking.gameObject.SetActive(false);
				}
			}
		}
	}

	private void OnBpChange()
	{
		UpdateAtkButton();
	}

	private void BPRecovery()
	{
		RaidSummary.BPGauge.ReRead();
		UpdateAtkButton();
	}

	/// <summary>
	/// At full BP only a message appears; otherwise the recovery dialog opens, and its callback is
	/// BPRecovery.
	/// </summary>
	private void OnClick_BPRecovery()
	{
		if (masterDataManager.Instance.IsFullBpLife)
		{
			UIDialogMsg.ShowDialog(string.Empty, "BPは満タンです", string.Empty, UIDialog.CommandType.OK, null);
		}
		else
		{
			UIDialogStatusRecovery uIDialogStatusRecovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null);
			uIDialogStatusRecovery.Boot(false, BPRecovery);
			EnableAllButton();
		}
	}

	private void OnClick_BattleHistory()
	{
	}

	private void OnClick_RaidList()
	{
		RequestRaidList();
	}

	/// <summary>
	/// Starts auto play, then fetches the raid list. On success it opens the list dialog with
	/// QuestFlg taken from FromQuest and with _homeFlg; a failure does nothing.
	/// </summary>
	private void RequestRaidList(bool _homeFlg = false)
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		APIRequestRaidbossList apiRequest = new APIRequestRaidbossList();
		APIAgent.Instance.Access<uUserRaidbossList>(apiRequest, delegate
		{
			UIDialogRaidList uIDialogRaidList = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", true, null);
			uIDialogRaidList.QuestFlg = FromQuest;
			uIDialogRaidList.HomeFlg = _homeFlg;
		}, delegate
		{
		});
	}

	private void OnClick_RaidInfo()
	{
		UIDialogRaidInfo uIDialogRaidInfo = RsGUIManager.ReqDialog<UIDialogRaidInfo>("QuestUI/UIDialogRaidInfo", true, null);
		uIDialogRaidInfo.RaidbossId = RaidSummary.UserRaidbossData.raidbossId;
		uIDialogRaidInfo.IsRaidTop = true;
	}

	/// <summary>
	/// Disables the buttons while the request runs; both the success and the error callbacks
	/// re-enable them.
	/// </summary>
	private void OnClick_SupportRequest()
	{
		DisableAllButton();
		APIRequestRaidbossHelpRequest apiRequest = new APIRequestRaidbossHelpRequest();
		apiRequest.userRaidbossId = UserRaidbossId;
		APIAgent.Instance.Access<uRaidbossHelpRequest>(apiRequest, delegate
		{
			cbSuccessForRaidbossHelpRequest();
		}, delegate
		{
			cbErrorForRaidbossHelpRequest();
		});
	}

	private void cbSuccessForRaidbossHelpRequest()
	{
		// With an assist call pending, a notice shows how many users were asked, isAssistCall is
		// cleared, and the toggle turns on, as SetData shows after a help request. Otherwise the
		// support request dialog opens in request mode.
		if (masterDataManager.Instance.UserRaidbossInfo.isAssistCall)
		{
			string info = masterDataManager.Instance.RaidbossHelpRequest.assistUserList.Count + "人に応援依頼をしました";
			UIDialogNotice uIDialogNotice = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null);
			uIDialogNotice.Boot(UIDialogNotice.TYPE.MESSAGE_AUTO, info, delegate
			{
			});
			masterDataManager.Instance.UserRaidbossInfo.isAssistCall = false;
			if (ToggleButtonSupport != null)
			{
				ToggleButtonSupport.booleanValue = true;
			}
		}
		else
		{
			UIDialog dialog = RsGUIManager.ReqDialog("QuestUI/UIDialogRaidSupportRequest", false, SupportRequestCloseCallback, null);
			UIDialogRaidSupport raidSupport = dialog.gameObject.GetComponent<UIDialogRaidSupport>();
			raidSupport.IsRequest = true;
		}
		EnableAllButton();
	}

	private void cbErrorForRaidbossHelpRequest()
	{
		EnableAllButton();
	}

	/// <summary>
	/// The boss type picks the message key whose value is the web view address of the rewards list.
	/// </summary>
	private void OnClick_Reward()
	{
		string key;
		if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
		{
			key = "URL_RAIDBOSS_TOP_REWARD_0";
		}
		else if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.KingEgg)
		{
			key = "URL_RAIDBOSS_TOP_REWARD_EVENT_1";
		}
		else
		{
			key = "URL_RAIDBOSS_TOP_REWARD_1";
		}
		string _message = masterDataManager.Instance.MessageForKey(key);
		UIDialogWebView.ShowDialog("報酬一覧", _message, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_Hints()
	{
	}

	private void OnClick_HowToRareRaid()
	{
		UIDialogWebView.ShowDialog(string.Empty, "simpleView/Index?page=RareRaidbossInformation&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_RareRaidRanking()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true, null);
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.RaidPersonalDamage;
	}

	private void OnClick_RareRaidPointRanking()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true, null);
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.RaidPersonalPt;
	}

	private void OnClick_RareRaidGuildDamageRanking()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true, null);
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.RaidGuildDamage;
	}

	private void OnClick_EventRaidGuildDamageRanking()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true, null);
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.MetalRushDamage;
	}

	/// <summary>
	/// Re-fetches boss info and the marquee for UserRaidbossId, then rebuilds the screen through
	/// SetData; a failure does nothing.
	/// </summary>
	private void Callback_Dialog(int _v)
	{
		List<APIRequestBase> apiRequestList = new List<APIRequestBase>();
		APIRequestRaidbossInfo apiRaidbossInfo = new APIRequestRaidbossInfo();
		apiRaidbossInfo.userRaidbossId = UserRaidbossId;
		apiRequestList.Add(apiRaidbossInfo);
		APIRequestUserMarqueeRaid apiUserMarqueeRaid = new APIRequestUserMarqueeRaid();
		apiUserMarqueeRaid.userRaidbossId = UserRaidbossId;
		apiRequestList.Add(apiUserMarqueeRaid);
		APIAgent.Instance.Access<uRaidbossInfo>(apiRequestList, delegate
		{
			cbSuccessForRaidbossInfo();
		}, delegate
		{
			cbErrorForRaidbossInfo();
		});
	}

	private void cbSuccessForRaidbossInfo()
	{
		SetData();
	}

	private void cbErrorForRaidbossInfo()
	{
	}

	private void OnClick_FindMyselfIcon()
	{
		if (Toggle_FindMyself.booleanValue)
		{
			UIDialogMsg.ShowDialogForKey("RAID_FIND_MYSELF");
		}
		else
		{
			UIDialogMsg.ShowDialogForKey("RAID_FIND_YOURSELF");
		}
	}

	private void OnClick_NotOpen()
	{
		UIDialogMsg.ShowDialog(string.Empty, "準備中です", UIDialog.CommandType.OK, delegate
		{
		});
	}

	/// <summary>
	/// The target HP is clamped at 0; example: EnemyHp 100 minus 130 gives 0. With a time of 0 or
	/// less, HP is set at once. Otherwise iTween animates from the current to the target HP and
	/// calls updateRaidHp by name each update, so that method's name must stay the same.
	/// </summary>
	public void DecRaidHp(float _val, float _time = 0f)
	{
		float a = RaidSummary.EnemyHp;
		float f = a - _val;
		if (f < 0f)
		{
			f = 0f;
		}
		if (_time <= 0f)
		{
			updateRaidHp(f);
		}
		else
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("name", "updateAddTrance", "from", a, "to", f, "time", _time, "onupdate", "updateRaidHp"));
		}
	}

	private void updateRaidHp(float _x)
	{
		RaidSummary.EnemyHp = _x;
	}

	private void SupportRequestCloseCallback(int _t)
	{
	}

	public void AllAttackExit()
	{
		uRaidbossAttack attackData = masterDataManager.Instance.UserRaidbossAttack;
		float currentHp = RaidSummary.EnemyHp;
		// Subtracts the battle's damage from the shown HP, clamped at 0.
		float rest = Mathf.Max(0f, currentHp - attackData.battleResult.damage);
		RaidSummary.EnemyHp = rest;
	}

	private void StartTalkCharaEventEquip(EventWork.TALK_EVENT EventId, string NaviCharaName, string TalkId, int CardId)
	{
		int EquipedCardId = CardId;
		// Uses the talk master loaded in Init. The reward dialog for the given card opens only
		// after the talk finishes.
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_chara_event_001");
		RsSingleton<TalkManager>.Instance.StartTalk(TalkId, delegate
		{
			UIDialogRewardCharacterCardGuy uIDialogRewardCharacterCardGuy = RsGUIManager.ReqDialog<UIDialogRewardCharacterCardGuy>("UIDialogRewardCharacterCardGuy", true, null);
			uIDialogRewardCharacterCardGuy.Boot(masterDataManager.eAssetCategory.CARD, CardId, 1, string.Empty, (int)EventId);
		});
	}

	/// <summary>
	/// Each toggle is on when Bp is at least that attack's cost. BP gauge changes, BP recovery and
	/// OnEndAttack all call this method.
	/// </summary>
	public void UpdateAtkButton()
	{
		if (masterDataManager.Instance.UserStatus.playerInfo.Bp < RaidSummary.BPAttackNum)
		{
			RaidSummary.ToggleNormalAtBtn.booleanValue = false;
		}
		else
		{
			RaidSummary.ToggleNormalAtBtn.booleanValue = true;
		}
		if (masterDataManager.Instance.UserStatus.playerInfo.Bp < RaidSummary.BPSkillNum)
		{
			RaidSummary.ToggleStrongAtBtn.booleanValue = false;
		}
		else
		{
			RaidSummary.ToggleStrongAtBtn.booleanValue = true;
		}
	}

	private void OnClick_OpenBattlMenu()
	{
		UIDialogRaidBattleMenu dialog = RsGUIManager.ReqDialog<UIDialogRaidBattleMenu>("QuestUI/UIDialogRaidBattleMenu", true, null);
		// After a deck change in the menu, battle power is recomputed for the summary.
		dialog.OnDeckChangeCallback = delegate
		{
			RaidSummary.SetBattlePower();
		};
	}

	private void BarrierOn3()
	{
		Barrier3.SetActive(true);
	}

	private void BarrierOff3()
	{
		Barrier3.SetActive(false);
	}

	private void OnDrag_LiveListPanel2()
	{
		BarrierOn3();
	}

	/// <summary>
	/// Once a drag ends, the barrier matches the drawer: shown when it is open, hidden when it is
	/// closed.
	/// </summary>
	private void OnDragComplete_LiveListPanel2()
	{
		if (dragDrawerLiveList2.Opened)
		{
			BarrierOn3();
		}
		else
		{
			BarrierOff3();
		}
	}

	/// <summary>
	/// An open drawer closes with the cancel sound. A closed one gets the barrier and opens with
	/// the accept sound.
	/// </summary>
	private void OnClick_CloseLiveListPanel2()
	{
		if (dragDrawerLiveList2.Opened)
		{
			dragDrawerLiveList2.Opened = false;
			SoundManager.SePlay(SoundManager.SE_ID._CANCEL);
			return;
		}
		SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);
		BarrierOn3();
		dragDrawerLiveList2.Opened = true;
	}

	private void OnDrag_LiveListPanel3()
	{
		BarrierOn3();
	}

	private void OnDragComplete_LiveListPanel3()
	{
		if (dragDrawerLiveList3.Opened)
		{
			BarrierOn3();
		}
		else
		{
			BarrierOff3();
		}
	}

	/// <summary>
	/// Same toggle as the second drawer, applied to the third drawer with the same shared barrier.
	/// </summary>
	private void OnClick_CloseLiveListPanel3()
	{
		if (dragDrawerLiveList3.Opened)
		{
			dragDrawerLiveList3.Opened = false;
			SoundManager.SePlay(SoundManager.SE_ID._CANCEL);
			return;
		}
		SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);
		BarrierOn3();
		dragDrawerLiveList3.Opened = true;
	}
}
