/*
 * Drives the tutorial quest's mid-battle card reward flow, its quest-clear sequence and the enemy
 * spawned for each turn. After a card is opened, the item dialog's close handler plays any AP
 * recovery and then waits for the pending API work. The old path waits on the end-turn call and
 * isApiConnecting, and the new path waits on isFinishAPICard. It then scrolls the field and runs a
 * little before the turn advances. On clear, co_NormalQuestClear frames the cameras, plays the win
 * animation and raises isFinishWinPause; EndNormalQuestClearAnim waits on that flag, lets
 * co_ClearReward pick clearTypeForBattleManager, and EndNormalQuestClearPostProc acts on that
 * choice. Enemies are kept in EnemyPoolList and reused by key, and the new API path picks their
 * ids by experience range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{

	/// <summary>
	/// Runs the card-select API call to completion and then sets isFinishAPICard, which
	/// PostProcMiddleResult polls on the new API path. When isCard is true it also marks the
	/// card-select UI's middle callback as received.
	/// </summary>
	private IEnumerator CoWaitMiddleResultAPI(bool isCard)
	{
		yield return AccessCardSelect();
		isFinishAPICard = true;
		if (isCard)
		{
			_cardSelect.IsMiddleCallbackReceived = true;
		}
	}

	/// <summary>
	/// Hides the card-select UI if it exists, clears isAttackSceduled and hands the status and its
	/// parameter to a coroutine, because the AP recovery animation has to be waited on.
	/// </summary>
	private void OnCloseGetItemDialog(UIPartsTutorialQuestCardSelect.CALLBACK_STATUS status, int param)
	{
		if (_cardSelect != null)
		{
			_cardSelect.gameObject.SetActive(false);
		}
		isAttackSceduled = false;
		AddLogForIlligalTurn("OnCloseGetItemDialog");
		RsUtil.StartCoroutineSafe(this, co_OnCloseGetItemDialog(status, param));
	}

	private IEnumerator co_OnCloseGetItemDialog(UIPartsTutorialQuestCardSelect.CALLBACK_STATUS status, int param)
	{
		// Only AP_RECOVERY does extra work: param is passed to PlayApRecovery, and the looping
		// sound is stopped only after that animation coroutine finishes. NONE and any other status
		// fall straight through.
		switch (status)
		{
			case UIPartsTutorialQuestCardSelect.CALLBACK_STATUS.AP_RECOVERY:
				yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(param));
				uiQuest.StopLoopSe();
				break;
			case UIPartsTutorialQuestCardSelect.CALLBACK_STATUS.NONE:
			default:
				break;
		}
		QuestDebugLog("=====getItemDialog1");

		// PostProcMiddleResult is started rather than yielded on, so this coroutine ends at once
		// while the post-processing runs on its own.
		RsUtil.StartCoroutineSafe(this, PostProcMiddleResult());
		yield break;
	}


	/// <summary>
	/// Waits for the pending API work, restores the field scroll, marks the character's next attack
	/// as first and runs a little before moving on. On the new API path the turn always advances.
	/// On the old path it advances unless the card's event action reported nextTurnNoStamina == 1;
	/// in that case APEmpty is called and the coroutine holds until m_isAPRecovery becomes true.
	/// </summary>
	private IEnumerator PostProcMiddleResult()
	{
		if (!IsNewAPI())
		{
			// API処理はAPI処理同志でシーケンシャルにかかわるので、走らせ放しには出来ず。
			yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI());
			// After the end-turn coroutine returns, frames keep passing until no API call is
			// connecting.
			while (isApiConnecting)
			{
				yield return null;
			}
		}
		else
		{
			// Spins one frame at a time until CoWaitMiddleResultAPI reports that the card API call
			// is done.
			while (!isFinishAPICard)
			{
				yield return null;
			}
		}

		m_fieldObj.ChangeScrollSpeed(1f, 0.01f, 0f, iTween.EaseType.spring);
		MyCharacter.IsFirstAttack = true;

		// RunLittle is yielded on, so NextTurn or APEmpty runs only after it completes.
		yield return RsUtil.StartCoroutineSafe(this, RunLittle());

		if (IsNewAPI())
		{
			isAttackSceduled = false;
			AddLogForIlligalTurn("co_OnCloseGetItemDialog");
			NextTurn();
		}
		else
		{
			// APを使い切っているならば、もう進まさない.
			if (CardObject.EventAction.nextTurnNoStamina == 1)
			{
				// ここの処理で完結する。
				QuestDebugLog("===== >@>@>@>@> nextTurnNoStamina");
				AddLogForIlligalTurn("");
				APEmpty();
				// This branch does not call NextTurn; it only holds until AP recovery is flagged.
				while (!m_isAPRecovery)
				{
					yield return null;
				}
			}
			else
			{
				QuestDebugLog("=====getItemDialog3");
				isAttackSceduled = false;
				AddLogForIlligalTurn("");
				NextTurn();
			}
		}
	}
	/// <summary>
	/// Marks the opened card object as dead and then opens the item dialog.
	/// </summary>
	public void CardOpen(QuestCard card)
	{
		AddLogForIlligalTurn("CardOpen");
		card.SetDie();
		OpenGetItemDialog();
	}




	/// <summary>
	/// Starts the clear sequence without waiting for it. Its end is signalled through
	/// isFinishWinPause, which EndNormalQuestClearAnim polls.
	/// </summary>
	private void ClearQuest()
	{
		RsUtil.StartCoroutineSafe(this, co_NormalQuestClear());
	}
	/// <summary>
	/// Settles the character, frames the clear view with both cameras, hides the quest UI, plays
	/// the clear effect and the win animation, and finally sets isFinishWinPause. For WORLD quests
	/// it also decides m_nextStatus before the clear effect is started with it.
	/// </summary>
	private IEnumerator co_NormalQuestClear()
	{
		// On the new API path, only a boss battle has to wait for the boss attack to end before
		// idling. The old path idles unless the next status is OPEN_MISSION, in which case the
		// character's state is left as it is.
		if (IsNewAPI())
		{
			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
			{
				while (MyCharacter.IsBossAttacking)
				{
					yield return null;
				}
				MyCharacter.SetIdle();
			}
		}
		else
		{
			if (m_nextStatus != uQuestMissionClearData.eNextStatus.OPEN_MISSION)
			{
				MyCharacter.SetIdle();
			}
		}
		// Waits until the character stops running, then sets IsNeverRun before any camera move
		// starts.
		while (MyCharacter.IsRun())
		{
			yield return null;
		}
		MyCharacter.IsNeverRun = true;
		// The main and background cameras get the same Clear preset view, distance and angle, so
		// they move in step. The view eases over 0.75 seconds, and the distance and angle ease
		// over 1 second.
		CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Clear), 0.75f, 0f, iTween.EaseType.easeOutExpo);
		BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Clear), 0.75f, 0f, iTween.EaseType.easeOutExpo);
		CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
		BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
		CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
		BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
		iTween.MoveTo(ObjectCameraPosition, iTween.Hash(new object[]
		{
			"name",
			"MoveToCamPosition",
			"position",
			new Vector3(0f, 5f),
			"islocal",
			true,
			"time",
			1f,
			"easeType",
			iTween.EaseType.easeOutExpo
		}));
		LogHelper.LogWarning("### MyChara => " + MyCharacter.transform.position.x);
		// The camera root follows the character's current x in world space (islocal false), while
		// ObjectCameraPosition above moves in local space.
		iTween.MoveTo(ObjectCameraRoot, iTween.Hash(new object[]
		{
			"name",
			"MoveToCamRoot",
			"position",
			new Vector3(MyCharacter.transform.position.x, 4f),
			"islocal",
			false,
			"time",
			1f,
			"easeType",
			iTween.EaseType.easeOutExpo
		}));
		// The two waits total about half a second: the UI is hidden partway through the one-second
		// camera ease, and the rest of the wait runs before the clear effect starts.
		yield return new WaitForSeconds(0.2f);
		uiQuest.HideUI(true, true, true);
		yield return new WaitForSeconds(0.3001f);
		// The flag is cleared here and set only at the end, so EndNormalQuestClearAnim waits for
		// this whole sequence.
		isFinishWinPause = false;
		if (questType == QUEST_TYPE.WORLD)
		{
			// For a boss battle with a reward list, the last stage gives AREA_BOSSBATTLE, and
			// otherwise a stage reward list gives STAGE_BOSSBATTLE. With neither, m_nextStatus
			// keeps whatever value it already had.
			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
			{
				if (m_questExecutionData.rewardList != null)
				{
					if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId))
					{
						m_nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
					}
					else if (m_questExecutionData.rewardList.questRewardList != null)
					{
						m_nextStatus = uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE;
					}
				}
			}
			else if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
			{
				m_nextStatus = uQuestMissionClearData.eNextStatus.OPEN_MISSION;
			}
			uiQuest.StartQuestClearEffect(m_nextStatus);
			yield return new WaitForSeconds(1f);
			yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
		}
		else
		{
			// Outside WORLD quests m_nextStatus is read as already set, and the level-up animation
			// plays first only for an area boss.
			if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE)
			{
				yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimatonLevelUp());
			}
			uiQuest.StartQuestClearEffect(m_nextStatus);
			// Non-story quests wait 1 second before the win animation. Story quests wait 3 seconds
			// and, after a boss clear, play a sound chosen by the area's asset symbol; the first
			// sound is kept when the symbol matches neither case.
			if (questType != QUEST_TYPE.STORY)
			{
				yield return new WaitForSeconds(1f);
				yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
			}
			else
			{
				yield return new WaitForSeconds(3f);
				if (IsBossClear)
				{
					int areaId = masterDataManager.questWork.SelectAreaId;
					SoundManager.SE_ID seId = SoundManager.SE_ID._se_quest_sakura_kime;
					string assetSymbol = UIStory.GetAssetSymbol(areaId);
					switch (assetSymbol)
					{
						case "Sakura":
							seId = SoundManager.SE_ID._se_quest_sakura_kime;
							break;
						case "Guy":
							seId = SoundManager.SE_ID._se_quest_gai_kime;
							break;
					}
					SoundManager.SePlay(seId, 1f);
				}
				yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
			}
		}
		isFinishWinPause = true;
		yield break;
	}

	/// <summary>
	/// Does nothing when AddCostNum is 0 or less. Otherwise it shows the reward dialog with the
	/// deck costs before and after, where after is before plus the attack or defence addition. It
	/// then blocks until the dialog's callback sets isFinish. Example: a max attack cost of 20 with
	/// addCostAttackNum 3 shows 20 rising to 23.
	/// </summary>
	private IEnumerator CostReward()
	{
		if (AddCostNum <= 0)
		{
			yield break;
		}
		bool isFinish = false;
		UIDialogCommonReward _dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");
		_dialog.DirectTitle = "クエストCLEAR!!";
		_dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Cost;
		_dialog.WeaponBeforeCost = _attackDeckMaxCost;
		_dialog.ArmorBeforeCost = _defenseDeckMaxCost;
		_dialog.WeaponAfterCost = _dialog.WeaponBeforeCost + addCostAttackNum;
		_dialog.ArmorAfterCost = _dialog.ArmorBeforeCost + addCostDefenseNum;
		_dialog.SetAssetValues(masterDataManager.eAssetCategory.DECK_COST, 1, AddCostNum);
		_dialog.Callback = delegate ()
		{
			isFinish = true;
		};
		while (!isFinish)
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Sets the clear flags and the clearTypeForBattleManager value that EndNormalQuestClearAnim
	/// and EndNormalQuestClearPostProc branch on. It starts from NONE, so a case that matches
	/// nothing leaves NONE. WORLD quests decide from the execution data's action type and reward
	/// list, and other quest types decide from questType and m_nextStatus.
	/// </summary>
	private IEnumerator co_ClearReward()
	{
		QuestDebugLog(">@>@>@>@> co_ClearReward -> m_nextStatus : " + m_nextStatus);
		clearTypeForBattleManager = CLEAR_TYPE.NONE;
		if (questType == QUEST_TYPE.WORLD)
		{
			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
			{
				IsMissionClear = true;
				clearTypeForBattleManager = CLEAR_TYPE.NORMAL;
				yield break;
			}
			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
			{
				IsAreaClear = false;
				IsStageClear = false;
				if (m_questExecutionData.rewardList != null)
				{
					if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId))
					{
						IsAreaClear = true;
						QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsAreaClear");
					}
					else if (m_questExecutionData.rewardList.questRewardList != null)
					{
						IsStageClear = true;
						QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsStageClear");
					}
				}
				int clearType = 0;
				string questName = string.Empty;
				if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId))
				{
					clearType = 2;
					questName = masterDataManager.questWork.SelectAreaName;
				}
				else
				{
					clearType = 1;
					questName = masterDataManager.questWork.SelectStageName;
				}
				// Only the first area reward decides the clear type. A null first entry leaves
				// clearTypeForBattleManager at NONE.
				if (IsAreaClear)
				{
					uQuestRewardListData reward = m_questExecutionData.rewardList.areaRewardList[0];
					if (reward != null)
					{
						// The JOB category leads to job acquisition and ABILITY to material
						// acquisition; other rewards are a plain area clear.
						if (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.JOB)
						{
							clearTypeForBattleManager = CLEAR_TYPE.JOB;
							// The job list is fetched before IsGoJobGet and the open job id are
							// set, so those two values are written only after that call's
							// coroutine completes.
							yield return AccessJobList();
							IsGoJobGet = true;
							masterDataManager.questWork.SelectOpenJobId = reward.assetValue;
							yield break;
						}
						if (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.ABILITY)
						{
							clearTypeForBattleManager = CLEAR_TYPE.MATERIAL;
							IsGoMaterialGet = true;
							 yield break;
						}
						clearTypeForBattleManager = CLEAR_TYPE.AREA;
						yield break;
					}
					yield break;
				}
				// A boss battle that is not an area clear, including one with no reward list,
				// counts as a STAGE clear.
				clearTypeForBattleManager = CLEAR_TYPE.STAGE;
				yield break;
			}
		}
		else
		{
			// FULLMOON gets its own clear type. ERRAND and DOOR only set IsStageClear and leave
			// the type at NONE, so neither EndNormalQuestClearAnim nor EndNormalQuestClearPostProc
			// acts on them.
			if (questType == QUEST_TYPE.FULLMOON)
			{
				clearTypeForBattleManager = CLEAR_TYPE.FULLMOON;
				yield break;
			}
			if (questType == QUEST_TYPE.ERRAND)
			{
				IsStageClear = true;
				yield break;
			}
			if (questType == QUEST_TYPE.DOOR)
			{
				IsStageClear = true;
				yield break;
			}
			if (m_nextStatus == uQuestMissionClearData.eNextStatus.OPEN_MISSION)
			{
				IsMissionClear = true;
				clearTypeForBattleManager = CLEAR_TYPE.NORMAL;
				yield break;
			}
			if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE || m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE)
			{
				if (questType == QUEST_TYPE.WORLD)
				{
					if (masterDataManager.Instance.QuestBossBattleResult.worldClearFlg != 0)
					{
						IsWorldClear = true;
						QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsWorldClear");
					}
					else if (masterDataManager.Instance.QuestBossBattleResult.areaClearFlg != 0)
					{
						IsAreaClear = true;
						QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsAreaClear");
					}
					else
					{
						IsStageClear = true;
						QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsStageClear");
					}
					string _area_name = masterDataManager.Instance.GetQuestAreaData(masterDataManager.questWork.SelectAreaId).Name;
					string _stage_name = masterDataManager.Instance.GetQuestStageData(masterDataManager.questWork.SelectStageId).Name;
					string _quest_name = masterDataManager.Instance.GetQuestMissionData(masterDataManager.questWork.SelectMissionId).Name;
					int _priority = masterDataManager.Instance.GetQuestStageData(masterDataManager.questWork.SelectStageId).Priority;
					int clearType = 0;
					string questName = string.Empty;
					if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE)
					{
						clearType = 2;
						questName = _area_name;
					}
					else if (m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE)
					{
						clearType = 1;
						questName = "クエスト" + _quest_name;
					}
					else
					{
						clearType = 0;
						questName = "クエスト" + _quest_name;
					}
					if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE)
					{
						QuestAreaClearRewardData master = masterDataManager.Instance.GetQuestAreaClearRewardData(masterDataManager.questWork.SelectAreaId);
						if (master != null)
						{
							if (master.AssetCategoryId == masterDataManager.eAssetCategory.JOB)
							{
								clearTypeForBattleManager = CLEAR_TYPE.JOB;
								yield return AccessJobList();
								IsGoJobGet = true;
								masterDataManager.questWork.SelectOpenJobId = master.AssetValue;
								yield break;
							}
							if (master.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY)
							{
								clearTypeForBattleManager = CLEAR_TYPE.MATERIAL;
								IsGoMaterialGet = true;
								yield break;
							}
							clearTypeForBattleManager = CLEAR_TYPE.AREA;
							yield break;
						}
						yield break;
					}
					clearTypeForBattleManager = CLEAR_TYPE.STAGE;
					yield break;
				}
				else if (questType == QUEST_TYPE.STORY)
				{
					// A story quest that reaches a boss-battle status is classed as STORY, which
					// needs no further handling in EndNormalQuestClearAnim.
					clearTypeForBattleManager = CLEAR_TYPE.STORY;
					yield break;
				}
			}
		}
		yield break;
	}
	/// <summary>
	/// Waits for co_NormalQuestClear to raise isFinishWinPause, then lets co_ClearReward pick the
	/// clear type. For JOB and MATERIAL it removes all dialogs; for STAGE or AREA it calls
	/// StartWorldOp, but only when IsWorldClear is set.
	/// </summary>
	public IEnumerator EndNormalQuestClearAnim()
	{
		QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> " + m_nextStatus);
		while (!isFinishWinPause)
		{
			yield return null;
		}
		// Reset so that a later call waits for the next clear sequence instead of passing straight
		// through.
		isFinishWinPause = false;
		yield return RsUtil.StartCoroutineSafe(this, co_ClearReward());
		switch (clearTypeForBattleManager)
		{
			case CLEAR_TYPE.NORMAL:
			case CLEAR_TYPE.STORY:
				break;
			case CLEAR_TYPE.JOB:
			case CLEAR_TYPE.MATERIAL:
				RsGUIManager.RemoveDialogAll(true);
				break;
			case CLEAR_TYPE.STAGE:
			case CLEAR_TYPE.AREA:
				if (IsWorldClear)
				{
					StartWorldOp();
				}
				break;
		}
		yield break;
	}
	/// <summary>
	/// Returns true only for FULLMOON, after removing all dialogs and starting FullMoonSelect.
	/// Every other type, including NONE, returns false.
	/// </summary>
	public bool EndNormalQuestClearPostProc()
	{
		switch (clearTypeForBattleManager)
		{
			case CLEAR_TYPE.NORMAL:
				break;
			case CLEAR_TYPE.STORY:
				break;
			case CLEAR_TYPE.JOB:
				break;
			case CLEAR_TYPE.MATERIAL:
				break;
			case CLEAR_TYPE.AREA:
				break;
			case CLEAR_TYPE.STAGE:
				break;
			case CLEAR_TYPE.FULLMOON:
				RsGUIManager.RemoveDialogAll(true);
				FullMoonSelect();
				return true;
			default:
				return false;
		}
		return false;
	}
	public void DoorFind(QuestErrandRodori errand)
	{
		errand.SetDie();
	}
	/// <summary>
	/// Adds the same points to both the buffer and the UI total. SetStateDoorPt zeroes only the
	/// buffer after a points request and leaves the UI total unchanged.
	/// </summary>
	public void AddDoorPointTmp(int addPoint)
	{
		masterDataManager.questWork.DoorPointTmpBuffer += addPoint;
		masterDataManager.questWork.DoorPointTmpUIPoint += addPoint;
	}
	/// <summary>
	/// Counts cleared door steps as the length of the step list, minus one when the last step is
	/// not yet cleared. Example: three steps where the last has is_clear 0 gives 2, and with it set
	/// gives 3. A missing or empty list gives 0.
	/// </summary>
	public int GetCurrentDoorQuestClearCnt()
	{
		if (masterDataManager.Instance.DoorQuestDataStepJson != null)
		{
			if (masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count > 0)
			{
				uDoorQuestDataStepJsonDataList lastStep = masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList[masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1];
				if (lastStep.is_clear == 0)
				{
					return masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1;
				}
				return masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count;
			}
		}
		return 0;
	}
	/// <summary>
	/// Switches to CLEAR and brings in the door, initialising it the first time and resetting it
	/// after that. It then shows the exclamation animation by the character, slides the door to x
	/// 8, handles the challenge or result dialog and reports the outcome before ExitQuest.
	/// </summary>
	private IEnumerator SetStateDoorPt()
	{
		QuestDebugLog("### SetStateErrandAppear - m_CurrentTurn : " + m_CurrentTurn);
		questState = QUEST_STATE.CLEAR;
		ErrandObjectDoor.transform.parent.gameObject.SetActive(true);
		if (!ErrandObjectDoor.isInit)
		{
			yield return RsUtil.StartCoroutineSafe(this, ErrandObjectDoor.Init());
		}
		else
		{
			ErrandObjectDoor.Reset();
		}
		MyCharacter.SetIdle();
		yield return null;
		ErrandObjectEffect.SetActivate(true);
		yield return new WaitForSeconds(0.5f);
		MyCharacter.SetIdleBattle2();
		GameObject exclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);
		Vector3 _pos = exclamation.transform.position;
		// Maps the character's world position through the battle camera to screen space and then
		// into UI world space. The exclamation's x lines up with the character plus a 0.02 offset,
		// while its y keeps the created UI's position.
		Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
		Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos, null);
		_pos.x = worldPos.x + 0.02f;
		exclamation.transform.position = _pos;
		yield return new WaitForSeconds(1f);
		MyCharacter.SetRun(true);
		bool _isEndrun = false;
		_pos = ErrandObjectDoor.transform.localPosition;
		_pos.x = 8f;
		ErrandObjectDoor.DoMove(_pos, 1.2f, 0f, true, delegate
		{
			_isEndrun = true;
			LogHelper.Log("### SetStateErrandAppear - DoMove End");
		}, iTween.EaseType.spring);
		// Only DoMove's completion callback ends this wait.
		while (!_isEndrun)
		{
			yield return null;
		}
		MyCharacter.SetIdle();
		yield return new WaitForSeconds(0.5f);
		bool isWait = true;
		// While the cleared count plus one is under 4, the player chooses through the challenge
		// dialog. Otherwise the result dialog is shown directly with result 3, and the points are
		// sent as a door clear or retire. Example: 2 cleared gives challenge number 3, while 3
		// cleared skips the choice.
		if (GetCurrentDoorQuestClearCnt() + 1 < 4)
		{
			int doorResult = 0;
			UIDialogDoorChallenge challenge = RsGUIManager.ReqDialog<UIDialogDoorChallenge>("Door/UIDialogDoorChallenge");
			challenge.SetChallengeNum(GetCurrentDoorQuestClearCnt() + 1);
			challenge.SetPointTmp(masterDataManager.questWork.DoorPointTmpUIPoint);
			// Choice 0 reports the challenge number and later calls AccessDoorClear. Choice 1
			// sends a failure, and any other value sends a clear or retire. Only the points path
			// zeroes DoorPointTmpBuffer.
			challenge.SetSelectDoorCallback(delegate (int x)
			{
				doorResult = x;
				UIDialogDoorChallengeResult resultDialog = RsGUIManager.ReqDialog<UIDialogDoorChallengeResult>("Door/UIDialogDoorChallengeResult");
				resultDialog.callBack = delegate
				{
					isWait = false;
				};
				if (x == 0)
				{
					resultDialog.SetResult(x, GetCurrentDoorQuestClearCnt() + 1, 0);
				}
				else
				{
					resultDialog.SetResult(x, masterDataManager.questWork.DoorPointTmpUIPoint, masterDataManager.Instance.DoorQuest.worldStatus.point);
				}
			});
			// isWait is cleared only by the result dialog's callback, and that dialog exists only
			// after a door has been chosen.
			while (isWait)
			{
				yield return null;
			}
			if (doorResult == 0)
			{
				yield return AccessDoorClear();
				LogHelper.LogWarning("===============  doorResutl = 0");
			}
			else
			{
				if (doorResult == 1)
				{
					LogHelper.LogWarning("===============  doorResutl = 1");
					yield return AccessDoorPt(eDOOR_POINT_RESULT.FILURE);
				}
				else
				{
					LogHelper.LogWarning("===============  doorResutl = " + doorResult);
					yield return AccessDoorPt(eDOOR_POINT_RESULT.DOORCLEAR_OR_RETIRE);
				}
				masterDataManager.questWork.DoorPointTmpBuffer = 0;
			}
		}
		else
		{
			UIDialogDoorChallengeResult dialog = RsGUIManager.ReqDialog<UIDialogDoorChallengeResult>("Door/UIDialogDoorChallengeResult");
			dialog.callBack = delegate
			{
				isWait = false;
			};
			dialog.SetResult(3, masterDataManager.questWork.DoorPointTmpUIPoint, masterDataManager.Instance.DoorQuest.worldStatus.point);
			while (isWait)
			{
				yield return null;
			}
			yield return AccessDoorPt(eDOOR_POINT_RESULT.DOORCLEAR_OR_RETIRE);
			masterDataManager.questWork.DoorPointTmpBuffer = 0;
		}
		ExitQuest();
		yield break;
	}
	/// <summary>
	/// Rebuilds the spawnable enemy ids and their experience ranges for questId from the master
	/// enemy groups. Groups whose enemy is missing from the master enemy list are skipped. An enemy
	/// listed in several groups is added to the id list again, which weights it more in
	/// SearchEnemyId's random pick, while its range entries are simply overwritten.
	/// </summary>
	private void SetupExpList(int questId)
	{
		EnemyIdExpMinList = new Dictionary<int, int>();
		EnemyIdExpMaxList = new Dictionary<int, int>();
		enemyIdEnableAppear = new List<int>();
		List<EnemyGroupData> enemyGroups = masterDataManager.Instance.MasterEnemyGroupList.FindAll((EnemyGroupData x) => x.WorldQuestId == questId);
        {
			foreach (EnemyGroupData enemyGroup in enemyGroups)
			{
				EnemyData enemyData = masterDataManager.Instance.MasterEnemyList.Find((EnemyData x) => x.EnemyId == enemyGroup.EnemyId);
				if (enemyData != null)
				{
					enemyIdEnableAppear.Add(enemyData.EnemyId);
					EnemyIdExpMinList[enemyData.EnemyId] = enemyData.ExpRangeMin;
					EnemyIdExpMaxList[enemyData.EnemyId] = enemyData.ExpRangeMax;
				}
			}
        }
    }
	/// <summary>
	/// Picks uniformly among the enemies whose inclusive range from min to max contains exp; a
	/// missing range entry counts as 0. Example: ranges 0 to 10 and 5 to 20 with exp 7 make both
	/// ids candidates. With exp 25 neither matches, so any spawnable id is picked at random.
	/// </summary>
	public int SearchEnemyId(int exp)
	{
		List<int> candidates = new List<int>();
		foreach (int enemyId in enemyIdEnableAppear)
		{
			int expMin = 0;
			int expMax = 0;
			if (EnemyIdExpMinList.ContainsKey(enemyId))
			{
				expMin = EnemyIdExpMinList[enemyId];
			}
			if (EnemyIdExpMaxList.ContainsKey(enemyId))
			{
				expMax = EnemyIdExpMaxList[enemyId];
			}
			Debug.LogWarning("SearchEnemyId : enemyId = " + enemyId + ", expMin = " + expMin + ", expMax = " + expMax);
			if (expMin <= exp && exp <= expMax)
			{
				candidates.Add(enemyId);
			}
		}
		if (candidates.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, candidates.Count);
			return candidates[index];
		}
		Debug.LogWarning("no equal enemy id, exp = " + exp);
		int fallbackIndex = UnityEngine.Random.Range(0, enemyIdEnableAppear.Count);
		if (fallbackIndex >= 0 && fallbackIndex < enemyIdEnableAppear.Count)
		{
			return enemyIdEnableAppear[fallbackIndex];
		}
		return enemyIdEnableAppear[0];
	}

	public QuestEnemy GetEnemyCurrent()
	{
		return EnemyCurrent;
	}
	/// <summary>
	/// Picks and shows the enemy for m_CurrentTurn, sets it as TurnObjectCurrent and updates
	/// isQuestFinishFlag. The new API path picks by the step's baseExp, or a fixed id for extra
	/// steps, and pools each id in up to MAX_ENEMY_POP_LOOP_COUNT slots. The old path takes the id
	/// straight from the turn data and pools one instance per id.
	/// </summary>
	private IEnumerator PopEnemy()
	{
		if (IsNewAPI())
		{
			LogHelper.Log("dev_log @@@@@ m_CurrentTurn : " + m_CurrentTurn);
			uQuestActionStepListData step = m_questExecutionData.stepList[m_CurrentTurn];
			int enemyId = 0;
			int exp = m_questExecutionData.stepList[m_CurrentTurn].exp;
			int baseExp = step.baseExp;
			if (step.extra > 0)
			{
				enemyId = 9997;
			}
			else
			{
				enemyId = SearchEnemyId(baseExp);
			}
			int loopCount = 0;
			if (dicEnemyPopLoopCount.ContainsKey(enemyId))
			{
				loopCount = dicEnemyPopLoopCount[enemyId];
			}
			else
			{
				// Registers the id with a count of 0 so that the increments below can read it.
				dicEnemyPopLoopCount[enemyId] = loopCount;
			}
			// 敵のIDにループ回数×100000を足して1つのキーにしている
			int enemyPoolKeyId = enemyId + loopCount * 100000;
			// Example: if MAX_ENEMY_POP_LOOP_COUNT were 3, id 12 would use keys 12, 100012 and
			// 200012 in turn and then reuse 12. An existing instance is reactivated and reset
			// rather than initialised again.
			if (EnemyPoolList.ContainsKey(enemyPoolKeyId))
			{
				EnemyCurrent = EnemyPoolList[enemyPoolKeyId];
				EnemyCurrent.gameObject.SetActive(true);
				EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;
				EnemyCurrent.Reset();
				// The loop count advances on every pop, so the next pop of the same id takes
				// the following slot and wraps to 0 at MAX_ENEMY_POP_LOOP_COUNT.
				dicEnemyPopLoopCount[enemyId] = (dicEnemyPopLoopCount[enemyId] + 1) % MAX_ENEMY_POP_LOOP_COUNT;
			}
			else
			{
				// A fresh enemy also advances the loop count for its id, so the next pop of
				// that id takes the following slot instead of this instance.
				EnemyCurrent = Instantiate<QuestEnemy>(EnemyPopBase);
				EnemyCurrent.gameObject.SetActive(true);
				EnemyCurrent.transform.SetParent(EnemyParent, false);
				EnemyCurrent.name = "Enemy_" + enemyId + "_" + loopCount.ToString();
				EnemyCurrent.EnemyId = enemyId;
				EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;
				yield return RsUtil.StartCoroutineSafe(this, EnemyCurrent.Init());
				EnemyPoolList.Add(enemyPoolKeyId, EnemyCurrent);
				dicEnemyPopLoopCount[enemyId] = (dicEnemyPopLoopCount[enemyId] + 1) % MAX_ENEMY_POP_LOOP_COUNT;
			}
			// Experience, mana and extra are written from the step on every pop, pooled or new, so
			// a reused instance does not keep earlier values for them.
			EnemyCurrent.Exp = exp;
			EnemyCurrent.Mana = m_questExecutionData.stepList[m_CurrentTurn].money;
			EnemyCurrent.Extra = m_questExecutionData.stepList[m_CurrentTurn].extra;
			// AdjustPopX is written only for near or far jobs; in any other case a reused instance
			// keeps whatever value it had.
			if (MyCharacter.JobAvatar.IsNear)
			{
				EnemyCurrent.AdjustPopX = MyCharacter.NearEnemyAdjustPopX;
			}
			else if (MyCharacter.JobAvatar.IsFar)
			{
				EnemyCurrent.AdjustPopX = MyCharacter.FarEnemyAdjustPopX;
			}
		}
		else
		{
			if (EnemyPoolList.ContainsKey(questMissionStartData.turn[m_CurrentTurn].enemy))
			{
				EnemyCurrent = EnemyPoolList[questMissionStartData.turn[m_CurrentTurn].enemy];
				EnemyCurrent.gameObject.SetActive(true);
				EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;
				EnemyCurrent.Reset();
			}
			else
			{
				EnemyCurrent = UnityEngine.Object.Instantiate<QuestEnemy>(EnemyPopBase);
				EnemyCurrent.gameObject.SetActive(true);
				EnemyCurrent.transform.SetParent(EnemyParent, false);
				EnemyCurrent.name = "Enemy_" + questMissionStartData.turn[m_CurrentTurn].enemy;
				EnemyCurrent.EnemyId = questMissionStartData.turn[m_CurrentTurn].enemy;
				EnemyCurrent.IsFirst = MyCharacter.IsFirstAttack;
				// Init is waited on before the instance is pooled, so a pooled enemy has finished
				// initialising.
				yield return RsUtil.StartCoroutineSafe(this, EnemyCurrent.Init());
				EnemyPoolList.Add(questMissionStartData.turn[m_CurrentTurn].enemy, EnemyCurrent);
			}
			EnemyCurrent.Exp = questMissionStartData.turn[m_CurrentTurn].exp;
			EnemyCurrent.Mana = questMissionStartData.turn[m_CurrentTurn].money;
			EnemyCurrent.Extra = 0;
			if (MyCharacter.JobAvatar.IsNear)
			{
				EnemyCurrent.AdjustPopX = MyCharacter.NearEnemyAdjustPopX;
			}
			else if (MyCharacter.JobAvatar.IsFar)
			{
				EnemyCurrent.AdjustPopX = MyCharacter.FarEnemyAdjustPopX;
			}
		}
		// CheckFinishMotion is evaluated only after the current enemy is ready.
		TurnObjectCurrent = EnemyCurrent;
		isQuestFinishFlag = CheckFinishMotion();
	}
	/// <summary>
	/// Destroys every pooled enemy GameObject and empties the pool. dicEnemyPopLoopCount is left as
	/// it is, so later pops on the new path continue from the stored slot numbers.
	/// </summary>
	private void DestoryEnemy()
	{
		foreach (KeyValuePair<int, QuestEnemy> keyValuePair in EnemyPoolList)
		{
			UnityEngine.Object.Destroy(keyValuePair.Value.gameObject);
		}
		EnemyPoolList.Clear();
	}
}
