/*
 * Sends quest-progress saves to the server for a rare raid appearing, an errand door find and a
 * mine time-over, picking the request class by questType and batching each with follow-up refresh
 * requests through APIAgent.AccessHidden. It also answers the battle's state queries (boss HP,
 * boss battle, job attack range, auto attack) and checks event end times against server time. It
 * runs the AP-empty recovery flow, which re-requests the emulation and advances the turn, and sets
 * up the Avalon War enemy and card select. The access methods read m_questExecutionData, which
 * SetExecData picks by questType, and send m_CurrentTurn plus one as the step count. A turn log
 * records frame, turn and caller, but only after ClearLogForIlligalTurn has created its buffer and
 * between StartAddLogForIlligalTurn and StopAddLogForIlligalTurn.
 */
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CHOPIN;
using CHOPIN.Log;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// Builds and sends the rare-raid-appear save for six quest types, returning the running
	/// coroutine, or null for any other type. Every branch sends the same batch: the type-specific
	/// save request, then raid boss list, user status, raid boss occurrence and server time. Raid
	/// id and level come from action[0], so the execution data must hold at least one action.
	/// Failures go to OnError_QuestExecuteSave.
	/// </summary>
	private Coroutine AccessRareRaid()
	{
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
		{
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestWorldQuestSaveRareRaidAppear request = new APIRequestWorldQuestSaveRareRaidAppear();
			// SetRequestSaveBase fills the shared save fields (quest data, action type, turn)
			// before the raid-specific id and level are set on top.
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
			request.SetRaidId(m_questExecutionData.action[0].raidBossId);
			request.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			requests.Add(request);
			requests.Add(new APIRequestRaidbossList());
			requests.Add(new APIRequestUserStatus());
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(requests, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.JOKERHOUSE:
		{
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestJokerQuestSaveRareRaidAppear request = new APIRequestJokerQuestSaveRareRaidAppear();
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
			request.SetRaidId(m_questExecutionData.action[0].raidBossId);
			request.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			requests.Add(request);
			requests.Add(new APIRequestRaidbossList());
			requests.Add(new APIRequestUserStatus());
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(requests, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.FULLMOON:
		{
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestFullMoonQuestSaveRareRaidAppear request = new APIRequestFullMoonQuestSaveRareRaidAppear();
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
			request.SetRaidId(m_questExecutionData.action[0].raidBossId);
			request.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			requests.Add(request);
			requests.Add(new APIRequestRaidbossList());
			requests.Add(new APIRequestUserStatus());
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(requests, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.AVALON_WAR:
		{
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestAvalonWarSaveRareRaidAppear request = new APIRequestAvalonWarSaveRareRaidAppear();
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
			request.SetRaidId(m_questExecutionData.action[0].raidBossId);
			request.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			requests.Add(request);
			requests.Add(new APIRequestRaidbossList());
			requests.Add(new APIRequestUserStatus());
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(requests, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.ERRAND:
		{
			// The errand type uses its own request class, but it is filled the same way as the
			// other branches.
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestErrandRodoriQuestRareRaid request = new APIRequestErrandRodoriQuestRareRaid();
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
			request.SetRaidId(m_questExecutionData.action[0].raidBossId);
			request.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			requests.Add(request);
			requests.Add(new APIRequestRaidbossList());
			requests.Add(new APIRequestUserStatus());
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(requests, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.MINE_BEFORE:
		{
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestMineBeforeQuestSaveRareRaidAppear request = new APIRequestMineBeforeQuestSaveRareRaidAppear();
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
			request.SetRaidId(m_questExecutionData.action[0].raidBossId);
			request.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			requests.Add(request);
			requests.Add(new APIRequestRaidbossList());
			requests.Add(new APIRequestUserStatus());
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(requests, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecuteSave);
		}
		default:
			return null;
		}
	}

	/// <summary>
	/// Sends the errand door-find save, which is only supported for ERRAND; other types get null.
	/// Unlike the rare raid path, the fields are copied straight from the execution data, and
	/// failures go to OnError_QuestExecute rather than the save error handler.
	/// </summary>
	private Coroutine AccessSubSpaceAppear()
	{
		switch (questType)
		{
		case QUEST_TYPE.ERRAND:
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestErrandRodoriQuestFindDoor request = new APIRequestErrandRodoriQuestFindDoor();
			// The full stepList is sent, while stepCount is the current turn plus one, so on turn
			// 4 the server is told 5 steps were taken.
			request.stepList = m_questExecutionData.stepList;
			request.questId = m_questExecutionData.questId;
			request.actionType = (int)m_questExecutionData.actionType;
			request.stepCount = m_CurrentTurn + 1;
			request.hash = m_questExecutionData.hash;
			list.Add(request);
			list.Add(new APIRequestUserStatus());
			list.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden(list, delegate(APIResponseBase res)
			{
			}, OnError_QuestExecute);
		}
		default:
			return null;
		}
	}

	/// <summary>
	/// Sends the mine time-over save together with refreshed mine, user, item, card and time data,
	/// and only does so for MINE.
	/// </summary>
	private Coroutine AccessTimeOver()
	{
		switch (questType)
		{
		case QUEST_TYPE.MINE:
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			list.Add(MineTimeOverRequest());
			list.Add(new APIRequestMineQuestList());
			list.Add(new APIRequestUserStatus());
			list.Add(new APIRequestItemList());
			list.Add(new APIRequestCardList());
			list.Add(new APIRequestCardGetNum());
			list.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate
			{
				// The locally saved mine reward list is cleared and persisted only after the batch
				// succeeds, so a failed send leaves the rewards stored for a later attempt.
				RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
				RsSingleton<SaveDataManager>.Instance.Save();
			}, OnError_QuestExecuteSave);
		}
		default:
			return null;
		}
	}

	/// <summary>
	/// Builds the mine time-over save from the locally saved reward list and the steps taken so
	/// far. Steps are copied in order up to and including index m_CurrentTurn. For example, with
	/// m_CurrentTurn 2 the steps at indexes 0, 1 and 2 are sent with stepCount 3. If stepList is
	/// shorter, all of it is sent.
	/// </summary>
	public APIRequestBase MineTimeOverRequest()
	{
		APIRequestMineQuestSaveTimeOver request = new APIRequestMineQuestSaveTimeOver();
		request.SetRewardList(RsSingleton<SaveDataManager>.Instance.MineGetRewardList);
		request.questId = m_questExecutionData.questId;
		request.actionType = (int)BattleManagerApi.ACTION_TYPE.TIME_OVER;
		request.stepCount = m_CurrentTurn + 1;
		request.hash = m_questExecutionData.hash;
		int stepIndex = 0;
		List<uQuestActionStepListData> list = new List<uQuestActionStepListData>();
		foreach (uQuestActionStepListData step in m_questExecutionData.stepList)
		{
			// The loop breaks at the first index past the current turn, so later steps are never
			// copied.
			if (stepIndex <= m_CurrentTurn)
			{
				list.Add(step);
			}
			else
			{
				break;
			}
			stepIndex++;
		}
		request.stepList = list;
		return request;
	}

	public void QuestDebugLog(string str)
	{
		if (IsEnableLog)
		{
			LogHelper.Log("[BM]" + str);
		}
	}

	public void StartAddLogForIlligalTurn()
	{
		isAddLogForIlligalTurn = true;
	}

	public void StopAddLogForIlligalTurn()
	{
		isAddLogForIlligalTurn = false;
	}

	public void AddLogForIlligalTurn(string str = "")
	{
		if (!isAddLogForIlligalTurn || sbLogIlligalTurn == null)
		{
			return;
		}
		// Frame 1 is the caller of this method, not this method itself.
		StackFrame stackFrame = new StackFrame(1, needFileInfo: true);
		if (stackFrame == null)
		{
			return;
		}
		string fileName = stackFrame.GetFileName();
		if (fileName == null)
		{
			return;
		}
		int lastSlash = fileName.LastIndexOf("/");
		// Keeps only the part after the last '/'. With no slash, LastIndexOf gives -1 and
		// Remove(0, 0) leaves the name unchanged.
		fileName = fileName.Remove(0, lastSlash + 1);
		if (str == string.Empty)
		{
			// With no message, the caller's method signature is logged instead.
			str = stackFrame.GetMethod().ToString();
		}
		else
		{
			// Newlines are stripped so each entry stays on one line of the log.
			str = str.Replace("\n", string.Empty);
		}
		sbLogIlligalTurn.AppendLine("[@TurnLog]" + Time.frameCount + "," + m_CurrentTurn + "," + str + " : " + fileName + " : " + stackFrame.GetFileLineNumber());
	}

	public void ClearLogForIlligalTurn()
	{
		// Creates the buffer AddLogForIlligalTurn writes to; until this runs, nothing is logged.
		sbLogIlligalTurn = new StringBuilder();
	}

	public UIScreenQuestBattle UIQuest => uiQuest;

	private int m_CurrentTurn
	{
		get
		{
			return __m_CurrentTurn;
		}
		set
		{
			__m_CurrentTurn = value;
		}
	}

	/// <summary>
	/// True while auto attack mode is on or while an attack is scheduled; OnAPRecoveryUse and
	/// co_OnAPRecoveryUse clear the scheduled flag.
	/// </summary>
	public bool IsAutoAttack => isAutoAttackMode || isAttackSceduled;

	public bool IsAutoAttackMode => isAutoAttackMode;

	/// <summary>
	/// True only when the boss object exists and has exactly 1 HP left; IsBossDeath checks for
	/// exactly 0.
	/// </summary>
	private bool IsBossFinish
	{
		get
		{
			if (BossObject == null)
			{
				return false;
			}
			return BossObject.HP == 1;
		}
	}

	public bool IsCloseShutter => m_isCloseShutter;

	public bool IsBossDeath
	{
		get
		{
			if (BossObject == null)
			{
				return false;
			}
			return BossObject.HP == 0;
		}
	}

	/// <summary>
	/// A boss battle is reported only when the next status is an area or stage boss battle and
	/// IsBossIgnore is not set.
	/// </summary>
	public bool IsBossBattle
	{
		get
		{
			if (IsBossIgnore)
			{
				return false;
			}
			return m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE || m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE;
		}
	}

	public bool isQuestBossAppear
	{
		get
		{
			return _isQuestBossAppear;
		}
		private set
		{
			_isQuestBossAppear = value;
		}
	}

	public QUEST_TYPE questType
	{
		get
		{
			return _questType;
		}
		// Each assignment is also logged as a warning with the new type.
		set
		{
			_questType = value;
			Debug.LogWarning("@@@@@ QUEST_TYPE = " + _questType, false);
		}
	}

	public void DebugLog(string str)
	{
		Debug.LogWarning("@@@[quest] [" + Time.frameCount + " ] : " + str, false);
	}

	public uQuestExecutionDataBase QuestExecutionData => m_questExecutionData;

	public int CurrentTurn => m_CurrentTurn;

	/// <summary>
	/// Points m_questExecutionData at the execution data matching questType, which the access and
	/// turn logic then read. Unlisted types fall back to the world quest data. Avalon War data also
	/// dumps its contents to the log.
	/// </summary>
	private void SetExecData()
	{
		uQuestExecutionDataBase execData;
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
			execData = masterDataManager.Instance.UserWorldQuestExecutionData;
			break;
		case QUEST_TYPE.JOKERHOUSE:
			execData = masterDataManager.Instance.JokerQuestExecutionData;
			break;
		case QUEST_TYPE.FULLMOON:
			execData = masterDataManager.Instance.FullMoonQuestExecutionData;
			break;
		case QUEST_TYPE.MINE:
			execData = masterDataManager.Instance.MineQuestExecutionData;
			break;
		case QUEST_TYPE.MINE_BEFORE:
			execData = masterDataManager.Instance.MineBeforeQuestExecutionData;
			break;
		case QUEST_TYPE.ERRAND:
			execData = masterDataManager.Instance.ErrandRodoriQuestEmulate;
			break;
		case QUEST_TYPE.DOOR:
			execData = masterDataManager.Instance.DoorQuestExecEmulate;
			break;
		case QUEST_TYPE.METAL_RUSH:
			execData = masterDataManager.Instance.MetalRushExecutionData;
			break;
		case QUEST_TYPE.AVALON_WAR:
			execData = masterDataManager.Instance.AvalonWarExecutionData;
			execData.DumpLog();
			break;
		default:
			execData = masterDataManager.Instance.UserWorldQuestExecutionData;
			break;
		}
		LogHelper.Log("### Set QuestExecutionData : <" + execData.GetType().Name + ">");
		m_questExecutionData = execData;
	}

	public uQuestExecutionDataBase GetExecData()
	{
		return m_questExecutionData;
	}

	/// <summary>
	/// Types listed here count their turns against m_questExecutionData.stepCount; any other type,
	/// such as STORY or TUTORIAL, uses questMissionStartData.turn in co_OnAPRecoveryUse.
	/// </summary>
	public bool IsNewAPI()
	{
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
		case QUEST_TYPE.FULLMOON:
		case QUEST_TYPE.JOKERHOUSE:
		case QUEST_TYPE.METAL_RUSH:
		case QUEST_TYPE.ERRAND:
		case QUEST_TYPE.DOOR:
		case QUEST_TYPE.MINE:
		case QUEST_TYPE.MINE_BEFORE:
		case QUEST_TYPE.AVALON_WAR:
			return true;
		default:
			return false;
		}
	}

	public void NoticeHideMyCharacter()
	{
		// The flag is handled on the next Update, not here.
		isHideMyCharacter = true;
	}

	private void Update()
	{
		// The field and the quest UI scroll only while the character runs outside a boss battle;
		// all three objects must exist.
		if (null != m_fieldObj && null != MyCharacter && null != uiQuest)
		{
			m_fieldObj.IsScroll = uiQuest.IsScroll = MyCharacter.IsRun() && !IsBossBattle;
		}
		// The flag set by NoticeHideMyCharacter resumes the character once, unless the battle is
		// finalizing; either way the flag is cleared.
		if (isHideMyCharacter)
		{
			if (!isFinalize)
			{
				MyCharacter.Resume();
			}
			isHideMyCharacter = false;
		}
	}

	private void StartWorldOp()
	{
		ExitQuest();
	}

	private void EndWorldOp()
	{
	}

	public void TurnObjectStopPoint()
	{
		SetStateAppear();
	}

	public void MoveEffectHit(QuestEnemy enemy, QuestEnemy.DAMAGE_MOTION motion)
	{
		// IsDamaged guards each enemy so only its first hit triggers the character's hit reaction.
		if (!enemy.IsDamaged)
		{
			QuestDebugLog(">@>@>@>@> MoveEffectHit enemy name : " + enemy.gameObject.name);
			QuestDebugLog(">@>@>@>@> MoveEffectHit enemy state : " + enemy.state);
			MyCharacter.SetHitAttack(isQuestFinishFlag);
			enemy.IsDamaged = true;
		}
	}

	/// <summary>
	/// Loads the mana drop prefab on first use and keeps it in m_manaDropPrefab for later drops.
	/// Each drop is placed near the boss, offset by a random x between -1 and 2 and a random y
	/// between 1 and 4. BossObject must exist, since both its parent and its position are read.
	/// </summary>
	private IEnumerator co_CreateEffectManaDrop()
	{
		if (m_manaDropPrefab == null)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync("Prefab/Quest/Effect_ManaDrop_Full", delegate(GameObject x)
			{
				m_manaDropPrefab = x;
			});
		}
		GameObject go = UnityEngine.Object.Instantiate(m_manaDropPrefab);
		EffectManaDrop manaDrop = go.GetComponent<EffectManaDrop>();
		manaDrop.transform.SetParent(BossObject.transform.parent, worldPositionStays: false);
		Vector3 _pos = BossObject.transform.position;
		_pos.x += UnityEngine.Random.Range(-1f, 2f);
		_pos.y += UnityEngine.Random.Range(1f, 4f);
		manaDrop.Position = _pos;
		// The drop move starts one frame after the drop is placed.
		yield return null;
		manaDrop.SetDropMove();
	}

	/// <summary>
	/// Plays at most one sub-tutorial talk, checking AFTER_QUEST_MAIN before QUEST_BOSS_FIRST.
	/// Callback runs only after the server reports that tutorial as ended, or at once if neither
	/// tutorial is due.
	/// </summary>
	private void SubTutorialTalk(Action Callback = null)
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData(uiQuest.transform, "evt_talk_tutorial_001");
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_MAIN))
		{
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_QUEST_MAIN_001", delegate
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_MAIN, delegate
				{
					if (Callback != null)
					{
						Callback();
					}
				});
			}, TalkCommand.POSITION.CENTER_BOTTOM);
		}
		else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.QUEST_BOSS_FIRST))
		{
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_QUEST_BOSS_001", delegate
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.QUEST_BOSS_FIRST, delegate
				{
					if (Callback != null)
					{
						Callback();
					}
				});
			}, TalkCommand.POSITION.CENTER_BOTTOM);
		}
		else if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// Picks one of four enemy speed constants by whether the job is far range and whether auto is
	/// on. A missing character or job avatar counts as not far, so the near speeds apply.
	/// </summary>
	public float GetEnemySpeed(bool _isAuto = false)
	{
		float result = 1f;
		if (IsMyCharacterFarRange())
		{
			if (_isAuto)
			{
				result = ENEMY_SPEED_FAR_JOB_AUTO;
			}
			else
			{
				result = ENEMY_SPEED_FAR_JOB;
			}
		}
		else if (_isAuto)
		{
			result = ENEMY_SPEED_NEAR_JOB_AUTO;
		}
		else
		{
			result = ENEMY_SPEED_NEAR_JOB;
		}
		return result;
	}

	[ContextMenu("TestScreenBreak")]
	public void TestScreenBreak()
	{
		RsSingleton<ScreenBreak>.Instance.Play(full: true);
	}

	/// <summary>
	/// Returns true only when the event's end time is at or before the server's current time. For
	/// example, an end of 12:00 checked at 12:01 gives a span of minus one minute, with Days 0, and
	/// the end is earlier, so the result is true. An end three days ahead gives Days 3, so the
	/// result is false. World, story and tutorial quests never end. Types without an end date keep
	/// DateTime.MaxValue and report false.
	/// </summary>
	public bool CheckEventEnd(QUEST_TYPE qType)
	{
		if (qType == QUEST_TYPE.WORLD || qType == QUEST_TYPE.STORY || qType == QUEST_TYPE.TUTORIAL)
		{
			return false;
		}
		DateTime dateTime = DateTime.MaxValue;
		switch (qType)
		{
		case QUEST_TYPE.MINE_BEFORE:
			dateTime = UIMine.GetEndDate();
			break;
		case QUEST_TYPE.MINE:
			dateTime = UIMine.GetMineEndDate();
			break;
		case QUEST_TYPE.JOKERHOUSE:
			dateTime = GetJokerExecEndDate();
			break;
		case QUEST_TYPE.METAL_RUSH:
			dateTime = GetMetalExecEndDate();
			break;
		case QUEST_TYPE.ERRAND:
			dateTime = GetErrandExecEndDate();
			break;
		case QUEST_TYPE.DOOR:
			dateTime = GetDoorExecEndDate();
			break;
		case QUEST_TYPE.FULLMOON:
			dateTime = UIFullMoon.GetEndDate();
			break;
		case QUEST_TYPE.AVALON_WAR:
			dateTime = UIAvalonWar.EndTime;
			break;
		}
		if (dateTime == DateTime.MaxValue)
		{
			return false;
		}
		DateTime nowTime = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
		TimeSpan timeSpan = dateTime - nowTime;
		LogHelper.LogWarning("time check " + nowTime.ToString() + ":" + timeSpan.ToString(), "green");
		if (timeSpan.Days <= 0 && dateTime.CompareTo(nowTime) <= 0)
		{
			return true;
		}
		return false;
	}

	public bool CheckAccessEmulate()
	{
		// When the event has ended, showEventEndDialog is raised as well as returning false; the
		// ended-event dialog's OK handler in co_OnAPRecoveryUse lowers it again.
		bool result = true;
		if (CheckEventEnd(questType))
		{
			result = false;
			showEventEndDialog = true;
		}
		return result;
	}

	public void ExtraChaged(QuestExtra extra)
	{
		AddLogForIlligalTurn();
		OpenExtraAppearDialog();
	}

	public void JokerMotionEnd(QuestExtra extra)
	{
		OpenJokerAppearDialog();
	}

	public void BossDeathEnd(QuestBoss boss)
	{
		// Sets the game back to normal speed once the boss death finishes.
		Time.timeScale = 1f;
	}

	public int GetMana()
	{
		return uiQuest.Mana;
	}

	public void AddMana(int mana)
	{
		uiQuest.Mana += mana;
	}

	/// <summary>
	/// Returns the held count of user item 67 plus the amount added during this battle, for example
	/// 5 held and 3 added gives 8. If the user has no record for that item, the result is 0 even
	/// when medals were added.
	/// </summary>
	public int GetGoldMedal()
	{
		uUserItemListData userItem = masterDataManager.Instance.GetUserItem(67);
		if (userItem == null)
		{
			return 0;
		}
		return userItem.itemLife + addGoldMedal;
	}

	public void AddGoldMedal(int goldMedal)
	{
		addGoldMedal += goldMedal;
	}

	/// <summary>
	/// Starts the run and holds the caller for half a second, when the caller yields this
	/// coroutine.
	/// </summary>
	private IEnumerator RunLittle()
	{
		MyCharacter.SetRun(isInner: true);
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Shared guard for the job checks below; each of them returns false, or NONE, when there is no
	/// character or job avatar.
	/// </summary>
	private bool ValidateJobAvatar()
	{
		if (MyCharacter == null)
		{
			return false;
		}
		if (MyCharacter.JobAvatar == null)
		{
			return false;
		}
		return true;
	}

	public bool IsMyCharacterBomber()
	{
		if (!ValidateJobAvatar())
		{
			return false;
		}
		return MyCharacter.JobAvatar.JobId == JobData.JOB_ID_BOMBER;
	}

	public bool IsMyCharacterMiddleRange()
	{
		if (!ValidateJobAvatar())
		{
			return false;
		}
		return MyCharacter.JobAvatar.AttackRange == JobAvatarData.eAttackRange.MIDDLE;
	}

	public bool IsMyCharacterSuperNear()
	{
		if (!ValidateJobAvatar())
		{
			return false;
		}
		return MyCharacter.JobAvatar.AttackRange == JobAvatarData.eAttackRange.SUPER_NEAR;
	}

	public bool IsMyCharacterFarRange()
	{
		if (!ValidateJobAvatar())
		{
			return false;
		}
		return MyCharacter.JobAvatar.IsFar;
	}

	public bool IsMyCharacterNearRange()
	{
		if (!ValidateJobAvatar())
		{
			return false;
		}
		return MyCharacter.JobAvatar.IsNear;
	}

	public JobAvatarData.eAttackRange GetJobAttackRange()
	{
		if (!ValidateJobAvatar())
		{
			return JobAvatarData.eAttackRange.NONE;
		}
		return MyCharacter.JobAvatar.AttackRange;
	}

	/// <summary>
	/// Clears the AP recovery flag and opens the recovery dialog from a coroutine.
	/// </summary>
	private void APEmpty()
	{
		m_isAPRecovery = false;
		AddLogForIlligalTurn();
		RsUtil.StartCoroutineSafe(this, co_APEmpty());
	}

	/// <summary>
	/// When not finalizing, marks the next attack as a first attack and opens the AP recovery
	/// dialog. Using a recovery continues in OnAPRecoveryUse; closing the dialog without one
	/// returns home.
	/// </summary>
	private IEnumerator co_APEmpty()
	{
		if (!isFinalize)
		{
			MyCharacter.IsFirstAttack = true;
			UIDialogStatusRecovery _uiDialogAE = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
			_uiDialogAE.IsHiddenComplete = true;
			_uiDialogAE.BootQuest(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, masterDataManager.Instance.UserStatus.playerInfo, _is_enough: true, null, OnAPRecoveryUse, OnEndDialogReturnHome);
			AddLogForIlligalTurn();
		}
		yield break;
	}

	private void OnAPRecoveryUse()
	{
		isAttackSceduled = false;
		AddLogForIlligalTurn();
		RsUtil.StartCoroutineSafe(this, co_OnAPRecoveryUse());
	}

	/// <summary>
	/// After the AP recovery animation, re-checks that the event is still open. If so, it requests
	/// the emulation again. If the current turn has reached the last known step, for example turn 9
	/// of 10 steps, it also requests a new mission start and refreshes the status UI. It then runs
	/// briefly and moves to the next turn. If the event has ended, an ended-event message is shown
	/// instead: mine quests go to the time-over state and other quest types exit.
	/// </summary>
	private IEnumerator co_OnAPRecoveryUse()
	{
		yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(masterDataManager.Instance.UserStatus.playerInfo.stamina));
		uiQuest.StopLoopSe();
		if (CheckAccessEmulate())
		{
			yield return AccessEmulate();
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, delegate
			{
				showEventEndDialog = false;
				if (questType == QUEST_TYPE.MINE)
				{
					RsUtil.StartCoroutineSafe(this, SetStateTimeOver());
				}
				else
				{
					ExitQuest();
				}
			});
			// Nothing after the dialog runs in the ended case; the turn is not advanced.
			yield break;
		}
		if (IsNewAPI())
		{
			if (m_CurrentTurn >= m_questExecutionData.stepCount - 1)
			{
				yield return __RequestMissionStart();
				uiQuest.SetStatusUI();
			}
		}
		else if (m_CurrentTurn >= questMissionStartData.turn.Count - 1)
		{
			yield return __RequestMissionStart();
			uiQuest.SetStatusUI();
		}
		yield return RsUtil.StartCoroutineSafe(this, RunLittle());
		isAttackSceduled = false;
		AddLogForIlligalTurn();
		NextTurn();
	}

	private void OnEndDialogReturnHome()
	{
		OnClick_GoHome();
	}

	public void RefreshAvalonWarCardSelect()
	{
		// The bool cast uses Unity's object check, so a destroyed card select is skipped as well
		// as a null one.
		if ((bool)avalonWarCardSelect)
		{
			avalonWarCardSelect.RefreashHolyWaterPayNum();
		}
	}

	/// <summary>
	/// Activates and configures the Avalon War enemy from the first action and starts its Init. The
	/// coroutine is kept in coroutineEnemyInit so SetStateAvalonWarAppear can wait for it to
	/// finish.
	/// </summary>
	private void SetAvalonWarEnemyObject()
	{
		if (avalonWarEnemy == null)
		{
			return;
		}
		avalonWarEnemy.gameObject.SetActive(value: true);
		uQuestActionData action = m_questExecutionData.action[0];
		avalonWarEnemy.groupEnemyIdList = action.EnemyIdListForAvalonWar;
		avalonWarEnemy.rare = action.rank;
		avalonWarEnemy.IsProduction = true;
		avalonWarEnemy.IsEgg = false;
		coroutineEnemyInit = RsUtil.StartCoroutineSafe(this, avalonWarEnemy.Init());
	}

	/// <summary>
	/// Waits for the enemy Init started by SetAvalonWarEnemyObject, runs the enemy in, then shows
	/// an exclamation and the card select. The selection is handled by AvalonWarSelectEnd.
	/// </summary>
	private IEnumerator SetStateAvalonWarAppear()
	{
		// Resetting pushed lets AvalonWarSelectEnd accept one new selection.
		pushed = false;
		yield return coroutineEnemyInit;
		coroutineEnemyInit = null;
		avalonWarEnemy.SetRunInPlay();
		yield return new WaitForSeconds(0.7f);
		MyCharacter.SetIdleBattle2();
		GameObject exclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);
		Vector3 _pos = exclamation.transform.position;
		// The character's world position is converted to screen and then to UI space, so the
		// exclamation lines up horizontally with the character; its y stays where it was created.
		Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
		Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos);
		_pos.x = worldPos.x + 0.02f;
		exclamation.transform.position = _pos;
		GameObject _go = RsGUIManager.CreateUI("AvalonWar/UIPartsAvalonWarCardSelect", uiQuest.transform.parent);
		avalonWarCardSelect = _go.GetComponent<UIPartsAvalonWarCardSelect>();
		avalonWarCardSelect.SetSelectCallback(AvalonWarSelectEnd);
		uQuestActionData action = m_questExecutionData.action[0];
		int enemyId = action.EnemyIdListForAvalonWar[0];
		// The card select is given the first enemy id, the rank, the number of enemy ids, and the
		// action's point and item count.
		yield return avalonWarCardSelect.Init(enemyId, action.rank, action.enemyId.Count, action.point, action.itemNum);
		TurnObjectCurrent = (EnemyCurrent = avalonWarEnemy);
		// The extra run-in is started without waiting; card play begins one second later.
		RsUtil.StartCoroutineSafe(this, AvalonWarExtraRunIn());
		yield return new WaitForSeconds(1f);
		avalonWarCardSelect.StartPlay();
	}

	private void AvalonWarSelectEnd()
	{
		// pushed makes repeated select callbacks start the end coroutine only once per appearance.
		if (!pushed)
		{
			pushed = true;
			RsUtil.StartCoroutineSafe(this, AvalonWarSelectEndCoroutine());
		}
	}
}
