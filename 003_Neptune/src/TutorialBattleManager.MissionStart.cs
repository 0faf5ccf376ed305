/*
 * Starts a battle mission for the current quest type: each branch builds the server requests that
 * type needs, sends them through APIAgent.AccessHidden and routes the reply to a success or error
 * handler. Most types batch a quest-execute request with some mix of raidboss, mission-info and
 * user-status requests and finish in OnSuccess_QuestExecute. Story and tutorial types finish in
 * OnSuccess_QUEST_MISSION_START instead. The tutorial type reads a stored response by key and
 * places it in masterDataManager.Instance.QuestMissionStart itself. The debug type builds a fixed
 * mission locally with no request at all.
 */
using System.Collections.Generic;
using App.Common;
using UnityEngine;

public partial class TutorialBattleManager: RsSingleton<TutorialBattleManager>
{
#region impl
    /// <summary>
    /// Returns the coroutine from AccessHidden so the caller can yield on it; the METAL_RUSH and
    /// _DEBUG branches, and any quest type with no case, return null instead.
    /// </summary>
    public UnityEngine.Coroutine __RequestMissionStart()
    {
        this.QuestDebugLog("RequestMissionStart");
        // Set before the switch, so it is true even on branches that send no request; nothing in
        // this method sets it back.
        this.isApiConnecting = true;
        APIAccessParameter param = new APIAccessParameter();

        switch(this.questType)
        {
		case (QUEST_TYPE.WORLD):
		{
			// World quests send seven requests in one batch, in this order: execute for the
			// selected quest, raidboss occurrence, rare league assign, rare event info, mission
			// info for the selected world, raidboss progress, then user status.
			List<APIRequestBase> requests = new List<APIRequestBase>();
			
			APIRequestWorldQuestExecute request = new APIRequestWorldQuestExecute();
			request.questId = masterDataManager.questWork.SelectQuestId;
			requests.Add(request);
			
			requests.Add(new APIRequestRaidbossOccurrence());
			requests.Add(new APIRequestRaidbossRareLeagueAssign());
			requests.Add(new APIRequestRaidbossRareEventInfo());
			
			APIRequestQuestMissionInfo missionInfoRequest = new APIRequestQuestMissionInfo();
			missionInfoRequest.worldId = masterDataManager.questWork.SelectWorldId;
			requests.Add(missionInfoRequest);
			
			APIRequestRaidbossProgress raidbossProgressRequst = new APIRequestRaidbossProgress();
			raidbossProgressRequst.raidbossIds = new List<object>();
			// The progress list holds exactly one id, taken from displayData2 of the selected
			// area.
			raidbossProgressRequst.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);
			requests.Add(raidbossProgressRequst);
			
			requests.Add(new APIRequestUserStatus());
			// The success callback ignores the typed response and only calls
			// OnSuccess_QuestExecute; failures go to OnError_QuestExecute.
			return APIAgent.Instance.AccessHidden<uQuestExecutionDataBase>(requests, (uQuestExecutionDataBase res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
			}
		case (QUEST_TYPE.TUTORIAL):
		{
			//チュートリアル用の特殊システム
			APIRequestDatabaseUnityAssign req = new APIRequestDatabaseUnityAssign();
			// The continue count is clamped to the range 1 to 3 and written back to questWork, so
			// for example 0 becomes 1 and 5 becomes 3.
			if (masterDataManager.questWork.PlayContinueCount <= 0) masterDataManager.questWork.PlayContinueCount = 1;
			if (masterDataManager.questWork.PlayContinueCount > 3) masterDataManager.questWork.PlayContinueCount = 3;
			// With the clamp the key is always one of TU0501Count1, TU0501Count2 or TU0501Count3.
			req.unityKey = "TU0501Count" + masterDataManager.questWork.PlayContinueCount;
			return APIAgent.Instance.AccessHidden<uDataBaseUnityAssign>(req, // 成功
				(uDataBaseUnityAssign res) => {
					// Only the first valueList entry is read; its unityValue is parsed by MiniJSON
					// into a dictionary and turned into a uQuestMissionStart.
					uQuestMissionStart missionStart = APIResponseBase.CreateInstanceMethod<uQuestMissionStart>( MiniJSON.Json.Deserialize(res.valueList[0].unityValue) as Dictionary<string, object>);
					// Stored before the handler runs so that OnSuccess_QUEST_MISSION_START finds
					// the mission data in place.
					masterDataManager.Instance.QuestMissionStart = missionStart;
					this.OnSuccess_QUEST_MISSION_START();
				}, // 失敗時はHidden
				(APIError x) => {
				});
		}
			
        case (QUEST_TYPE.STORY):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Story quests send mission start for the selected mission, raidboss occurrence and
            // raidboss list, and use the mission-start success and error handlers.
            APIRequestStoryMissionStart reqSMS = new APIRequestStoryMissionStart();
            reqSMS.missionId = masterDataManager.questWork.SelectMissionId;
            requests.Add(reqSMS);
            requests.Add(new APIRequestRaidbossOccurrence());

			APIRequestRaidbossList reqRBL = new APIRequestRaidbossList();
			requests.Add(reqRBL);

            return APIAgent.Instance.AccessHidden<uStoryQuestMissionStart>(requests, (uStoryQuestMissionStart res) => {
				this.OnSuccess_QUEST_MISSION_START();
			}, this.OnError_QUEST_MISSION_START);
        }
		
        case (QUEST_TYPE.FULLMOON):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Full moon quests send a single execute request for the selected quest id.
            APIRequestFullMoonQuestExecute request = new APIRequestFullMoonQuestExecute();
            request.questId = masterDataManager.questWork.SelectQuestId;
            requests.Add(request);

            return APIAgent.Instance.AccessHidden<uFullMoonQuestExecutionData>(requests, (uFullMoonQuestExecutionData res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
        }
        case (QUEST_TYPE.ERRAND):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Errand quests send a single emulate request for the selected quest id.
            APIRequestErrandRodoriQuestEmulate request = new APIRequestErrandRodoriQuestEmulate();
            request.questId = masterDataManager.questWork.SelectQuestId;
            requests.Add(request);

            return APIAgent.Instance.AccessHidden<uErrandRodoriQuestEmulate>(requests, (uErrandRodoriQuestEmulate res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
        }
        case (QUEST_TYPE.DOOR):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Door quests send a single emulate request for the selected quest id.
            APIRequestDoorQuestExecEmulate request = new APIRequestDoorQuestExecEmulate();
            request.questId = masterDataManager.questWork.SelectQuestId;
            requests.Add(request);

            return APIAgent.Instance.AccessHidden<uDoorQuestExecEmulate>(requests, (uDoorQuestExecEmulate res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
        }
        case (QUEST_TYPE.JOKERHOUSE):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Joker house quests send the same seven-request batch as world quests; only the
            // execute request and the response type differ.
            APIRequestJokerQuestExecute request = new APIRequestJokerQuestExecute();
            request.questId = masterDataManager.questWork.SelectQuestId;
            requests.Add(request);

            requests.Add(new APIRequestRaidbossOccurrence());
            requests.Add(new APIRequestRaidbossRareLeagueAssign());
            requests.Add(new APIRequestRaidbossRareEventInfo());

            APIRequestQuestMissionInfo missionInfoRequest = new APIRequestQuestMissionInfo();
            missionInfoRequest.worldId = masterDataManager.questWork.SelectWorldId;
            requests.Add(missionInfoRequest);

            APIRequestRaidbossProgress raidbossProgressRequst = new APIRequestRaidbossProgress();
            raidbossProgressRequst.raidbossIds = new List<object>();
            raidbossProgressRequst.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);
            requests.Add(raidbossProgressRequst);

            requests.Add(new APIRequestUserStatus());
            return APIAgent.Instance.AccessHidden<uJokerQuestExecutionData>(requests, (uJokerQuestExecutionData res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
        }
        case (QUEST_TYPE.METAL_RUSH):
        {
            // No request is sent; control falls to the final return null.
            break;
        }
        case (QUEST_TYPE.MINE):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Mine quests send the execute request plus user status only.
            APIRequestMineQuestExecute request = new APIRequestMineQuestExecute();
            request.questId = masterDataManager.questWork.SelectQuestId;
            requests.Add(request);

            requests.Add(new APIRequestUserStatus());

            return APIAgent.Instance.AccessHidden<uMineQuestExecutionData>(requests, (uMineQuestExecutionData res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
        }
        case (QUEST_TYPE.MINE_BEFORE):
        {
            List<APIRequestBase> requests = new List<APIRequestBase>();

            // Mine-before quests send the world batch without the mission-info request, so six
            // requests in all.
            APIRequestMineBeforeQuestExecute request = new APIRequestMineBeforeQuestExecute();
            request.questId = masterDataManager.questWork.SelectQuestId;
            requests.Add(request);

            requests.Add(new APIRequestRaidbossOccurrence());
            requests.Add(new APIRequestRaidbossRareLeagueAssign());
            requests.Add(new APIRequestRaidbossRareEventInfo());

            APIRequestRaidbossProgress raidbossProgressRequst = new APIRequestRaidbossProgress();
            raidbossProgressRequst.raidbossIds = new List<object>();
            raidbossProgressRequst.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);
            requests.Add(raidbossProgressRequst);

            requests.Add(new APIRequestUserStatus());

            return APIAgent.Instance.AccessHidden<uMineBeforeQuestExecutionData>(requests, (uMineBeforeQuestExecutionData res) => { this.OnSuccess_QuestExecute(); }, this.OnError_QuestExecute);
        }

        case (QUEST_TYPE._DEBUG):
        {
            // The debug branch fills QuestMissionStart locally, replacing any previous value, with
            // no server call.
            masterDataManager.Instance.QuestMissionStart = new uQuestMissionStart();
            masterDataManager.Instance.QuestMissionStart.missionResult = new uQuestMissionResultData();
            // Stamina before the mission is the player's current stamina and the cost is 0, so
            // stamina does not change.
            masterDataManager.Instance.QuestMissionStart.missionResult.beforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
            masterDataManager.Instance.QuestMissionStart.missionResult.needStamina = 0;

            masterDataManager.Instance.QuestMissionStart.missionResult.specialZoneStockStatus = new uQuestSpecialZoneStockStatus();

            //ターン版
            masterDataManager.Instance.QuestMissionStart.missionResult.turn = new List<uQuestMissionTurnData>();
            // Builds 20 identical turns; each has turn number 1, enemy 7 with 1 HP, no event, 3
            // exp, 10 money and gauge 5, and both stamina fields equal to the current stamina.
            for (int _i = 0; _i < 20; _i++) {
                uQuestMissionTurnData data = new uQuestMissionTurnData ();
                data.turn = 1;
                data.enemy = 7;	//モンスターID
                data.enemyHp = 1;
                data.hitEvent = uQuestMissionTurnData.eEventType.NONE;
                data.exp = 3;
                data.money = 10;
                data.gauge = 5;
                data.turnBeforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                data.stamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                data.stockUp = 0;
                data.stockGauge = 0;
                data.addStockGauge = 0;

                masterDataManager.Instance.QuestMissionStart.missionResult.turn.Add (data);
            }

            // The handler runs synchronously before the method returns null.
            this.OnSuccess_QUEST_MISSION_START();
            break;
        }
        }

        // Reached by METAL_RUSH, by _DEBUG after its handler has run, and by any quest type
        // without a case.
        return null;
    }
#endregion //impl
}
