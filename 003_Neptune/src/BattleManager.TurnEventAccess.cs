/*
 * Builds batches of server requests for one battle's quest actions and sends each batch with
 * APIAgent.Instance.AccessHidden, picking the request classes from the current questType. Every
 * method returns the Coroutine that AccessHidden gives back, or null when questType has no case,
 * in which case nothing is sent. The save requests are filled from the shared m_questExecutionData
 * and m_CurrentTurn. Some paths also write to masterDataManager.questWork or SaveDataManager
 * before sending. Within each batch the save request comes first and requests that refresh user,
 * card, item, raid or time data follow it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class BattleManager : RsSingleton<BattleManager>
{
	#region 通信関連

	/* API通信エミュ */
	public Coroutine AccessEmulate()
	{
		// All eight cases build the same batch and differ only in which case label matched: the
		// requests from GetRequestExec(false), then raid boss occurrence, raid boss free count and
		// server time.
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			// The requests from GetRequestExec go in first, so the three refresh requests always
			// sit at the end of the list.
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) => {
					// The response object is not read. Success only hands control to
					// OnSuccess_QuestExecute, and failures go to OnError_QuestExecuteSave.
					OnSuccess_QuestExecute();
					return;
				},
				OnError_QuestExecuteSave); 
		}
		case QUEST_TYPE.JOKERHOUSE:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) => {
						OnSuccess_QuestExecute();
						return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.METAL_RUSH:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) => {
						OnSuccess_QuestExecute();
						return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.AVALON_WAR:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
						OnSuccess_QuestExecute();
						return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.FULLMOON:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) => {
						OnSuccess_QuestExecute();
						return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.MINE:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
						OnSuccess_QuestExecute();
						return;
				},
				OnError_QuestExecuteSave);
		}

		case QUEST_TYPE.MINE_BEFORE:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
						OnSuccess_QuestExecute();
						return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.ERRAND:
		{
			List<APIRequestBase> reqList = new List<APIRequestBase>();
			reqList.AddRange(GetRequestExec(false));
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					OnSuccess_QuestExecute();
					return;
				},
				OnError_QuestExecuteSave);
		}

		default:
			// An unhandled questType logs this warning and falls through to return null, so the
			// caller gets no Coroutine and no request is sent.
			LogHelper.LogWarning("@@@ illigal AreaRaid");
			break;
		}
		return null;
	}

	/// <summary>
	/// 宝箱のカード選択
	/// </summary>
	/// <returns></returns>
	private Coroutine AccessCardSelect()
	{
		// Each case creates its mode's card-choice save request and stamps it through
		// SetRequestSaveBase with CARD_CHOICE and m_CurrentTurn. It then attaches the chosen
		// reward id from questWork.SelectExtendRewardId and appends refreshes for user status,
		// card list, card count, item list and server time.
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestWorldQuestSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			// The save request is added first, ahead of the refresh requests.
			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					// The success callback is empty. Only failures are acted on, through
					// OnError_QuestExecuteSave.
					return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.JOKERHOUSE:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestJokerQuestSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.METAL_RUSH:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestMetalRushQuestSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.AVALON_WAR:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestAvalonWarSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.FULLMOON:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestFullMoonQuestSaveSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			reqList.Add(reqSave);
			// Only FULLMOON adds a reward status request, placed right after its save and before
			// the shared refreshes.
			reqList.Add(new APIRequestFullMoonRewardStatus());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}

		case QUEST_TYPE.MINE:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestMineQuestSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);

			// MINE sends a reward list instead of a single actionData1. The selected id is
			// appended to the list returned by MineGetRewardList. For example, a stored list [5,
			// 8] with selected id 12 gives the request [5, 8, 12].
			List<int> rewardList = SaveDataManager.Instance.MineGetRewardList;
			rewardList.Add(masterDataManager.questWork.SelectExtendRewardId);
			reqSave.SetRewardList(rewardList);
			// The selected id is also recorded in this class's getMineRewardsList. This happens
			// whether or not the request later succeeds.
			getMineRewardsList.Add(masterDataManager.questWork.SelectExtendRewardId);

			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
				// Only after success is the stored mine reward list cleared and SaveDataManager
				// saved, so the ids just sent are not carried into the next card choice. On
				// failure the list keeps them.
				SaveDataManager.Instance.MineGetRewardListClear();
				SaveDataManager.Instance.Save();
				return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.MINE_BEFORE:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestMineBeforeQuestSaveCardChoice();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.ERRAND:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestErrandRodoriQuestCard();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
			reqSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
			reqList.Add(reqSave);
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestCardList());
			reqList.Add(new APIRequestCardGetNum());
			reqList.Add(new APIRequestItemList());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}
		default:
			LogHelper.LogWarning("@@@ illigal AreaRaid");
			break;
		}
		return null;
	}

	/// <summary>
	/// 鉱石発掘
	/// </summary>
	/// <returns></returns>
	public Coroutine AccessMineAppear()
	{
		// Only FULLMOON, MINE_BEFORE and ERRAND are handled. Any other questType returns null
		// without the warning logged by the other methods.
		switch (questType)
		{
		case QUEST_TYPE.FULLMOON:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestFullMoonQuestSaveMineAppear();

			//発掘するワールドクエストIDを取得
			int idMine = m_questExecutionData.action[0].worldQuestId;
			// The mined quest id is read from action[0], so action must hold at least one entry.
			// The id is sent in actionData1 and also stored on questWork, together with the
			// questType that found it.
			reqSave.actionData1 = idMine;
			masterDataManager.questWork.MineQuestId = idMine;
			masterDataManager.questWork.MineFoundQuestType = questType;

			// These fields are set by hand here rather than through SetRequestSaveBase. stepCount
			// is one more than m_CurrentTurn because turns count from zero.
			reqSave.questId = m_questExecutionData.questId;
			reqSave.actionType = (int)m_questExecutionData.actionType;
			reqSave.stepCount = m_CurrentTurn + 1;
			reqSave.hash = m_questExecutionData.hash;

			// The loop copies the steps up to and including the current turn. With m_CurrentTurn
			// 2, readCnt 0, 1 and 2 are copied and the fourth step breaks the loop, giving three
			// steps to match stepCount 3. A shorter stepList is copied whole.
			int readCnt = 0;
			var stepList = new List<uQuestActionStepListData>();
			foreach (var step in m_questExecutionData.stepList)
			{
				if (readCnt <= m_CurrentTurn)
				{
					stepList.Add(step);
				}
				else
				{
					break;
				}
				readCnt++;
			}
			reqSave.stepList = stepList;

			reqList.Add(reqSave);
			//発掘できるまでの時間を取得しておく
			var reqGetUnityConst = new APIRequestDatabaseUnityConstList();
			// A new key list is created and holds the single key "mineLimitTimeSec", so the
			// constant list request fetches only that value.
			reqGetUnityConst.unityKeyList = new List<string>();
			reqGetUnityConst.unityKeyList.Add("mineLimitTimeSec");
			reqList.Add(reqGetUnityConst);
			// After the save and the constant come the mine quest list, user status, raid boss
			// occurrence, raid boss free count and server time.
			reqList.Add(new APIRequestMineQuestList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					// The success callback is empty. Unlike card choice, failures here go to
					// OnError_QuestExecute rather than OnError_QuestExecuteSave.
					return;
				},
				OnError_QuestExecute);
		}

		case QUEST_TYPE.MINE_BEFORE:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestMineBeforeQuestSaveMineAppear();

			//発掘するワールドクエストIDを取得
			int idMine = m_questExecutionData.action[0].worldQuestId;
			reqSave.actionData1 = idMine;
			masterDataManager.questWork.MineQuestId = idMine;
			masterDataManager.questWork.MineFoundQuestType = questType;

			// These are the same hand-set fields and step copy as in FULLMOON, with stepCount
			// again m_CurrentTurn + 1.
			reqSave.questId = m_questExecutionData.questId;
			reqSave.actionType = (int)m_questExecutionData.actionType;
			reqSave.stepCount = m_CurrentTurn + 1;
			reqSave.hash = m_questExecutionData.hash;

			int readCnt = 0;
			var stepList = new List<uQuestActionStepListData>();
			foreach (var step in m_questExecutionData.stepList)
			{
				if (readCnt <= m_CurrentTurn)
				{
					stepList.Add(step);
				}
				else
				{
					break;
				}
				readCnt++;
			}
			reqSave.stepList = stepList;

			reqList.Add(reqSave);
			//発掘できるまでの時間を取得しておく
			var reqGetUnityConst = new APIRequestDatabaseUnityConstList();
			reqGetUnityConst.unityKeyList = new List<string>();
			reqGetUnityConst.unityKeyList.Add("mineLimitTimeSec");
			reqList.Add(reqGetUnityConst);
			var reqUserMonitor = new APIRequestSystemUserMonitor();
			// Only MINE_BEFORE adds a user monitor request. Its id is looked up by the name
			// "questMineReward" in MasterMonitorList, so that list is expected to hold an entry
			// with that name.
			reqUserMonitor.monitorId = masterDataManager.Instance.MasterMonitorList.Find(x => x.Name == "questMineReward").MonitorId;
			reqList.Add(reqUserMonitor);

			reqList.Add(new APIRequestMineQuestList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecute);
		}

		case QUEST_TYPE.ERRAND:
		{
			var reqList = new List<APIRequestBase>();
			// ERRAND has its own request type for a found mine, but it fills the same fields as
			// the other modes.
			var reqSave = new APIRequestErrandRodoriQuestFindMine();

			//発掘するワールドクエストIDを取得
			int idMine = m_questExecutionData.action[0].worldQuestId;
			// The id is read from action[0] and stored on questWork in the same way as the other
			// two modes.
			reqSave.actionData1 = idMine;
			masterDataManager.questWork.MineQuestId = idMine;
			masterDataManager.questWork.MineFoundQuestType = questType;

			reqSave.questId = m_questExecutionData.questId;
			reqSave.actionType = (int)m_questExecutionData.actionType;
			reqSave.stepCount = m_CurrentTurn + 1;
			reqSave.hash = m_questExecutionData.hash;

			int readCnt = 0;
			var stepList = new List<uQuestActionStepListData>();
			foreach (var step in m_questExecutionData.stepList)
			{
				if (readCnt <= m_CurrentTurn)
				{
					stepList.Add(step);
				}
				else
				{
					break;
				}
				readCnt++;
			}
			reqSave.stepList = stepList;

			reqList.Add(reqSave);
			//発掘できるまでの時間を取得しておく
			var reqGetUnityConst = new APIRequestDatabaseUnityConstList();
			reqGetUnityConst.unityKeyList = new List<string>();
			reqGetUnityConst.unityKeyList.Add("mineLimitTimeSec");
			reqList.Add(reqGetUnityConst);
			// ERRAND sends the same follow-up requests as FULLMOON. It has no user monitor
			// request.
			reqList.Add(new APIRequestMineQuestList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestRaidbossFreeCount());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecute);
		}

		default:
			// The break leads to return null, so no request is sent and no warning is logged.
			break;
		}
		return null;

	}

	

	/// <summary>
	/// 鉱石発掘のキャンセル
	/// </summary>
	/// <returns></returns>
	public Coroutine AccessMineCancel()
	{
		// Each case sends its mode's save request stamped with the EXIT action type and
		// m_CurrentTurn. After it come the mine quest list, user status and server time. On
		// success OnSuccess_QuestExecute runs, and failures go to OnError_QuestExecute.
		switch (questType)
		{
		case QUEST_TYPE.FULLMOON:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestFullMoonQuestSaveBreak();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn);
			reqList.Add(reqSave);
			reqList.Add(new APIRequestMineQuestList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					OnSuccess_QuestExecute();
					return;
				},
				OnError_QuestExecute);
		}

		case QUEST_TYPE.MINE_BEFORE:
		{
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestMineBeforeQuestSaveBreak();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn);
			reqList.Add(reqSave);
			reqList.Add(new APIRequestMineQuestList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					OnSuccess_QuestExecute();
					return;
				},
				OnError_QuestExecute);
		}

		case QUEST_TYPE.ERRAND:
		{
			var reqList = new List<APIRequestBase>();
			// ERRAND uses APIRequestErrandRodoriQuestEmptyAP as its exit save, still stamped with
			// EXIT through SetRequestSaveBase.
			var reqSave = new APIRequestErrandRodoriQuestEmptyAP();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn);
			reqList.Add(reqSave);
			reqList.Add(new APIRequestMineQuestList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					OnSuccess_QuestExecute();
					return;
				},
				OnError_QuestExecute);
		}

		// Other quest types return null silently here as well.
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// Only WORLD and METAL_RUSH are handled. Each stamps its save with RAID_APPEAR and
	/// m_CurrentTurn, then sets the raid boss id and level from action[0]. It then appends raid
	/// boss list, user status, raid occurrence and server time.
	/// </summary>
	private Coroutine AccessAreaRaid()
	{
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
		{
			// 次の手で使用するAPI　保存のみ
			var reqList = new List<APIRequestBase>();
			var reqSave = new APIRequestWorldQuestSaveRaidAppear();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RAID_APPEAR, m_CurrentTurn);
			reqSave.SetRaidId(m_questExecutionData.action[0].raidBossId);
			reqSave.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			reqList.Add(reqSave);
			reqList.Add(new APIRequestRaidbossList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					// The success callback is empty. Failures go to OnError_QuestExecuteSave.
					return;
				},
				OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.METAL_RUSH:
		{
			// 次の手で使用するAPI　保存のみ
			var reqList = new List<APIRequestBase>();
			// METAL_RUSH uses its own save request type but fills it through the same SetRaidId
			// and SetRaidLevel calls, with values from the same action[0] entry.
			var reqSave = new APIRequestMetalRushQuestSaveKingEggAppear();
			BattleManagerApi.SetRequestSaveBase(reqSave, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RAID_APPEAR, m_CurrentTurn);
			reqSave.SetRaidId(m_questExecutionData.action[0].raidBossId);
			reqSave.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
			reqList.Add(reqSave);
			reqList.Add(new APIRequestRaidbossList());
			reqList.Add(new APIRequestUserStatus());
			reqList.Add(new APIRequestRaidbossOccurrence());
			reqList.Add(new APIRequestSystemGetTime());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(
				reqList,
				(response) =>
				{
					return;
				},
				OnError_QuestExecuteSave);
		}
		default:
			// This warning text is identical in AccessEmulate, AccessCardSelect and here, so the
			// log alone does not show which method hit an unhandled questType.
			LogHelper.LogWarning("@@@ illigal AreaRaid");
			break;
		}
		return null;
	}
	#endregion
}
