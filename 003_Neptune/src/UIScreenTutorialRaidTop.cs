/*
 * Runs a raid boss top screen during the tutorial. SetData copies the current raid from
 * masterDataManager into the RaidSummary view and sets up the attack toggles, the support button,
 * the rare-raid header and marquee, the campaign text and the reward hint. Attack clicks are
 * throttled by a countdown that Update lowers each frame. An attack checks BP and sends the
 * attack, user status and raid info requests as one batch. The success coroutine handles time-out,
 * already-defeated, low-BP and full-raid results before TutorialRaidBattleManager takes over.
 * Buttons are disabled on click and re-enabled through EnableAllButton on each outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Screen lifecycle comes from UIScreen: Init clears the previous attack result and support toggle,
/// and OnHide leaves the battle animation stage.
/// </summary>
public class UIScreenTutorialRaidTop : UIScreen
{
	[SerializeField]
	private UICompositeToggle toggleSupport;

	[SerializeField]
	public UIViewRaidSummary RaidSummary;

	[SerializeField]
	public UICompositeToggle ToggleButtonSupport;

	[SerializeField]
	public Transform NormalHeader;

	[SerializeField]
	public GameObject RareRaidHeader;

	[SerializeField]
	private UIScrollStringFont marqueeObj;

	[SerializeField]
	public GameObject RareRaidRanking;

	[SerializeField]
	private UIPanel BackButtonfooter;

	private UIPartsCommonBack commonBack;

	[SerializeField]
	public GameObject BtnBarrier;

	/// <summary>
	/// Buttons that EnableAllButton skips while the tutorial is running, so they keep whatever
	/// state they had; CreatePocoSystem adds its button here.
	/// </summary>
	[SerializeField]
	private List<UIButtonTween> tutorialInvalidButtonList = null;

	/// <summary>
	/// Every button that DisableAllButton and EnableAllButton switch together; null entries are
	/// skipped in both.
	/// </summary>
	[SerializeField]
	private List<UIButtonTween> buttonList = null;

	[SerializeField]
	private AnimationTransform cutinContainerAnim;

	private bool m_IsBtnBarrier;

	/// <summary>
	/// Set by Attack and read later by co_cbSuccessForRaidbossAttack to choose DoAttackCommand
	/// (true) or DoAttackNormal (false). It is a field because the choice has to outlive the API
	/// round trip.
	/// </summary>
	private bool attackNormalOrSkillCheckFlag;

	private bool _fromQuest;

	/// <summary>
	/// Click cooldown in seconds. It starts at -1 so the first click passes. Attack and the back
	/// handlers drop clicks while it is above zero and reset it to BUTTON_INTERBAL_TIME. For
	/// example, with a one-second interval, a second tap 0.4 s later sees 0.6 and is ignored.
	/// </summary>
	private float m_AttackButtonIntarbalTime = -1f;

	private float BUTTON_INTERBAL_TIME = 1f;

	[SerializeField]
	public UIPartsRaidAttackCutinContainer CutinContainer;

	public int CutinAttackLogId;

	[SerializeField]
	private UILabel Label_SpecialRewardDay;

	[SerializeField]
	private UICompositeToggle Toggle_FindMyself;

	[SerializeField]
	private UILabel Label_RemainingRewardText;

	[SerializeField]
	private GameObject Object_FirstDamageRankingIcon;

	[SerializeField]
	private UILabel Label_FreeBpAreaRaidbossCnt;

	public int RaidbossId;

	public int UserRaidbossId;

	[SerializeField]
	private UILabel labelFreeBpRaidbossCnt;

	[SerializeField]
	private UIPanel PocoSysParentPanel;

	private UIPartsPocoSystem m_PocoSystem;

	/// <summary>
	/// Makes AnimatorManager.InitializeStage run only once per SetData; SetData clears it again.
	/// </summary>
	private bool m_IsInitializeStage;

	/// <summary>
	/// Cleared when SetData starts and set true when SetData finishes on either branch.
	/// </summary>
	public bool m_IsCompleteFirstSetData;

	[SerializeField]
	[Header("RankingParts")]
	private GameObject Barrier3;

	[SerializeField]
	private UIDragDrawer dragDrawerLiveList2;

	public static bool m_isTutorialGuy;

	[SerializeField]
	private GameObject skillStoneObject;

	public void SetPressedSupport()
	{
		toggleSupport.booleanValue = true;
	}

	/// <summary>
	/// The setter copies the flag to BtnBarrier's active state; if BtnBarrier is null, only the
	/// flag is stored.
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

	/// <summary>
	/// Every assignment, true or false, also shows the normal attack toggle and sets
	/// FirstAttackFlag to 2, so Attack then sends a zero-cost command attack.
	/// </summary>
	public bool FromQuest
	{
		get
		{
			return _fromQuest;
		}
		set
		{
			_fromQuest = value;
			RaidSummary.ToggleNormalAtBtn.gameObject.SetActive(true);
			RaidSummary.FirstAttackFlag = 2;
		}
	}

	/// <summary>
	/// Switches both the tween component and its BoxCollider, so the button neither animates nor
	/// takes clicks.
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

	public void DisableAllButton()
	{
		foreach (UIButtonTween item in buttonList)
		{
			if (item != null)
			{
				SetEnableButtonTween(item, false);
			}
		}
	}

	/// <summary>
	/// During the tutorial an item is enabled only when IndexOf returns a negative value, that is,
	/// when it is absent from tutorialInvalidButtonList.
	/// </summary>
	public void EnableAllButton()
	{
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			foreach (UIButtonTween item in buttonList)
			{
				if (!(item == null) && tutorialInvalidButtonList.IndexOf(item) < 0)
				{
					SetEnableButtonTween(item, true);
				}
			}
			return;
		}
		foreach (UIButtonTween item2 in buttonList)
		{
			if (!(item2 == null))
			{
				SetEnableButtonTween(item2, true);
			}
		}
	}

	protected override IEnumerator Init()
	{
		// Clearing the stored attack result keeps a stale UserRaidbossAttack from being read by
		// the callbacks before a new attack completes.
		masterDataManager.Instance.UserRaidbossAttack = null;
		toggleSupport.booleanValue = false;
		UpdateCutinContainerAnimTransform();
		yield break;
	}

	/// <summary>
	/// Adds a remaining-count line only while totalWin is below count, then two fixed messages by
	/// key. With totalWin 17 and count 20 the list holds three lines (the first says 3 remain);
	/// with totalWin 20 it holds two.
	/// </summary>
	private List<string> GetMarqueeString(int totalWin, int count)
	{
		List<string> messages = new List<string>();
		if (totalWin < count)
		{
			int remaining = count - totalWin;
			string item = "あと" + remaining + "体" + masterDataManager.Instance.GetSimpleMessageForKey("RARERAID_MARQUEE_1").Message;
			messages.Add(item);
		}
		messages.Add(masterDataManager.Instance.GetSimpleMessageForKey("RARERAID_MARQUEE_2").Message);
		messages.Add(masterDataManager.Instance.GetSimpleMessageForKey("RARERAID_MARQUEE_3").Message);
		return messages;
	}

	/// <summary>
	/// Keeps x and z of both animation endpoints and sets y to 430, or to 350 while the chain part
	/// is active in the hierarchy.
	/// </summary>
	public void UpdateCutinContainerAnimTransform()
	{
		float posY = 430f;
		if ((bool)RaidSummary.partsChain && RaidSummary.partsChain.gameObject.activeInHierarchy)
		{
			posY = 350f;
		}
		cutinContainerAnim.data.transformFrom = new Vector3(cutinContainerAnim.data.transformFrom.x, posY, cutinContainerAnim.data.transformFrom.z);
		cutinContainerAnim.data.transformTo = new Vector3(cutinContainerAnim.data.transformTo.x, posY, cutinContainerAnim.data.transformTo.z);
	}

	protected override void OnShown()
	{
		base.OnShown();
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
	/// Clears the container, waits two seconds, then checks again that the container exists and is
	/// active, because the screen can change during the wait.
	/// </summary>
	private IEnumerator ShowCutinCoroutine()
	{
		CutinContainer.ClearList();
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
		// The count is checked again because the log list may have changed during the wait.
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.Count > 0)
		{
			uRaidbossAttackLogData[] logs = new uRaidbossAttackLogData[masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.Count];
			masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.CopyTo(logs);
			// Copies the logs and sorts them in ascending userRaidbossAttackLogId order, so the
			// newest IDs end up last.
			List<uRaidbossAttackLogData> sortedLogs = logs.Select((uRaidbossAttackLogData x) => new cvh<uRaidbossAttackLogData>(x)).OrderBy((cvh<uRaidbossAttackLogData> x) => x.x.userRaidbossAttackLogId).Select((cvh<uRaidbossAttackLogData> x) => x.x)
				.ToList();
			// Keeps only the three highest IDs. With IDs 1 to 5, RemoveRange(0, 2) leaves 3, 4 and
			// 5, added at indices 0, 1 and 2.
			if (sortedLogs.Count() > 3)
			{
				sortedLogs.RemoveRange(0, sortedLogs.Count - 3);
			}
			for (int i = 0; i < sortedLogs.Count; i++)
			{
				CutinContainer.AddItem(sortedLogs[i], i);
			}
		}
	}

	/// <summary>
	/// The parent panel is moved to the origin while the child is created at zero, then put back,
	/// so the child sits at the panel's own origin.
	/// </summary>
	private void CreatePocoSystem()
	{
		Vector3 localPosition = PocoSysParentPanel.transform.localPosition;
		PocoSysParentPanel.transform.localPosition = Vector3.zero;
		m_PocoSystem = UIPartsPocoSystem.Create(PocoSysParentPanel, false);
		m_PocoSystem.transform.localPosition = Vector3.zero;
		PocoSysParentPanel.transform.localPosition = localPosition;
		// Its button joins both lists, so it follows the other buttons outside the tutorial but
		// stays untouched by EnableAllButton during it.
		buttonList.Add(m_PocoSystem.GetButtonTween());
		tutorialInvalidButtonList.Add(m_PocoSystem.GetButtonTween());
	}

	/// <summary>
	/// Counts assist raids the player has not attacked yet (userAttackFlg false) across the area
	/// and rare lists. For example, two in the area list and one in the rare list show 3; zero
	/// hides the label.
	/// </summary>
	public void CheckFreeBp()
	{
		int freeBpCount = 0;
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
		if (freeBpCount > 0)
		{
			labelFreeBpRaidbossCnt.gameObject.SetActive(true);
			labelFreeBpRaidbossCnt.text = freeBpCount.ToString();
		}
		else
		{
			labelFreeBpRaidbossCnt.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// EnableAllButton runs first. WaitFlg is decided before the summary is overwritten, since it
	/// compares against the old data. If WaitFlg is still false after ApplyParam, everything after
	/// the summary update is skipped.
	/// </summary>
	public void SetData()
	{
		EnableAllButton();
		m_IsInitializeStage = false;
		m_IsCompleteFirstSetData = false;
		// WaitFlg is set when the summary holds a different raid, by its userRaidbossId.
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
		}
		else
		{
			// FirstAttackFlag is 2 when the player owns the raid and nobody has joined. It is 1
			// when the player is not the owner and has not attacked as an assist. Otherwise it is
			// 0 and the toggles follow BP. Attack reads this flag to override the attack type and
			// cost.
			if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.joinUserCount == 0 && masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				RaidSummary.FirstAttackFlag = 2;
			}
			else if (!masterDataManager.Instance.UserRaidbossInfo.assistUserAttackFlg && masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId != masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				RaidSummary.FirstAttackFlag = 1;
			}
			else
			{
				RaidSummary.FirstAttackFlag = 0;
				// Each toggle is on only when current BP covers its cost. For example, Bp 25 with
				// costs 10 and 30 turns normal on and strong off; UpdateAtkButton applies the same
				// rule.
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
				if (null != ToggleButtonSupport)
				{
					// Only the owner sees the support toggle: off while an assist call is pending,
					// on when help is already flagged, and hidden otherwise.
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
			if ((bool)RareRaidRanking)
			{
				// Rare raids show the ranking, skill stone and rare header, and move the normal
				// header down by 50.
				if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
				{
					skillStoneObject.SetActive(true);
					RareRaidRanking.SetActive(true);
					if ((bool)NormalHeader)
					{
						NormalHeader.localPosition = new Vector2(0f, -50f);
					}
					if ((bool)RareRaidHeader)
					{
						RareRaidHeader.SetActive(true);
					}
					if ((bool)marqueeObj)
					{
						// The marquee uses the progress data's raidbossId, not the RaidbossId
						// field, and only a rare boss updates its text.
						int raidbossId = masterDataManager.Instance.UserRaidbossInfo.raidbossProgressData.raidbossId;
						RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
						if (raidbossData != null && raidbossData.RaidbossType == RaidbossData.eRaidbossType.Rare)
						{
							int totalWinCount = masterDataManager.Instance.UserRaidbossInfo.raidbossProgressData.totalWinCount;
							RaidbossRewardData raidbossRewardData = masterDataManager.Instance.MasterRaidbossRewardList.Find((RaidbossRewardData x) => x.RaidbossId == raidbossId && x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match && x.HitType == RaidbossRewardData.eHitType.Subjugation && x.RaidbossRewardTypeId == RaidbossRewardData.REWARD_TYPE.SUBJUGATION_NUM);
							// Stays 20 when no discoverer, match, subjugation reward row with the
							// subjugation-count type exists for the boss.
							int targetCount = 20;
							if (raidbossRewardData != null)
							{
								targetCount = raidbossRewardData.Count;
							}
							marqueeObj.SetTextList(GetMarqueeString(totalWinCount, targetCount));
						}
						// ReStart runs even when the text list was not replaced.
						marqueeObj.ReStart();
					}
				}
				else
				{
					skillStoneObject.SetActive(false);
					RareRaidRanking.SetActive(false);
					if ((bool)NormalHeader)
					{
						NormalHeader.localPosition = new Vector2(0f, 0f);
					}
					if ((bool)RareRaidHeader)
					{
						RareRaidHeader.SetActive(false);
					}
				}
			}
			ShowCutin();
			if ((bool)Label_SpecialRewardDay)
			{
				// Joins the descriptions of every campaign in its holding period whose type is
				// RaidJobExp or RaidItem. The active flag makes the newline go only before later
				// entries, and the label is hidden if nothing was added.
				bool active = false;
				Label_SpecialRewardDay.text = string.Empty;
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
							if (active)
							{
								Label_SpecialRewardDay.text += "\n";
							}
							Label_SpecialRewardDay.text += campaign.setting.description;
							active = true;
						}
						else if (campaign.type == uCampaignData.eType.RaidItem)
						{
							if (active)
							{
								Label_SpecialRewardDay.text += "\n";
							}
							Label_SpecialRewardDay.text += campaign.setting.description;
							active = true;
						}
					}
				}
				if (active)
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
				// The toggle's value records whether the player owns the raid;
				// OnClick_FindMyselfIcon reads it to choose its message.
				Toggle_FindMyself.booleanValue = masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId;
			}
			if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				if ((bool)Label_RemainingRewardText)
				{
					// Among discoverer and match rewards whose Count is at least the raid level,
					// the smallest Count wins, and the remainder is Count minus level plus 1. With
					// level 3 and counts 2, 5 and 10, the filter keeps 5 and 10, picks 5, and
					// shows 3.
					List<RaidbossRewardData> raidbossRewardListGroupRaidbossId = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId(RaidbossId);
					List<RaidbossRewardData> list = raidbossRewardListGroupRaidbossId.FindAll((RaidbossRewardData x) => x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match && !(x.Count < RaidSummary.UserRaidbossData.raidbossLevel));
					if (list != null && list.Count > 0)
					{
						RaidbossRewardData raidbossRewardData2 = list.Select((RaidbossRewardData x) => new cvh<RaidbossRewardData>(x)).OrderBy((cvh<RaidbossRewardData> x) => x.x.Count).Select((cvh<RaidbossRewardData> x) => x.x)
							.ToList()[0];
						Label_RemainingRewardText.text = "あと" + (raidbossRewardData2.Count - RaidSummary.UserRaidbossData.raidbossLevel + 1) + "体自発討伐で" + AssetSupport.GetRewardName(raidbossRewardData2.AssetCategoryId, raidbossRewardData2.AssetValue) + "獲得!";
					}
					else
					{
						Label_RemainingRewardText.gameObject.SetActive(false);
					}
				}
				if ((bool)Object_FirstDamageRankingIcon)
				{
					if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
					{
						// The icon shows only for a rare raid with no participants yet.
						Object_FirstDamageRankingIcon.SetActive(RaidSummary.ParticipantNum == 0);
					}
					else
					{
						Object_FirstDamageRankingIcon.SetActive(false);
					}
				}
			}
			else
			{
				if ((bool)Label_RemainingRewardText)
				{
					Label_RemainingRewardText.gameObject.SetActive(false);
				}
				if ((bool)Object_FirstDamageRankingIcon)
				{
					Object_FirstDamageRankingIcon.SetActive(false);
				}
			}
			// When talk event 1 has status 1, the equip talk event starts with a fixed card ID.
			if (masterDataManager.Instance.GetTalkEventStatus(1) == 1)
			{
				int cardId = 4045;
				StartTalkCharaEventEquip(EventWork.TALK_EVENT.GUY, "GUY", "GET_EQUIP_GUY", cardId);
			}
			m_IsCompleteFirstSetData = true;
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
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
	/// Type 1 costs BPAttackNum and type 2 costs BPSkillNum; any other type keeps the default of
	/// 30. FirstAttackFlag 1 turns the attack into type 3 at zero cost on the normal path, and flag
	/// 2 into type 2 at zero cost on the command path.
	/// </summary>
	private void Attack(int attackType)
	{
		if (m_AttackButtonIntarbalTime > 0f)
		{
			return;
		}
		m_AttackButtonIntarbalTime = BUTTON_INTERBAL_TIME;
		int num = 30;
		switch (attackType)
		{
		case 1:
			num = RaidSummary.BPAttackNum;
			attackNormalOrSkillCheckFlag = false;
			break;
		case 2:
			num = RaidSummary.BPSkillNum;
			attackNormalOrSkillCheckFlag = true;
			break;
		}
		if (RaidSummary.FirstAttackFlag == 1)
		{
			attackType = 3;
			attackNormalOrSkillCheckFlag = false;
			num = 0;
		}
		else if (RaidSummary.FirstAttackFlag == 2)
		{
			attackType = 2;
			attackNormalOrSkillCheckFlag = true;
			num = 0;
		}
		// For example, Bp 8 against a normal cost of 10 with flag 0 gives -2 and opens the
		// recovery dialog; with flag 1 the cost is 0 and the request is sent as type 3.
		if ((float)(masterDataManager.Instance.UserStatus.playerInfo.Bp - num) >= 0f)
		{
			RaidSummary.WaitFlg = false;
			masterDataManager.AnimationRaidBattleData.IsBlowIntimacy = false;
			// The three requests go as one batch: attack, then user status, so BP is fresh for
			// BPGauge.ReRead, then raid info.
			List<APIRequestBase> list = new List<APIRequestBase>();
			list.Add(new APIRequestRaidbossAttack
			{
				userRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId,
				attackType = attackType
			});
			list.Add(new APIRequestUserStatus());
			list.Add(new APIRequestRaidbossInfo
			{
				userRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId
			});
			APIAgent.Instance.Access<uRaidbossAttack>(list, delegate
			{
				cbSuccessForRaidbossAttack();
			}, delegate
			{
				cbErrorForRaidbossAttack();
			});
		}
		else
		{
			UIDialogStatusRecovery uIDialogStatusRecovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null, null);
			uIDialogStatusRecovery.Boot(true, BPRecovery);
			EnableAllButton();
		}
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			TutorialManager.CloseSceneTalk();
		}
		// The barrier is raised on both paths, including after the recovery dialog opens.
		IsBtnBarrier = true;
	}

	public override void OnClick_BackButton()
	{
		// The forefront barrier is shown before the cooldown check, so a dropped click still shows
		// it.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		if (!(m_AttackButtonIntarbalTime > 0f))
		{
			m_AttackButtonIntarbalTime = BUTTON_INTERBAL_TIME;
			if (FromQuest)
			{
				TutorialRaidBattleManager.ReturnQuest();
			}
			else
			{
				TutorialRaidBattleManager.ExitRaid(true);
			}
		}
	}

	private void OnClick_BackHome()
	{
		if (!(m_AttackButtonIntarbalTime > 0f))
		{
			m_AttackButtonIntarbalTime = BUTTON_INTERBAL_TIME;
			TutorialRaidBattleManager.ExitRaid(true);
		}
	}

	private void OnClick_NormalAttack()
	{
		// Buttons are disabled before the request so repeated taps are blocked; each outcome later
		// calls EnableAllButton, except the path that starts the battle animation.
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
		TutorialRaidBattleManager.ExitRaid(true);
		UISupporter.ReqScreenMyPage();
	}

	/// <summary>
	/// Checks run in order: timed-out, already won, BP shortage, then participant limit. Only when
	/// none of them applies does the battle animation start.
	/// </summary>
	public IEnumerator co_cbSuccessForRaidbossAttack()
	{
		if (!m_IsInitializeStage)
		{
			m_IsInitializeStage = true;
			AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.BATTLE);
		}
		uRaidbossAttack attackData = masterDataManager.Instance.UserRaidbossAttack;
		// A timed-out result shows its dialog and ends here, before the won and lost branches
		// below.
		if (attackData.timeOverFlg)
		{
			UIDialogMsg.ShowDialog(string.Empty, "このレイドは既に時間切れとなり\n逃亡してしまいました", UIDialog.CommandType.OK, (int x) => TutorialRaidBattleManager.ExitRaidResultAfter());
			yield break;
		}
		if (attackData.wonFlg)
		{
			// When FirstAttackFlag is above zero, the already-defeated dialog returns to MyPage;
			// otherwise it goes to ExitRaidResultAfter.
			if (RaidSummary.FirstAttackFlag > 0)
			{
				UIDialogMsg.ShowDialog(string.Empty, "このレイドは既に討伐されています\n別のレイドを攻撃しましょう", UIDialog.CommandType.OK, delegate
				{
					BackToMypage();
				});
			}
			else
			{
				UIDialogMsg.ShowDialog(string.Empty, "このレイドは既に討伐されています\nBPは消費されていません", UIDialog.CommandType.OK, (int x) => TutorialRaidBattleManager.ExitRaidResultAfter());
			}
			EnableAllButton();
		}
		else
		{
			if (attackData.battlePointLess)
			{
				UIDialogStatusRecovery uIDialogStatusRecovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null, null);
				uIDialogStatusRecovery.Boot(true, BPRecovery);
				EnableAllButton();
				yield break;
			}
			if (attackData.userLimitOver)
			{
				UIDialogMsg.ShowDialog(string.Empty, "参加人数を超えました\nホームに戻ります", UIDialog.CommandType.OK, delegate
				{
					BackToMypage();
				});
				EnableAllButton();
				yield break;
			}
			// The barrier and animation data are set before the attack command, and the gauge is
			// re-read from the user status the batch just refreshed.
			IsBtnBarrier = true;
			masterDataManager.AnimationRaidBattleData.SetData(attackData);
			RaidSummary.BPGauge.ReRead();
			if (attackNormalOrSkillCheckFlag)
			{
				TutorialRaidBattleManager.DoAttackCommand();
			}
			else
			{
				TutorialRaidBattleManager.DoAttackNormal();
			}
			// The first-damage icon and rare header are hidden once the attack has started.
			if ((bool)Object_FirstDamageRankingIcon && Object_FirstDamageRankingIcon.activeSelf)
			{
				Object_FirstDamageRankingIcon.SetActive(false);
			}
			if ((bool)RareRaidHeader && RareRaidHeader.activeSelf)
			{
				RareRaidHeader.SetActive(false);
			}
		}
	}

	public void cbErrorForRaidbossAttack()
	{
		EnableAllButton();
	}

	public void OnClick_SkillStone()
	{
		UIDialogWebView.ShowDialog("報酬一覧", "rareRaidboss/SubjugationReward/?isWebViewLaunch=1");
	}

	/// <summary>
	/// Applies the same support-toggle rules as SetData, but from the attack result, and only when
	/// that result belongs to the raid now shown.
	/// </summary>
	public void OnEndAttack()
	{
		EnableAllButton();
		uRaidbossAttack userRaidbossAttack = masterDataManager.Instance.UserRaidbossAttack;
		if (userRaidbossAttack != null && userRaidbossAttack.battleResult != null && userRaidbossAttack.battleResult.userRaidbossData != null && masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId == userRaidbossAttack.battleResult.userRaidbossData.userRaidbossId && null != ToggleButtonSupport)
		{
			if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				if (userRaidbossAttack.isAssistCall)
				{
					ToggleButtonSupport.gameObject.SetActive(true);
					ToggleButtonSupport.booleanValue = false;
				}
				else if (userRaidbossAttack.battleResult.userRaidbossData.helpFlg)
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

	/// <summary>
	/// Callback from the recovery dialog: re-reads the gauge and turns both attack toggles on
	/// without comparing BP to the costs.
	/// </summary>
	private void BPRecovery()
	{
		RaidSummary.BPGauge.ReRead();
		RaidSummary.ToggleNormalAtBtn.booleanValue = true;
		RaidSummary.ToggleStrongAtBtn.booleanValue = true;
	}

	private void OnClick_BPRecovery()
	{
		// With full BP only a message is shown and no recovery dialog opens.
		if (masterDataManager.Instance.IsFullBpLife)
		{
			UIDialogMsg.ShowDialog(string.Empty, "BPは満タンです", string.Empty, UIDialog.CommandType.OK, null);
			return;
		}
		UIDialogStatusRecovery uIDialogStatusRecovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null, null);
		uIDialogStatusRecovery.Boot(false, BPRecovery);
		EnableAllButton();
	}

	private void OnClick_BattleHistory()
	{
	}

	private void OnClick_RaidList()
	{
		APIRequestRaidbossList aPIRequestRaidbossList = new APIRequestRaidbossList();
		APIAgent.Instance.Access<uUserRaidbossList>(aPIRequestRaidbossList, delegate
		{
			UIDialogRaidList uIDialogRaidList = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", true, null, null);
			uIDialogRaidList.QuestFlg = FromQuest;
		}, delegate
		{
		});
	}

	private void OnClick_RaidInfo()
	{
		UIDialogRaidInfo uIDialogRaidInfo = RsGUIManager.ReqDialog<UIDialogRaidInfo>("QuestUI/UIDialogRaidInfo", true, null, null);
		uIDialogRaidInfo.RaidbossId = RaidSummary.UserRaidbossData.raidbossId;
		uIDialogRaidInfo.IsRaidTop = true;
	}

	/// <summary>
	/// Buttons stay disabled until a success or error callback re-enables them.
	/// </summary>
	private void OnClick_SupportRequest()
	{
		DisableAllButton();
		APIRequestRaidbossHelpRequest aPIRequestRaidbossHelpRequest = new APIRequestRaidbossHelpRequest();
		aPIRequestRaidbossHelpRequest.userRaidbossId = UserRaidbossId;
		APIAgent.Instance.Access<uRaidbossHelpRequest>(aPIRequestRaidbossHelpRequest, delegate
		{
			cbSuccessForRaidbossHelpRequest();
		}, delegate
		{
			cbErrorForRaidbossHelpRequest();
		});
	}

	private void cbSuccessForRaidbossHelpRequest()
	{
		UIDialog dialog = RsGUIManager.ReqDialog("QuestUI/UIDialogRaidSupportRequest", false, SupportRequestCloseCallback);
		UIDialogRaidSupport component = dialog.gameObject.GetComponent<UIDialogRaidSupport>();
		// A pending assist call opens the dialog in non-request mode, clears isAssistCall locally
		// and turns the support toggle on; otherwise the dialog is in request mode.
		if (masterDataManager.Instance.UserRaidbossInfo.isAssistCall)
		{
			component.IsRequest = false;
			masterDataManager.Instance.UserRaidbossInfo.isAssistCall = false;
			if (null != ToggleButtonSupport)
			{
				ToggleButtonSupport.booleanValue = true;
			}
		}
		else
		{
			component.IsRequest = true;
		}
		EnableAllButton();
	}

	private void cbErrorForRaidbossHelpRequest()
	{
		EnableAllButton();
	}

	private void OnClick_Reward()
	{
		if (RaidSummary.UserRaidbossData.raidbossType == RaidbossData.eRaidbossType.Rare)
		{
			UIDialogWebView.ShowDialog("報酬一覧", "rareRaidboss/SubjugationReward/?isWebViewLaunch=1");
		}
		else
		{
			UIDialogWebView.ShowDialog("報酬一覧", "simpleView/Index?page=RaidbossSubjugationReward&isWebViewLaunch=1");
		}
	}

	private void OnClick_Hints()
	{
	}

	private void OnClick_RareRaidRanking()
	{
		APIRequestRaidbossRareFirstDamageRanking aPIRequestRaidbossRareFirstDamageRanking = new APIRequestRaidbossRareFirstDamageRanking();
		APIAgent.Instance.Access(aPIRequestRaidbossRareFirstDamageRanking, delegate(uRareRaidFirstDamageRanking res)
		{
			UIDialogRareRaidFirstDamageRanking uIDialogRareRaidFirstDamageRanking = RsGUIManager.ReqDialog<UIDialogRareRaidFirstDamageRanking>("QuestUI/UIDialogRareRaidFirstDamageRanking", true, null, null);
			uIDialogRareRaidFirstDamageRanking.SetData(masterDataManager.Instance.RareRaidFirstDamageRanking, UIDialogRareRaidFirstDamageRanking.eRankingType.DAMAGE);
		}, delegate
		{
		});
	}

	private void OnClick_RareRaidPointRanking()
	{
		APIRequestRaidbossRarePointRanking aPIRequestRaidbossRarePointRanking = new APIRequestRaidbossRarePointRanking();
		APIAgent.Instance.Access(aPIRequestRaidbossRarePointRanking, delegate(uRareRaidFirstDamageRanking res)
		{
			UIDialogRareRaidFirstDamageRanking uIDialogRareRaidFirstDamageRanking = RsGUIManager.ReqDialog<UIDialogRareRaidFirstDamageRanking>("QuestUI/UIDialogRareRaidFirstDamageRanking", true, null, null);
			uIDialogRareRaidFirstDamageRanking.SetData(masterDataManager.Instance.RareRaidPointRanking, UIDialogRareRaidFirstDamageRanking.eRankingType.PT);
		}, delegate
		{
		});
	}

	private void OnClick_RareRaidGuildDamageRanking()
	{
		APIRequestRaidbossRareGuildRanking aPIRequestRaidbossRareGuildRanking = new APIRequestRaidbossRareGuildRanking();
		APIAgent.Instance.Access(aPIRequestRaidbossRareGuildRanking, delegate(uRareRaidFirstDamageRanking res)
		{
			UIDialogRareRaidFirstDamageRanking uIDialogRareRaidFirstDamageRanking = RsGUIManager.ReqDialog<UIDialogRareRaidFirstDamageRanking>("QuestUI/UIDialogRareRaidFirstDamageRanking", true, null, null);
			uIDialogRareRaidFirstDamageRanking.SetData(masterDataManager.Instance.RareRaidGuildDamageRanking, UIDialogRareRaidFirstDamageRanking.eRankingType.GUILD_DAMAGE);
		}, delegate
		{
		});
	}

	/// <summary>
	/// Fetches raid info again by UserRaidbossId and, on success, runs the full SetData setup
	/// again; errors are ignored.
	/// </summary>
	private void Callback_Dialog(int _v)
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestRaidbossInfo
		{
			userRaidbossId = UserRaidbossId
		});
		APIAgent.Instance.Access<uRaidbossInfo>(list, delegate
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
			UIDialogMsg.ShowDialogForKey("RAID_FIND_MYSELF", null);
		}
		else
		{
			UIDialogMsg.ShowDialogForKey("RAID_FIND_YOURSELF", null);
		}
	}

	private void OnClick_NotOpen()
	{
		UIDialogMsg.ShowDialog(string.Empty, "準備中です", UIDialog.CommandType.OK, delegate
		{
		});
	}

	/// <summary>
	/// The target HP never goes below zero. A time of zero or less applies it at once; otherwise
	/// iTween moves the value over that time and calls updateRaidHp on each update. For example, HP
	/// 100 minus 150 gives 0.
	/// </summary>
	public void DecRaidHp(float _val, float _time = 0f)
	{
		float raidAtOneShotHp = RaidSummary.EnemyHp;
		float num = raidAtOneShotHp - _val;
		if (num < 0f)
		{
			num = 0f;
		}
		if (_time <= 0f)
		{
			updateRaidHp(num);
		}
		else
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("name", "updateAddTrance", "from", raidAtOneShotHp, "to", num, "time", _time, "onupdate", "updateRaidHp"));
		}
	}

	private void updateRaidHp(float _x)
	{
		RaidSummary.EnemyHp = _x;
	}

	private void SupportRequestCloseCallback(int _t)
	{
	}

	/// <summary>
	/// Subtracts the stored attack's damage from the shown HP, never going below zero; it reads
	/// UserRaidbossAttack.battleResult without a null check.
	/// </summary>
	public void AllAttackExit()
	{
		uRaidbossAttack userRaidbossAttack = masterDataManager.Instance.UserRaidbossAttack;
		float num = RaidSummary.EnemyHp;
		float enemyHp = Mathf.Max(0f, num - userRaidbossAttack.battleResult.damage);
		RaidSummary.EnemyHp = enemyHp;
	}

	/// <summary>
	/// Attaches the talk event to this screen's transform. When the talk ends, it opens a reward
	/// dialog for the card with quantity 1 and the event ID cast to int.
	/// </summary>
	private void StartTalkCharaEventEquip(EventWork.TALK_EVENT EventId, string NaviCharaName, string TalkId, int CardId)
	{
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_chara_event_001");
		RsSingleton<TalkManager>.Instance.StartTalk(TalkId, delegate
		{
			UIDialogRewardCharacterCardGuy uIDialogRewardCharacterCardGuy = RsGUIManager.ReqDialog<UIDialogRewardCharacterCardGuy>("UIDialogRewardCharacterCardGuy", true, null, null);
			uIDialogRewardCharacterCardGuy.Boot(masterDataManager.eAssetCategory.CARD, CardId, 1, string.Empty, (int)EventId);
		}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET);
	}

	/// <summary>
	/// Same BP rule as SetData: each toggle is on only if current BP is at least that attack's
	/// cost.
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
		UIDialogRaidBattleMenu obj = RsGUIManager.ReqDialog<UIDialogRaidBattleMenu>("QuestUI/UIDialogRaidBattleMenu", true, null, null);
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
	/// After a drag, Barrier3 follows the drawer's open state.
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
	/// Toggles the drawer with a sound; when opening, Barrier3 goes up before the drawer opens.
	/// </summary>
	private void OnClick_CloseLiveListPanel2()
	{
		if (dragDrawerLiveList2.Opened)
		{
			dragDrawerLiveList2.Opened = false;
			SoundManager.SePlay(SoundManager.SE_ID._CANCEL, 1f);
		}
		else
		{
			SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f);
			BarrierOn3();
			dragDrawerLiveList2.Opened = true;
		}
	}
}
