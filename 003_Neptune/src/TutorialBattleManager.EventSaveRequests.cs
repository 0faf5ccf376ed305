/*
 * Sends the tutorial battle's quest events to the server and holds small helpers for battle state
 * and logging. The events are card choice, mine appearance, mine cancel, area and rare raid
 * appearance, sub-space door and mine time-over. Each Access method switches on questType and
 * picks that quest type's save request. It fills the request from m_questExecutionData and
 * m_CurrentTurn, appends refresh requests and passes the batch to APIAgent.Instance.AccessHidden.
 * It returns the resulting coroutine, or null when the quest type has no case. SetExecData binds
 * m_questExecutionData from questType, and every builder reads that field, so it has to run first.
 */
using CameraUtil;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using TextAnimationData;
using AIData;

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager> {
	/// <summary>
	/// Zero-based turn index used by every save builder: the requests send stepCount as
	/// m_CurrentTurn + 1 and include only the steps whose index is at most m_CurrentTurn, so turn 2
	/// reports three steps.
	/// </summary>
	int m_CurrentTurn
	{
		get { return __m_CurrentTurn; }
		set
		{
			__m_CurrentTurn = value;
		}
	}

	/// <summary>
	/// Saves the player's card or reward choice. For each handled quest type, SetRequestSaveBase
	/// fills the common fields with CARD_CHOICE and the current turn, and the selected
	/// extend-reward id is attached. The requests from GetRequestExec follow, then status,
	/// card-count, item-list and raid-occurrence refreshes. On success OnSuccess_QuestExecute runs
	/// and failures go to OnError_QuestExecuteSave; DOOR and unknown types log a warning and return
	/// null.
	/// </summary>
	private UnityEngine.Coroutine AccessCardSelect()
    {
        switch (questType)
        {
            case QUEST_TYPE.WORLD:
                // The save request is placed first in the batch, ahead of the GetRequestExec
                // requests and the four refresh requests; every case of this switch keeps that
                // same order.
                List<APIRequestBase> requests = new List<APIRequestBase>();
                APIRequestWorldQuestSaveCardChoice api = new APIRequestWorldQuestSaveCardChoice();
                BattleManagerApi.SetRequestSaveBase(api, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
                api.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
                requests.Add(api);
                requests.AddRange(GetRequestExec());

                requests.Add(new APIRequestUserStatus());
                requests.Add(new APIRequestCardGetNum());
                requests.Add(new APIRequestItemList());
				requests.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requests, succes => OnSuccess_QuestExecute(), OnError_QuestExecuteSave);
            case QUEST_TYPE.JOKERHOUSE:
                List<APIRequestBase> requests_j = new List<APIRequestBase>();
                APIRequestJokerQuestSaveCardChoice api_j = new APIRequestJokerQuestSaveCardChoice();
                BattleManagerApi.SetRequestSaveBase(api_j, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
                api_j.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
                requests_j.Add(api_j);
                requests_j.AddRange(GetRequestExec());

				requests_j.Add(new APIRequestUserStatus());
				requests_j.Add(new APIRequestCardGetNum());
				requests_j.Add(new APIRequestItemList());
				requests_j.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_j, succes => OnSuccess_QuestExecute(), OnError_QuestExecuteSave);
            case QUEST_TYPE.FULLMOON:
                List<APIRequestBase> requests_f = new List<APIRequestBase>();
                APIRequestFullMoonQuestSaveSaveCardChoice api_f = new APIRequestFullMoonQuestSaveSaveCardChoice();
                BattleManagerApi.SetRequestSaveBase(api_f, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
                api_f.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
                requests_f.Add(api_f);
                requests_f.AddRange(GetRequestExec());

                requests_f.Add(new APIRequestUserStatus());
                requests_f.Add(new APIRequestCardGetNum());
                requests_f.Add(new APIRequestItemList());
                requests_f.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_f, succes => OnSuccess_QuestExecute(), OnError_QuestExecuteSave);
            case QUEST_TYPE.MINE:
                List<APIRequestBase> requests_m = new List<APIRequestBase>();
                APIRequestMineQuestSaveCardChoice api_m = new APIRequestMineQuestSaveCardChoice();
                BattleManagerApi.SetRequestSaveBase(api_m, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);

                //イベント報酬引き継ぎ
                List<int> rewardList = RsSingleton<SaveDataManager>.Instance.MineGetRewardList;
                // Example: a carried-over list of [5, 8] with selection 12 is sent as [5, 8, 12].
                rewardList.Add(masterDataManager.questWork.SelectExtendRewardId);
                api_m.SetRewardList(rewardList);
				// The chosen reward is also recorded in getMineRewardsList, separately from the
				// list sent to the server.
				getMineRewardsList.Add(masterDataManager.questWork.SelectExtendRewardId);

                requests_m.Add(api_m);
                requests_m.AddRange(GetRequestExec());

                requests_m.Add(new APIRequestUserStatus());
                requests_m.Add(new APIRequestCardGetNum());
                requests_m.Add(new APIRequestItemList());
				requests_m.Add(new APIRequestRaidbossOccurrence());
				// Only after the server accepts the batch is the carried-over list cleared and
				// persisted, so the next mine save starts from an empty list. On failure the error
				// handler runs instead and the stored list is left as it was.
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_m, succes => {
					//報酬引き継ぎのクリア
					RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
					RsSingleton<SaveDataManager>.Instance.Save();
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			case QUEST_TYPE.MINE_BEFORE:
                List<APIRequestBase> requests_mb = new List<APIRequestBase>();
                APIRequestMineBeforeQuestSaveCardChoice api_mb = new APIRequestMineBeforeQuestSaveCardChoice();
                BattleManagerApi.SetRequestSaveBase(api_mb, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
                api_mb.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
                requests_mb.Add(api_mb);
                requests_mb.AddRange(GetRequestExec());

                requests_mb.Add(new APIRequestUserStatus());
                requests_mb.Add(new APIRequestCardGetNum());
                requests_mb.Add(new APIRequestItemList());
				requests_mb.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_mb, succes => OnSuccess_QuestExecute(), OnError_QuestExecuteSave);

            case QUEST_TYPE.ERRAND:
                List<APIRequestBase> requests_er = new List<APIRequestBase>();
                APIRequestErrandRodoriQuestCard api_er = new APIRequestErrandRodoriQuestCard();
                BattleManagerApi.SetRequestSaveBase(api_er, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn);
                api_er.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
                requests_er.Add(api_er);
                requests_er.AddRange(GetRequestExec());

                requests_er.Add(new APIRequestUserStatus());
                requests_er.Add(new APIRequestCardGetNum());
                requests_er.Add(new APIRequestItemList());
				requests_er.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_er, succes => OnSuccess_QuestExecute(), OnError_QuestExecuteSave);

            default:
                LogHelper.LogWarning("@@@ illigal AreaRaid");
                break;
        }
        return null;
    }

    /// <summary>
    /// Saves the appearance of a mine for FULLMOON, MINE_BEFORE and ERRAND quests; other types
    /// return null without logging. The request fields are filled by hand instead of through
    /// SetRequestSaveBase. The batch also fetches the mineLimitTimeSec constant and the mine quest
    /// list, and failures go to OnError_QuestExecute rather than the save-specific handler.
    /// </summary>
    public UnityEngine.Coroutine AccessMineAppear()
    {

        switch (questType)
        {
            case QUEST_TYPE.FULLMOON:
                List<APIRequestBase> requests_fm = new List<APIRequestBase>();
                APIRequestFullMoonQuestSaveMineAppear api_fm = new APIRequestFullMoonQuestSaveMineAppear();
                // Reads the first action entry, so the execution data needs at least one action;
                // the mine id found there is also written to questWork.MineQuestId before the
                // request is sent.
                int mineId_fm = m_questExecutionData.action[0].worldQuestId;
                api_fm.actionData1 = mineId_fm;
                masterDataManager.questWork.MineQuestId = mineId_fm;

                api_fm.questId = m_questExecutionData.questId;
                api_fm.actionType = (int)m_questExecutionData.actionType;
                // stepCount counts turns from one, while m_CurrentTurn counts from zero.
                api_fm.stepCount = m_CurrentTurn + 1;
                int step_fm = 0;
                List<uQuestActionStepListData> list_fm = new List<uQuestActionStepListData>();
                // Copies steps in order and stops at the first index past the current turn.
                // Example: with m_CurrentTurn 1 and four steps, indices 0 and 1 are sent and the
                // loop breaks at index 2. A list shorter than the turn count is sent whole while
                // stepCount still says m_CurrentTurn + 1.
                foreach (uQuestActionStepListData step in m_questExecutionData.stepList)
                {
                    if (step_fm <= m_CurrentTurn)
                    {
                        list_fm.Add(step);
                    }
                    else
                    {
                        break;
                    }
                    step_fm++;
                }
                api_fm.stepList = list_fm;
                requests_fm.Add(api_fm);

                var databaseUnityConstList_fm_1 = new APIRequestDatabaseUnityConstList();
                // Asks for the one named constant mineLimitTimeSec in the same batch as the save.
                databaseUnityConstList_fm_1.unityKeyList = new List<string> { "mineLimitTimeSec" };

                requests_fm.Add(databaseUnityConstList_fm_1);
                requests_fm.Add(new APIRequestMineQuestList());
                requests_fm.Add(new APIRequestUserStatus());
                requests_fm.Add(new APIRequestRaidbossOccurrence());
                // Here the GetRequestExec requests are appended last, after the refreshes, whereas
                // AccessCardSelect puts them straight after the save.
                requests_fm.AddRange(GetRequestExec());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_fm, succes => OnSuccess_QuestExecute(), OnError_QuestExecute);
            case QUEST_TYPE.MINE_BEFORE:
                List<APIRequestBase> requests_mb = new List<APIRequestBase>();
                APIRequestMineBeforeQuestSaveMineAppear api_mb = new APIRequestMineBeforeQuestSaveMineAppear();
                int mineId_mb = m_questExecutionData.action[0].worldQuestId;
                api_mb.actionData1 = mineId_mb;
                masterDataManager.questWork.MineQuestId = mineId_mb;

                api_mb.questId = m_questExecutionData.questId;
                api_mb.actionType = (int)m_questExecutionData.actionType;
                api_mb.stepCount = m_CurrentTurn + 1;
                int step_mb = 0;
                List<uQuestActionStepListData> list_mb = new List<uQuestActionStepListData>();
                foreach (uQuestActionStepListData step in m_questExecutionData.stepList)
                {
                    if (step_mb <= m_CurrentTurn)
                    {
                        list_mb.Add(step);
                    }
                    else
                    {
                        break;
                    }
                    step_mb++;
                }
                api_mb.stepList = list_mb;
                requests_mb.Add(api_mb);

                var databaseUnityConstList_mb_1 = new APIRequestDatabaseUnityConstList();
                databaseUnityConstList_mb_1.unityKeyList = new List<string> { "mineLimitTimeSec" };

                requests_mb.Add(databaseUnityConstList_mb_1);
                requests_mb.Add(new APIRequestMineQuestList());
                requests_mb.Add(new APIRequestUserStatus());
                requests_mb.Add(new APIRequestRaidbossOccurrence());
                requests_mb.AddRange(GetRequestExec());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_mb, succes => OnSuccess_QuestExecute(), OnError_QuestExecute);

            case QUEST_TYPE.ERRAND:
                List<APIRequestBase> requests_er = new List<APIRequestBase>();
                APIRequestErrandRodoriQuestFindMine api_er = new APIRequestErrandRodoriQuestFindMine();
                int mineId_er = m_questExecutionData.action[0].worldQuestId;
                api_er.actionData1 = mineId_er;
                masterDataManager.questWork.MineQuestId = mineId_er;

                api_er.questId = m_questExecutionData.questId;
                api_er.actionType = (int)m_questExecutionData.actionType;
                api_er.stepCount = m_CurrentTurn + 1;
                int step_er = 0;
                List<uQuestActionStepListData> list_er = new List<uQuestActionStepListData>();
                foreach (uQuestActionStepListData step in m_questExecutionData.stepList)
                {
                    if (step_er <= m_CurrentTurn)
                    {
                        list_er.Add(step);
                    }
                    else
                    {
                        break;
                    }
                    step_er++;
                }
                api_er.stepList = list_er;
                requests_er.Add(api_er);

                var databaseUnityConstList_er_1 = new APIRequestDatabaseUnityConstList();
                databaseUnityConstList_er_1.unityKeyList = new List<string> { "mineLimitTimeSec" };

                requests_er.Add(databaseUnityConstList_er_1);
                requests_er.Add(new APIRequestMineQuestList());
                requests_er.Add(new APIRequestUserStatus());
                requests_er.Add(new APIRequestRaidbossOccurrence());
                requests_er.AddRange(GetRequestExec());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_er, succes => OnSuccess_QuestExecute(), OnError_QuestExecute);

            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// Saves leaving a mine with the EXIT action for FULLMOON, MINE_BEFORE and ERRAND; ERRAND uses
    /// its EmptyAP request for this. The mine quest list, user status and raid occurrence are
    /// refreshed in the same batch, and other quest types return null.
    /// </summary>
    public UnityEngine.Coroutine AccessMineCancel()
    {
        switch (questType)
        {
            case QUEST_TYPE.FULLMOON:
                List<APIRequestBase> requests_fm = new List<APIRequestBase>();
                APIRequestFullMoonQuestSaveBreak api_fm = new APIRequestFullMoonQuestSaveBreak();
                BattleManagerApi.SetRequestSaveBase(api_fm, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn);
                requests_fm.Add(api_fm);
                requests_fm.Add(new APIRequestMineQuestList());
                requests_fm.Add(new APIRequestUserStatus());
                requests_fm.Add(new APIRequestRaidbossOccurrence());
                requests_fm.AddRange(GetRequestExec());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_fm, succes => OnSuccess_QuestExecute(), OnError_QuestExecute);
            case QUEST_TYPE.MINE_BEFORE:
                List<APIRequestBase> requests_mb = new List<APIRequestBase>();
                APIRequestMineBeforeQuestSaveBreak api_mb = new APIRequestMineBeforeQuestSaveBreak();
                BattleManagerApi.SetRequestSaveBase(api_mb, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn);
                requests_mb.Add(api_mb);
                requests_mb.Add(new APIRequestMineQuestList());
                requests_mb.Add(new APIRequestUserStatus());
                requests_mb.Add(new APIRequestRaidbossOccurrence());
                requests_mb.AddRange(GetRequestExec());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_mb, succes => OnSuccess_QuestExecute(), OnError_QuestExecute);
            case QUEST_TYPE.ERRAND:
                List<APIRequestBase> requests_er = new List<APIRequestBase>();
                APIRequestErrandRodoriQuestEmptyAP api_er = new APIRequestErrandRodoriQuestEmptyAP();
                BattleManagerApi.SetRequestSaveBase(api_er, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn);
                requests_er.Add(api_er);
                requests_er.Add(new APIRequestMineQuestList());
                requests_er.Add(new APIRequestUserStatus());
                requests_er.Add(new APIRequestRaidbossOccurrence());
                requests_er.AddRange(GetRequestExec());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_er, succes => OnSuccess_QuestExecute(), OnError_QuestExecute);
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Saves an area raid's appearance, handled only for WORLD quests; any other type logs a
    /// warning and returns null. The success callback is empty, so the caller learns of completion
    /// only by waiting on the returned coroutine, while failures go to OnError_QuestExecuteSave.
    /// </summary>
    private UnityEngine.Coroutine AccessAreaRaid()
    {
        switch (questType)
        {
            case QUEST_TYPE.WORLD:
                List<APIRequestBase> requests = new List<APIRequestBase>();
                APIRequestWorldQuestSaveRaidAppear api = new APIRequestWorldQuestSaveRaidAppear();
                BattleManagerApi.SetRequestSaveBase(api, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RAID_APPEAR, m_CurrentTurn);
                // Raid boss id and level both come from the first action entry, which therefore
                // has to exist.
                api.SetRaidId(m_questExecutionData.action[0].raidBossId);
                api.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
                requests.Add(api);
                requests.Add(new APIRequestRaidbossList());
                requests.Add(new APIRequestUserStatus());
                requests.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests,succes =>{}, OnError_QuestExecuteSave);
            default:
                LogHelper.LogWarning("@@@ illigal AreaRaid");
                break;
        }

        return null;
    }

    /// <summary>
    /// Saves a rare raid's appearance for WORLD, JOKERHOUSE, FULLMOON, ERRAND and MINE_BEFORE. Each
    /// case sends the same batch with its own request type: the save, the raid boss list, user
    /// status and raid occurrence. MINE, DOOR and others return null without a warning.
    /// </summary>
    private UnityEngine.Coroutine AccessRareRaid()
    {
        switch (questType)
        {
            case QUEST_TYPE.WORLD:
                List<APIRequestBase> requests = new List<APIRequestBase>();
                APIRequestWorldQuestSaveRareRaidAppear api = new APIRequestWorldQuestSaveRareRaidAppear();
                BattleManagerApi.SetRequestSaveBase(api, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
                api.SetRaidId(m_questExecutionData.action[0].raidBossId);
                api.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
                requests.Add(api);
                requests.Add(new APIRequestRaidbossList());
                requests.Add(new APIRequestUserStatus());
                requests.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests, succes => { }, OnError_QuestExecuteSave);
            case QUEST_TYPE.JOKERHOUSE:
                List<APIRequestBase> requests_j = new List<APIRequestBase>();
                APIRequestJokerQuestSaveRareRaidAppear api_j = new APIRequestJokerQuestSaveRareRaidAppear();
                BattleManagerApi.SetRequestSaveBase(api_j, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
                api_j.SetRaidId(m_questExecutionData.action[0].raidBossId);
                api_j.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
                requests_j.Add(api_j);
                requests_j.Add(new APIRequestRaidbossList());
                requests_j.Add(new APIRequestUserStatus());
                requests_j.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_j, succes => { }, OnError_QuestExecuteSave);
            case QUEST_TYPE.FULLMOON:
                List<APIRequestBase> requests_f = new List<APIRequestBase>();
                APIRequestFullMoonQuestSaveRareRaidAppear api_f = new APIRequestFullMoonQuestSaveRareRaidAppear();
                BattleManagerApi.SetRequestSaveBase(api_f, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
                api_f.SetRaidId(m_questExecutionData.action[0].raidBossId);
                api_f.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
                requests_f.Add(api_f);
                requests_f.Add(new APIRequestRaidbossList());
                requests_f.Add(new APIRequestUserStatus());
                requests_f.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_f, succes => { }, OnError_QuestExecuteSave);
            case QUEST_TYPE.ERRAND:
                List<APIRequestBase> requests_er = new List<APIRequestBase>();
                APIRequestErrandRodoriQuestRareRaid api_er = new APIRequestErrandRodoriQuestRareRaid();
                BattleManagerApi.SetRequestSaveBase(api_er, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
                api_er.SetRaidId(m_questExecutionData.action[0].raidBossId);
                api_er.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
                requests_er.Add(api_er);
                requests_er.Add(new APIRequestRaidbossList());
                requests_er.Add(new APIRequestUserStatus());
                requests_er.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_er, succes => { }, OnError_QuestExecuteSave);
            case QUEST_TYPE.MINE_BEFORE:
                List<APIRequestBase> requests_mb = new List<APIRequestBase>();
                APIRequestMineBeforeQuestSaveRareRaidAppear api_mb = new APIRequestMineBeforeQuestSaveRareRaidAppear();
                BattleManagerApi.SetRequestSaveBase(api_mb, m_questExecutionData, BattleManagerApi.ACTION_TYPE.RARERAID_APPEAR, m_CurrentTurn);
                api_mb.SetRaidId(m_questExecutionData.action[0].raidBossId);
                api_mb.SetRaidLevel(m_questExecutionData.action[0].raidLevel);
                requests_mb.Add(api_mb);
                requests_mb.Add(new APIRequestRaidbossList());
                requests_mb.Add(new APIRequestUserStatus());
                requests_mb.Add(new APIRequestRaidbossOccurrence());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests_mb, succes => { }, OnError_QuestExecuteSave);
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Saves finding a door in ERRAND quests, the only handled type. Unlike the other builders, it
    /// sends the whole stepList untruncated, while stepCount is still m_CurrentTurn + 1.
    /// </summary>
    private UnityEngine.Coroutine AccessSubSpaceAppear()
    {
        switch (questType)
        {
            case QUEST_TYPE.ERRAND:
                List<APIRequestBase> requests = new List<APIRequestBase>();
                APIRequestErrandRodoriQuestFindDoor api = new APIRequestErrandRodoriQuestFindDoor();
                api.stepList = m_questExecutionData.stepList;
                api.questId = m_questExecutionData.questId;
                api.actionType = (int)m_questExecutionData.actionType;
                api.stepCount = m_CurrentTurn + 1;
                requests.Add(api);
                requests.Add(new APIRequestUserStatus());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests, succes => { }, OnError_QuestExecute);
            default:
                break;
        }



        return null;
    }

    /// <summary>
    /// Saves a mine timing out, handled only for MINE. The request itself comes from
    /// MineTimeOverRequest. On success the carried-over reward list is cleared and persisted; this
    /// callback does not call OnSuccess_QuestExecute.
    /// </summary>
    private UnityEngine.Coroutine AccessTimeOver()
    {
        switch (questType)
        {
            case QUEST_TYPE.MINE:
                List<APIRequestBase> requests = new List<APIRequestBase>();
                requests.Add(MineTimeOverRequest());
                requests.Add(new APIRequestMineQuestList());
                requests.Add(new APIRequestUserStatus());
                requests.Add(new APIRequestItemList());
                return APIAgent.Instance.AccessHidden<APIResponseBase>(requests, succes => {
                    //報酬引き継ぎのクリア
                    RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
                    RsSingleton<SaveDataManager>.Instance.Save();
                }, OnError_QuestExecuteSave);
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// Builds the mine time-over save with the carried-over rewards and the steps played so far.
    /// The action type is fixed to TIME_OVER instead of being read from the execution data.
    /// </summary>
    public APIRequestBase MineTimeOverRequest()
    {
        APIRequestMineQuestSaveTimeOver api = new APIRequestMineQuestSaveTimeOver();

        List<int> rewardList = RsSingleton<SaveDataManager>.Instance.MineGetRewardList;
        // Today's reward is added only when the find count is exactly one below the daily maximum.
        // Example: with a maximum of 3, a count of 2 adds it, while 1 or 3 do not.
        if (UIMine.AlloyFindCount() == UIMine.DailyFoundNumMax - 1)
        {
            rewardList.Add(UIMine.GetTodayReward().ExtendRewardId);
        }
        api.SetRewardList(rewardList);

        api.questId = m_questExecutionData.questId;
        api.actionType = (int)BattleManagerApi.ACTION_TYPE.TIME_OVER;
        api.stepCount = m_CurrentTurn + 1;
        // Same step truncation as in AccessMineAppear: indices 0 through m_CurrentTurn are kept
        // and the loop stops at the first later index.
        int stepIndex = 0;
        List<uQuestActionStepListData> steps = new List<uQuestActionStepListData>();
        foreach (uQuestActionStepListData step in m_questExecutionData.stepList)
        {
            if (stepIndex <= m_CurrentTurn)
            {
                steps.Add(step);
            }
            else
            {
                break;
            }
            stepIndex++;
        }
        api.stepList = steps;
        return api;
    }


    /// <summary>
    /// Writes with a [BM] prefix, and only while IsEnableLog is true.
    /// </summary>
    public void QuestDebugLog(string str)
    {
		if(IsEnableLog)
		{
			LogHelper.Log("[BM]" + str);
		}
    }

	/// <summary>
	/// While this flag is on, AddLogForIlligalTurn records entries; StopAddLogForIlligalTurn turns
	/// it off again.
	/// </summary>
	public void StartAddLogForIlligalTurn()
	{
		isAddLogForIlligalTurn = true;
	}

	public void StopAddLogForIlligalTurn()
	{
		isAddLogForIlligalTurn = false;
	}

	/// <summary>
	/// Appends one trace line naming the caller's source file and line. It returns silently when
	/// tracing is off, when no buffer exists yet, or when no file name is available for the
	/// caller's frame.
	/// </summary>
	public void AddLogForIlligalTurn(string str = "")
	{
		if(isAddLogForIlligalTurn == false)
		{
			return;
		}

		if(sbLogIlligalTurn == null)
		{
			return;
		}

		// StackFrame(1, true) is the frame of the method that called this one, with file
		// information requested; without symbol data GetFileName returns null and nothing is
		// logged.
		var frame = new StackFrame(1, true);
		if(frame == null)
		{
			return;
		}

		var file_name = frame.GetFileName();

		if(file_name == null)
		{
			return;
		}

		// Keeps only the text after the last '/'. Example: "Assets/Scripts/Battle.cs" becomes
		// "Battle.cs"; with no '/', LastIndexOf gives -1 and Remove(0, 0) leaves the name
		// unchanged.
		var find_last = file_name.LastIndexOf("/");
		file_name = file_name.Remove(0, find_last + 1);

		// An empty message is replaced by the calling method's description, so a bare call still
		// says where it came from.
		if(str == string.Empty)
		{
			str = frame.GetMethod() + "";
		}
		else
		{
			// Newlines are stripped so each entry stays on a single line of the buffer.
			str = str.Replace("\n", string.Empty);
		}

		sbLogIlligalTurn.AppendLine("[@TurnLog]" + Time.frameCount + "," + m_CurrentTurn + "," + str + " : " + file_name + " : " + frame.GetFileLineNumber());
	}
	/// <summary>
	/// Creates a fresh buffer and drops earlier entries; until this has run once, sbLogIlligalTurn
	/// is null and AddLogForIlligalTurn records nothing.
	/// </summary>
	public void ClearLogForIlligalTurn()
	{
		sbLogIlligalTurn = new StringBuilder();
	}

	public UIScreenTutorialQuestBattle UIQuest { get { return uiQuest; } }

	/// <summary>
	/// True when auto-attack mode is on or when an attack is already scheduled; IsAutoAttackMode
	/// reports the mode alone.
	/// </summary>
	public bool IsAutoAttack
	{
		get { return isAutoAttackMode || isAttackSceduled; }
	}

	public bool IsAutoAttackMode
	{
		get { return isAutoAttackMode; }
	}

	/// <summary>
	/// True only when a boss exists and its HP is exactly 1; with no boss object it is false.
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

	public bool IsCloseShutter
	{
		get
		{
			return m_isCloseShutter;
		}
	}

	/// <summary>
	/// True only at exactly 0 HP, and false when there is no boss object.
	/// </summary>
	public bool IsBossDeath
	{
		get { return BossObject == null ? false : BossObject.HP == 0; }
	}

	/// <summary>
	/// IsBossIgnore overrides everything else. Otherwise only the area-boss and stage-boss next
	/// statuses count as a boss battle.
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

	/// <summary>
	/// Readable from outside, but only this class can change the stored value.
	/// </summary>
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

	/// <summary>
	/// Prefixes each message with the current frame count so entries can be lined up with
	/// frame-stamped turn logs.
	/// </summary>
	public void DebugLog(string str)
	{
		Debug.LogWarning("@@@[quest] [" + Time.frameCount + " ] : " + str, false);
	}


	/// <summary>
	/// データとクラスの紐づけ
	/// </summary>
	private void SetExecData()
	{

		// Picks the execution data that matches questType. Any type without its own case,
		// including unlisted values, falls back to the world-quest data.
		uQuestExecutionDataBase toMain = null;

        switch (questType)
        {
            case QUEST_TYPE.WORLD:
                toMain = masterDataManager.Instance.UserWorldQuestExecutionData;
                break;
            case QUEST_TYPE.JOKERHOUSE:
                toMain = masterDataManager.Instance.JokerQuestExecutionData;
                break;
            case QUEST_TYPE.FULLMOON:
                toMain = masterDataManager.Instance.FullMoonQuestExecutionData;
                break;
            case QUEST_TYPE.MINE:
                toMain = masterDataManager.Instance.MineQuestExecutionData;
                break;
            case QUEST_TYPE.MINE_BEFORE:
                toMain = masterDataManager.Instance.MineBeforeQuestExecutionData;
                break;
            case QUEST_TYPE.ERRAND:
                toMain = masterDataManager.Instance.ErrandRodoriQuestEmulate;
                break;
            // DOOR is mapped here, although none of the Access methods above has a DOOR case, so
            // they return null for it.
            case QUEST_TYPE.DOOR:
                toMain = masterDataManager.Instance.DoorQuestExecEmulate;
                break;
            default:
                toMain = masterDataManager.Instance.UserWorldQuestExecutionData;
                break;
        }

		// If the selected source is null, GetType throws here and m_questExecutionData is left
		// unchanged.
		LogHelper.Log("### Set QuestExecutionData : <" + toMain.GetType().Name + ">");

		m_questExecutionData = toMain;
	}


}
