/*
 * Builds and sends the server requests for a battle's start, exit and level-up points, per
 * QUEST_TYPE. GetRequestExec assembles the start/execute requests. AccessExec sends them, with
 * tutorial data read from a stored database value instead. AccessExit saves an interrupted run.
 * AccessLevel saves a level-up and chains the next run's execute requests through
 * GetRequestExec(false) in the same batch. Results reach the rest of the manager through the
 * OnSuccess_/OnError_ handlers. Each Access method returns the Coroutine from APIAgent, or null
 * when nothing is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DeviceKit;
using Util;
using GameFormula;
using System;
using MiniJSON;

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager> {

    /// <summary>
    /// Returns the ordered request batch that starts a quest of the current questType, reading its
    /// quest or mission id from questWork. isFirst is true for the opening call from AccessExec and
    /// adds the common start requests. AccessLevel passes false because it only needs the execute
    /// request and its companions appended to a level-up save. METAL_RUSH and _DEBUG return null,
    /// so callers that Add or AddRange on the result must not reach those types.
    /// </summary>
    List<APIRequestBase> GetRequestExec(bool isFirst = true)
    {
		switch (questType) {
		case QUEST_TYPE.WORLD: {
				APIRequestWorldQuestExecute req = new APIRequestWorldQuestExecute ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);
				// Only the first start gets the common start requests; a repeat run after level-up
				// sends just the execute request.
				if (isFirst) {
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		// Tutorial and story starts never get the common start requests, whatever isFirst is.
		case QUEST_TYPE.TUTORIAL: {
				APIRequestTutorialMissionStart req = new APIRequestTutorialMissionStart ();
				req.count = masterDataManager.questWork.PlayContinueCount;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);
				return ret;
			}
		case QUEST_TYPE.STORY: {
				APIRequestStoryMissionStart req = new APIRequestStoryMissionStart ();
				req.missionId = masterDataManager.questWork.SelectMissionId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);	

				// Story starts also fetch raid boss occurrence and the raid boss list in the same
				// batch.
				ret.Add (new APIRequestRaidbossOccurrence ());
				ret.Add (new APIRequestRaidbossList ());

				return ret;
			}
		case QUEST_TYPE.FULLMOON: {
				APIRequestFullMoonQuestExecute req = new APIRequestFullMoonQuestExecute ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);
				if (isFirst) {
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		case QUEST_TYPE.ERRAND: {
				APIRequestErrandRodoriQuestEmulate req = new APIRequestErrandRodoriQuestEmulate ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);	
				ret.Add (new APIRequestRaidbossOccurrence ());
				if (isFirst) {
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		case QUEST_TYPE.DOOR: {
				APIRequestDoorQuestExecEmulate req = new APIRequestDoorQuestExecEmulate ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);	
				ret.Add (new APIRequestRaidbossOccurrence ());
				if (isFirst) {
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		case QUEST_TYPE.JOKERHOUSE: {
				APIRequestJokerQuestExecute req = new APIRequestJokerQuestExecute ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);	
				ret.Add (new APIRequestRaidbossOccurrence ());
				if (isFirst) {
					// The marquee request is fetched only on the opening start of a joker quest,
					// before the common start requests are added.
					ret.Add (new APIRequestJokerQuestMarquee ());
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		case QUEST_TYPE.METAL_RUSH:
			// ラッシュ中はl開始APIは飛ばない
			break;
		case QUEST_TYPE.MINE: {
				APIRequestMineQuestExecute req = new APIRequestMineQuestExecute ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);	
				ret.Add (new APIRequestRaidbossOccurrence ());
				if (isFirst) {
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		case QUEST_TYPE.MINE_BEFORE: {
				APIRequestMineBeforeQuestExecute req = new APIRequestMineBeforeQuestExecute ();
				req.questId = masterDataManager.questWork.SelectQuestId;
				List<APIRequestBase> ret = new List<APIRequestBase>();
				ret.Add (req);	
				ret.Add (new APIRequestRaidbossOccurrence ());
				if (isFirst) {
					ret = AddRangeStartCommonFormat (ret);
				}
				return ret;
			}
		// No server call is made. QuestMissionStart is filled locally with a result whose stamina
		// comes from the player's current stamina and whose needStamina is zero.
		case QUEST_TYPE._DEBUG:
			// ローカルで用意する
			// 開始APIのデータを増やす
			masterDataManager.Instance.QuestMissionStart = new uQuestMissionStart();

            masterDataManager.Instance.QuestMissionStart.missionResult = new uQuestMissionResultData();
			masterDataManager.Instance.QuestMissionStart.missionResult.beforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
			masterDataManager.Instance.QuestMissionStart.missionResult.needStamina = 0;
			masterDataManager.Instance.QuestMissionStart.missionResult.specialZoneStockStatus = new uQuestSpecialZoneStockStatus();
			masterDataManager.Instance.QuestMissionStart.missionResult.turn = new List<uQuestMissionTurnData>();
			// Adds 20 identical turns, all numbered turn 1, each with zero stamina change and no
			// event.
			for (int idx = 0; idx < 20; ++idx) {
				uQuestMissionTurnData turn = new uQuestMissionTurnData();
				turn.turn = 1;
				turn.enemy = 7;
				turn.enemyHp = 1;
				turn.hitEvent    = uQuestMissionTurnData.eEventType.NONE;
				turn.exp = 3;
				turn.money = 10;
				turn.gauge = 5;
				turn.turnBeforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
				turn.stamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;

				turn.stockUp = 0;
				turn.stockGauge = 0;
				turn.addStockGauge = 0;
				masterDataManager.Instance.QuestMissionStart.missionResult.turn.Add(turn);
			}
			break;
		}
		// Reached by METAL_RUSH, _DEBUG and any type not listed above.
		return null;
    }

    /// <summary>
    /// Sends the start batch for the current questType. callback runs only from the success path,
    /// after the OnSuccess_ handler for that type. Types that reach the end of the switch reset the
    /// turn counters and return null.
    /// </summary>
    Coroutine AccessExec(System.Action callback = null)
    {
		// For METAL_RUSH and _DEBUG this is null. Those cases must never call req.Add below.
		List<APIRequestBase> req = GetRequestExec(true);
		switch (questType) {
		case QUEST_TYPE.WORLD:
			// Every networked type except tutorial appends a card count request after the start
			// batch.
			req.Add (new APIRequestCardGetNum ());
		{
			return APIAgent.Instance.AccessHidden (req,
				delegate(uQuestExecutionDataBase res) {
					OnSuccess_QuestExecute();

					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		}
		case QUEST_TYPE.TUTORIAL: {
			#region Database
			// The tutorial start request built by GetRequestExec is discarded. Tutorial mission
			// data is read from a stored database value instead.
			req = new List<APIRequestBase>();
				APIRequestDatabaseUnityAssign reqData = new APIRequestDatabaseUnityAssign ();
				// Clamps PlayContinueCount to 1..3 and writes the clamped value back to questWork.
				// For example, 0 becomes 1 and 5 becomes 3.
				if (masterDataManager.questWork.PlayContinueCount <= 0) {
					masterDataManager.questWork.PlayContinueCount = 1;
				}
				// 3章までしかない----------------
				if (masterDataManager.questWork.PlayContinueCount > 3) {
					masterDataManager.questWork.PlayContinueCount = 3;
				}

				// The key is the fixed prefix followed by the clamped count, for example
				// "TU0501Count3" for a count of 3.
				reqData.unityKey = "TU0501Count" + masterDataManager.questWork.PlayContinueCount;
				req.Add (reqData);
				return APIAgent.Instance.AccessHidden ( req, delegate(uDataBaseUnityAssign res) {
					// Only the first returned value is used. Its unityValue is a JSON string,
					// parsed into a dictionary and converted into a uQuestMissionStart that
					// replaces QuestMissionStart.
					Dictionary<string,object> misRes = Json.Deserialize (res.valueList [0].unityValue) as Dictionary<string,object>;
					uQuestMissionStart questMissionStart = APIResponseBase.CreateInstanceMethod<uQuestMissionStart> (misRes);
					masterDataManager.Instance.QuestMissionStart = questMissionStart;
					OnSuccess_QUEST_MISSION_START();
					
					RsUtil.Call (callback);
				}, delegate(APIError x) {
				});
			#endregion
		}
		// Story errors go to OnError_QUEST_MISSION_START, which is empty. On failure neither the
		// success handler nor callback runs.
		case QUEST_TYPE.STORY:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
			delegate(uStoryQuestMissionStart res) {
				OnSuccess_QUEST_MISSION_START();
				RsUtil.Call (callback);
			}, OnError_QUEST_MISSION_START);
		case QUEST_TYPE.FULLMOON:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
				delegate(uFullMoonQuestExecutionData res) {
					OnSuccess_QuestExecute();

					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		case QUEST_TYPE.ERRAND:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
				delegate(uErrandRodoriQuestEmulate res) {
					// Errand and door responses are logged through DumpLog before the shared
					// success handler runs.
					res.DumpLog();
					OnSuccess_QuestExecute();
					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		case QUEST_TYPE.DOOR:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
				delegate(uDoorQuestExecEmulate res) {
					res.DumpLog();
					OnSuccess_QuestExecute();
					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		case QUEST_TYPE.JOKERHOUSE:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
				delegate(uJokerQuestExecutionData res) {
					OnSuccess_QuestExecute();

					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		case QUEST_TYPE.METAL_RUSH:
			// ラッシュ中はl開始APIは飛ばない
			break;
		case QUEST_TYPE.MINE:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
				delegate(uMineQuestExecutionData res) {
					OnSuccess_QuestExecute();

					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		case QUEST_TYPE.MINE_BEFORE:
			req.Add (new APIRequestCardGetNum ());
			return APIAgent.Instance.AccessHidden (req,
				delegate(uMineBeforeQuestExecutionData res) {
					OnSuccess_QuestExecute();

					RsUtil.Call (callback);
				}, OnError_QuestExecute);
		// Uses the locally built QuestMissionStart from GetRequestExec and calls the callback at
		// once. It then falls through to the turn reset below.
		case QUEST_TYPE._DEBUG:
			OnSuccess_QUEST_MISSION_START();
			RsUtil.Call (callback);
			break;
		}
		// m_CurrentTurn -1 marks that no turn has been played yet. The start turn defaults to 1
		// unless the mission data has a turn list.
		m_CurrentTurn = -1;
		m_StartTurn = 1;
		// Takes the start turn from the first entry, which assumes a non-null turn list has at
		// least one element.
		if(questMissionStartData.turn != null )
			m_StartTurn = questMissionStartData.turn[0].turn;
		return null;

    }

	/// <summary>
	/// Empty handler. A failed mission start is dropped with no retry or callback.
	/// </summary>
	void OnError_QUEST_MISSION_START(APIError e)
	{
	}

	/// <summary>
	/// Appends the refresh requests shared by world, joker house and mine-before exits, in this
	/// order: user status, raid boss occurrence, an optional card list, then the world quest list.
	/// The same list is mutated and returned.
	/// </summary>
	List<APIRequestBase> AddRangeExit(List<APIRequestBase> requestList) {
		// 参照回りはローカルデータじゃなくてサーバー値を集めるので最新値が必要になる
		requestList.Add (new APIRequestUserStatus ());
		requestList.Add (new APIRequestRaidbossOccurrence ());


		// IsGetCard is cleared when the request is queued, not when the response arrives. A failed
		// request does not set it back.
		if (masterDataManager.questWork.IsGetCard) {
			requestList.Add (new APIRequestCardList ());
			masterDataManager.questWork.IsGetCard = false;
		}

		// ワールドクエストリクエストを差し込む
				requestList.Add (new APIRequestWorldQuestList ());

		return requestList;
    }

    /// <summary>
    /// Saves an interrupted run for the current questType, using ACTION_TYPE.EXIT with the previous
    /// turn index m_CurrentTurn-1. Mine delegates to AccessTimeOver. Door with an empty point
    /// buffer and _DEBUG call their success handlers directly and return null, as METAL_RUSH does
    /// with no call at all.
    /// </summary>
    Coroutine AccessExit()
    {
		switch (questType) {
		case QUEST_TYPE.WORLD:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestWorldQuestSaveBreak req = new APIRequestWorldQuestSaveBreak();
			// The save records turn m_CurrentTurn-1. For example, m_CurrentTurn 4 saves with turn
			// index 3.
			BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
			requestList.Add (req);
			requestList = AddRangeExit(requestList);

			return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res)=>{
				OnSuccess_QuestExecuteSave();
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.STORY:
			// A story exit reports the range of turn numbers played, from m_StartTurn to turnEnd,
			// along with the mission's actionId.
			List<APIRequestBase> storyRequestList = new List<APIRequestBase>();
			APIRequestStoryMissionResult storyResultRequest = new APIRequestStoryMissionResult();
			storyResultRequest.actionId = questMissionStartData.actionId;
			storyResultRequest.turnStart = m_StartTurn;
			// When m_CurrentTurn is negative, as after the reset in AccessExec, turnEnd is left as
			// the request's default.
			if( m_CurrentTurn > 0 )
			{
				if(questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR)
				{
					// If the current turn's attack finished or the quest was cleared, the current
					// turn counts as played. Otherwise the previous one is the last played. For
					// example, m_CurrentTurn 3 gives turn[3].turn or turn[2].turn.
					storyResultRequest.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
				} else {
					storyResultRequest.turnEnd = questMissionStartData.turn[m_CurrentTurn-1].turn;
				}
			}else if( m_CurrentTurn == 0) {
				// On the first turn index, only a CLEAR or LEVELUP turn whose attack has finished
				// reports its own turn number.
				if( TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR ||
				    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP)
				{
					if(questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR)
					{
						storyResultRequest.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
					} else {
						// Any other case at index 0 sends the index itself, 0, as turnEnd.
						storyResultRequest.turnEnd = m_CurrentTurn;
					}
				}else{
					storyResultRequest.turnEnd = m_CurrentTurn;
				}
			}
			// The result request is followed by user status and raid boss occurrence refreshes in
			// the same batch.
			storyRequestList.Add (storyResultRequest);
			
			storyRequestList.Add (new APIRequestUserStatus ());
			storyRequestList.Add (new APIRequestRaidbossOccurrence ());
			
			return APIAgent.Instance.AccessHidden(storyRequestList,
				delegate(uStoryQuestMissionResult res) {
					OnSuccess_QUEST_MISSION_RESULT(); 
				}, OnError_QUEST_MISSION_RESULT);
		case QUEST_TYPE.FULLMOON:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			// Full moon exits send only the save-break request, without the shared exit refreshes.
			APIRequestFullMoonQuestSaveBreak req = new APIRequestFullMoonQuestSaveBreak();
			BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
			requestList.Add (req);
			
			return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res)=>{
				OnSuccess_QuestExecuteSave();
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.ERRAND:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			// Errand exits send the empty-AP save plus a user status refresh.
			APIRequestErrandRodoriQuestEmptyAP req = new APIRequestErrandRodoriQuestEmptyAP();
			BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
			requestList.Add (req);

			requestList.Add (new APIRequestUserStatus ());

			return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res)=>{
				OnSuccess_QuestExecuteSave();
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.DOOR:
			// バッファ分ゼロの場合は処理なし
			if (masterDataManager.questWork.DoorPointTmpBuffer > 0) {

				List<APIRequestBase> requestList = new List<APIRequestBase> ();
				APIRequestDoorQuestEmptyAP req = new APIRequestDoorQuestEmptyAP ();
				// The pending door points are sent as actionData1 on exit. The buffer is not
				// cleared here.
				req.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
				BattleManagerApi.SetRequestSaveBase (req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
				requestList.Add (req);

				requestList.Add (new APIRequestUserStatus ());

				return APIAgent.Instance.AccessHidden<APIResponseBase> (requestList, (res) => {
					OnSuccess_QuestExecuteSave ();
				}, OnError_QuestExecuteSave);
			} else {
				// With no buffered points nothing is sent. The save success handler runs directly
				// and the method returns null.
				OnSuccess_QuestExecuteSave ();
			}
			break;
		case QUEST_TYPE.JOKERHOUSE:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestJokerQuestSaveBreak req = new APIRequestJokerQuestSaveBreak();
			BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
			requestList.Add (req);
			// Joker house exits add the shared exit refreshes and then another user status request
			// after them.
			requestList = AddRangeExit(requestList);
			requestList.Add (new APIRequestUserStatus ());
			
			return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res)=>{
				OnSuccess_QuestExecuteSave();
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE.METAL_RUSH:
			// ラッシュ中はl開始APIは飛ばない
			break;
		case QUEST_TYPE.MINE:
			// Mine exits reuse the time-over path and its return value.
			return AccessTimeOver();
		case QUEST_TYPE.MINE_BEFORE:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestMineBeforeQuestSaveBreak req = new APIRequestMineBeforeQuestSaveBreak();
			BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
			requestList.Add (req);
			requestList = AddRangeExit(requestList);
			requestList.Add (new APIRequestUserStatus ());
			
			return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res)=>{
				OnSuccess_QuestExecuteSave();
			}, OnError_QuestExecuteSave);
		}
		case QUEST_TYPE._DEBUG:
			// Debug runs skip the server and report a mission result straight away.
			OnSuccess_QUEST_MISSION_RESULT(); 
			break;
		}
        // Returned for every case that sends nothing.
        return null;
    }

    /// <summary>
    /// Saves a level-up at the current turn, using m_CurrentTurn rather than m_CurrentTurn-1. The
    /// same batch carries the next run's execute requests from GetRequestExec(false), a rank-up
    /// reward check and user status and raid boss refreshes. On success TurnObjectCurrent is
    /// cleared and OnSuccess_QuestExecute starts the next run. Types not handled here log a warning
    /// and return null.
    /// </summary>
    Coroutine AccessLevel() {
		switch (questType) {
		case QUEST_TYPE.WORLD: {
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestWorldQuestSaveLevelUp req = new APIRequestWorldQuestSaveLevelUp();
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				requestList.Add(req);


				// Appends the execute request for the same quest and its companions without the
				// common start requests. The server saves the level-up and starts the next run in
				// one batch.
				requestList.AddRange(GetRequestExec(false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());

				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestRaidbossOccurrence());
				// Clearing TurnObjectCurrent before OnSuccess_QuestExecute means the next run does
				// not reuse the turn that triggered the level-up.
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res) => {
					TurnObjectCurrent = null;
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.TUTORIAL:
		case QUEST_TYPE.STORY:
			// Tutorial and story level-ups do no save here. They start co_WaitEndTurnAPI(true) and
			// return that coroutine.
			return RsUtil.StartCoroutineSafe(this,co_WaitEndTurnAPI(true));
		case QUEST_TYPE.JOKERHOUSE:{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestJokerQuestSaveLevelUp req = new APIRequestJokerQuestSaveLevelUp();
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				requestList.Add(req);


				requestList.AddRange(GetRequestExec(false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());
				
				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res) => {
					TurnObjectCurrent = null;
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.FULLMOON: {
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestFullMoonQuestSaveLevelUp req = new APIRequestFullMoonQuestSaveLevelUp();
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				requestList.Add(req);

				requestList.AddRange(GetRequestExec(false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());
				
				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res) => {
					TurnObjectCurrent = null;
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.MINE: {
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestMineQuestSaveLevelUp req = new APIRequestMineQuestSaveLevelUp();
				// The items gained during the mine run go with the level-up save. The saved list
				// is cleared only after the server accepts it.
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				// 獲得したアイテムを設定
				req.SetRewardList(SaveDataManager.Instance.MineGetRewardList);
				requestList.Add(req);

				requestList.AddRange(GetRequestExec(false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());
				
				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res) => {
					TurnObjectCurrent = null;
					// Clearing here, on success only, keeps the rewards for a retry if the request
					// fails.
					SaveDataManager.Instance.MineGetRewardListClear();
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.MINE_BEFORE: {
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestMineBeforeQuestSaveLevelUp req = new APIRequestMineBeforeQuestSaveLevelUp();
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				requestList.Add(req);
				
				
				requestList.AddRange(GetRequestExec(false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());
				
				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestRaidbossOccurrence());
				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, (res) => {
					TurnObjectCurrent = null;
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.ERRAND: {
				List<APIRequestBase> requestList = new List<APIRequestBase> ();
				APIRequestErrandRodoriQuestLevelUP req = new APIRequestErrandRodoriQuestLevelUP ();
				BattleManagerApi.SetRequestSaveBase (req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				requestList.Add (req);

				requestList.AddRange (GetRequestExec (false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());

				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add (new APIRequestUserStatus ());
				requestList.Add (new APIRequestRaidbossOccurrence ());
				return APIAgent.Instance.AccessHidden<APIResponseBase> (requestList, (res) => {
					TurnObjectCurrent = null;
					OnSuccess_QuestExecute ();
				}, OnError_QuestExecuteSave);
			}
			case QUEST_TYPE.DOOR: {
				List<APIRequestBase> requestList = new List<APIRequestBase> ();
				APIRequestDoorQuestLevelUP req = new APIRequestDoorQuestLevelUP ();
				// The buffered door points go with the level-up. The buffer is reset to 0 only in
				// the success callback, so a failed send keeps the points.
				req.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
				BattleManagerApi.SetRequestSaveBase (req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
				requestList.Add (req);

				requestList.AddRange (GetRequestExec (false));
				// ランク報酬確認
				requestList.Add (new APIRequestMissionGetRankup ());

				// クエストセーブ以外は new APIRequestWorldQuestExecute() 内に含まれる
				requestList.Add (new APIRequestUserStatus ());
				requestList.Add (new APIRequestRaidbossOccurrence ());
				return APIAgent.Instance.AccessHidden<APIResponseBase> (requestList, (res) => {
					TurnObjectCurrent = null;
					// 送信完了後にクリア
					masterDataManager.questWork.DoorPointTmpBuffer = 0;
					OnSuccess_QuestExecute ();
				}, OnError_QuestExecuteSave);
			}
		// METAL_RUSH, _DEBUG and any unlisted type reach here and send nothing.
		default:
			LogHelper.LogWarning ("@@@ illigal questType = " + questType);
			break;
		}
		// Null tells the caller that no request was sent.
		return null;
    }
    
}
