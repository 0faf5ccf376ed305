using UnityEngine;
using System.Collections.Generic;
using MasterDataTable;
using UnityEngine.UI;
using CardDefine;
using ConstantAssetInfo;
using SpriteEffect.SpriteLoader;
using Marquee;
using UI.QuestFinal;

/// <summary>
/// バトル動作全般
/// </summary>
public partial class BattleManager : RsSingleton<BattleManager>{

    #region ( Methods )

    /// <summary>
    /// クエストの開始タイプごとに処理を分ける
    /// </summary>
    /// <returns></returns>
	private Coroutine AccessClear(){
		// 質問データ
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		switch (questType)
		{
			case QUEST_TYPE.WORLD:
				APIRequestWorldQuestSaveClear worldReq = new APIRequestWorldQuestSaveClear();
				BattleManagerApi.SetRequestSaveBase(worldReq, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, m_CurrentTurn);
				if (m_questExecutionData.rewardList.questRewardList.Count > 0){
					worldReq.rewardList = m_questExecutionData.rewardList.questRewardList;
				}
				requestList.Add(worldReq);
				// ライブ活動 スクリプトで加算するコストを登録する処理
				SearchAddCostFromRewardList(worldReq.rewardList);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
						// 見えない
				}, OnError_QuestExecuteSave);
            case QUEST_TYPE.TUTORIAL:
                APIRequestTutorialMissionResult tutorialReq = new APIRequestTutorialMissionResult();
                tutorialReq.count = masterDataManager.questWork.PlayContinueCount;
                tutorialReq.actionId = questMissionStartData.actionId;
                tutorialReq.turnStart = m_StartTurn;
                tutorialReq.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
                requestList.Add(tutorialReq);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
                APIAgent.Instance.AccessHidden(requestList, (uQuestMissionResult res) => {
                    OnSuccess_QUEST_MISSION_RESULT();
                }, OnError_QUEST_MISSION_RESULT);
                break;
            case QUEST_TYPE.STORY:
                APIRequestStoryMissionResult storyReq = new APIRequestStoryMissionResult();
                storyReq.actionId = questMissionStartData.actionId;
                storyReq.turnStart = m_StartTurn;
                
                if (m_CurrentTurn > 0){
                    if (questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR){
                        storyReq.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
                    } else {
                        storyReq.turnEnd = questMissionStartData.turn[m_CurrentTurn - 1].turn;
                    }
                } else if (m_CurrentTurn == 0){
                    if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR ||
                        TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP){
                        if (questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR){
                            storyReq.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
                        } else {
                            storyReq.turnEnd = m_CurrentTurn;
                        }
                    } else {
                        storyReq.turnEnd = m_CurrentTurn;
                    }
                }
                requestList.Add(storyReq);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestRaidbossOccurrence());
				requestList.Add(new APIRequestRaidbossFreeCount());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
                APIAgent.Instance.AccessHidden(requestList, (uStoryQuestMissionResult res) => {
                    OnSuccess_QUEST_MISSION_RESULT();
                }, OnError_QUEST_MISSION_RESULT);
                break;
			case QUEST_TYPE.FULLMOON:
				var req = new APIRequestFullMoonQuestSaveSaveClear();
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, m_CurrentTurn);
				var data = masterDataManager.Instance.FullMoonQuestExecutionData;
				if (data != null && data.rewardList != null && data.rewardList.Count > 0) {
					List<uQuestRewardListData> list = new List<uQuestRewardListData>();
					if (data.rewardList[0].questRewardList.Count > 0){
						list.AddRange(data.rewardList[0].questRewardList.ToArray());
					}
					if (data.rewardList[0].areaRewardList.Count > 0){
						list.AddRange(data.rewardList[0].areaRewardList.ToArray());
					}
					if (data.rewardList[0].worldRewardList.Count > 0){
						list.AddRange(data.rewardList[0].worldRewardList.ToArray());
					}
					req.rewardList = list;
				}
				
				requestList.Add(req);
				requestList.Add(new APIRequestFullMoonQuestList());
				requestList.Add(new APIRequestFullMoonRewardStatus());
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					// 見えない
				}, OnError_QuestExecuteSave);
            case QUEST_TYPE.ERRAND:
				APIRequestErrandRodoriQuestClear clearErrand = new APIRequestErrandRodoriQuestClear();
				BattleManagerApi.SetRequestSaveBase(clearErrand, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, m_CurrentTurn);
				List<uQuestRewardListData> addReward = new List<uQuestRewardListData>();
				if (m_questExecutionData.rewardList.questRewardList != null && m_questExecutionData.rewardList.questRewardList.Count > 0 ){
					addReward.AddRange(m_questExecutionData.rewardList.questRewardList.ToArray());
				}
				if (m_questExecutionData.rewardList.areaRewardList != null && m_questExecutionData.rewardList.areaRewardList.Count > 0 ){
					addReward.AddRange(m_questExecutionData.rewardList.areaRewardList.ToArray());
				}
				if (m_questExecutionData.rewardList.worldRewardList != null && m_questExecutionData.rewardList.worldRewardList.Count > 0 ){
					addReward.AddRange(m_questExecutionData.rewardList.worldRewardList.ToArray());
				}
				clearErrand.rewardList = addReward;
				requestList.Add(clearErrand);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					// 見えない
				}, OnError_QuestExecuteSave);
            case QUEST_TYPE.DOOR:
                LogHelper.LogWarning("@@@@@@@@@@ CLERAR");
                break;
            case QUEST_TYPE.JOKERHOUSE:
				LogHelper.LogWarning("@@@ >> Joker House ClearAPI... check get joker card.");
				APIRequestJokerQuestSaveClear jokerReq = new APIRequestJokerQuestSaveClear();
				BattleManagerApi.SetRequestSaveBase(jokerReq, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, m_CurrentTurn);
				if (m_questExecutionData.rewardList != null) {
					List<uQuestRewardListData> list = new List<uQuestRewardListData>();
					if (m_questExecutionData.rewardList.questRewardList.Count > 0){
						list.AddRange(m_questExecutionData.rewardList.questRewardList.ToArray());
					}
					if (m_questExecutionData.rewardList.areaRewardList.Count > 0){
						list.AddRange(m_questExecutionData.rewardList.areaRewardList.ToArray());
					}
					if (jokerClearedAreaCount == 3 && m_questExecutionData.rewardList.worldRewardList.Count > 0){
						list.AddRange(m_questExecutionData.rewardList.worldRewardList.ToArray());
					}
					jokerReq.rewardList = list;
				}
				requestList.Add(jokerReq);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					// 見えない
				}, OnError_QuestExecuteSave);
			case QUEST_TYPE.METAL_RUSH:
				APIRequestMetalRushQuestSaveClear metalReq = new APIRequestMetalRushQuestSaveClear();
				BattleManagerApi.SetRequestSaveBase(metalReq, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, m_CurrentTurn);
				List<uQuestRewardListData> metalList = new List<uQuestRewardListData>();
				if (m_questExecutionData.rewardList.questRewardList.Count > 0){
					metalList.AddRange(m_questExecutionData.rewardList.questRewardList.ToArray());
				}
					if (m_questExecutionData.rewardList.worldRewardList.Count > 0){
						metalList.AddRange(m_questExecutionData.rewardList.worldRewardList.ToArray());
					}

				metalReq.rewardList = metalList;
				requestList.Add(metalReq);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					// 見えない
				}, OnError_QuestExecuteSave);
			case QUEST_TYPE.AVALON_WAR:
				APIRequestAvalonWarSaveClear avalonReq = new APIRequestAvalonWarSaveClear();
				BattleManagerApi.SetRequestSaveBase(avalonReq, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, m_CurrentTurn);
				List<uQuestRewardListData> avalonRewardList = new List<uQuestRewardListData>();
				if (m_questExecutionData.rewardList.questRewardList.Count > 0){
					avalonRewardList.AddRange(m_questExecutionData.rewardList.questRewardList.ToArray());
				}
				if (m_questExecutionData.rewardList.worldRewardList.Count > 0){
					avalonRewardList.AddRange(m_questExecutionData.rewardList.worldRewardList.ToArray());
				}
				avalonReq.rewardList = avalonRewardList;
				requestList.Add(avalonReq);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				requestList.Add(new APIRequestAvalonWarTop());
				requestList.Add(new APIRequestAvalonWarMovieList());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					// 見えない
				}, OnError_QuestExecuteSave);
			case QUEST_TYPE.MINE:
				LogHelper.LogWarning("Mine Invalid ActionType.");
				break;
			case QUEST_TYPE.MINE_BEFORE:
				LogHelper.LogWarning("MineBefore Invalid ActionType.");
				break;
            case QUEST_TYPE._DEBUG:
                OnSuccess_QUEST_MISSION_RESULT();
                break;
        }
		return null;
	}

    /// <summary>
    /// クエストワープ
    /// </summary>
    /// <returns></returns>
	private Coroutine AccessQuestWarp(){
		switch (questType){
			case QUEST_TYPE.FULLMOON:
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				
				var req = new APIRequestFullMoonQuestSaveQuestWarp();
				BattleManagerApi.SetRequestSaveBase(req, m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_WARP, m_CurrentTurn);
				req.actionData1 = masterDataManager.questWork.SelectQuestId;
				req.actionData2 = masterDataManager.questWork.WarpAfterQuestId;
				int fromQuestId = masterDataManager.questWork.SelectQuestId;
				int toQuestId = masterDataManager.questWork.WarpAfterQuestId;//no 001-001-101
				if( toQuestId%1000 == 101 ) toQuestId--;
				List<int> listWarp = new List<int>();
				for(int i=toQuestId;i>fromQuestId;i--){
					listWarp.Add (i);
				}
				var fullMoonData = masterDataManager.Instance.FullMoonQuestExecutionData;
				List<uFullMoonQuestReward> list = fullMoonData == null ? null : fullMoonData.rewardList;
				if (list != null){
					req.rewardList = UIFullMoon.GetWarpRward(listWarp, list, toQuestId-fromQuestId);
				}
				
				requestList.Add(req);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestFullMoonQuestList());
				requestList.Add(new APIRequestFullMoonRewardStatus());
				requestList.Add(new APIRequestCardList());
				requestList.Add(new APIRequestCardGetNum());
				requestList.Add(new APIRequestItemList());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					// 見えない
					OnSuccess_QuestExecute();
				}, OnError_QuestExecuteSave);
			default:
				LogHelper.LogWarning("@@@ illigal QuestWarp");
				break;
		}
		return null;
	}
	private Coroutine AccessDoorPt(eDOOR_POINT_RESULT doorPointResult){
		switch (questType){
			case QUEST_TYPE.DOOR:
					totalBafferDoorPoint += masterDataManager.questWork.DoorPointTmpBuffer;
					if (doorPointResult == eDOOR_POINT_RESULT.LOSE){
						totalBafferDoorPoint /= 2;
					}

					int currentPoint = masterDataManager.Instance.DoorQuest.worldStatus.point + totalBafferDoorPoint;
				totalBafferDoorPoint = 0;
					List<APIRequestBase> requestList = new List<APIRequestBase>();
					APIRequestDoorQuestPt reqPt = new APIRequestDoorQuestPt();
					reqPt.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
					reqPt.actionData2 = (int)doorPointResult;
					reqPt.stepList = m_questExecutionData.stepList;
					reqPt.questId = m_questExecutionData.questId;
					reqPt.actionType = (int)uQuestExecutionDataBase.eQuestActionType.DOOR_PT;
					reqPt.stepCount = 0;
					var doorReward = new List<uDoorQuestRewardList>();
				if (masterDataManager.Instance.DoorQuestReward.rewardStatus != null && masterDataManager.Instance.DoorQuestReward.rewardStatus.Count > 0){
					foreach (var reward in masterDataManager.Instance.DoorQuestReward.rewardStatus){
						if (reward.borderPoint >= 10000){
							continue;
						}
						if (reward.borderPoint <= currentPoint){
							if (reward.receiveFlg == 0){
								doorReward.Add(reward.rewardList[0]);
								if (reward.borderPoint < 10000){
									doorGettingReward.Add(reward);
								}
							}
						} else {
							break;
						}
					}
				}
					reqPt.rewardList = doorReward;
					requestList.Add(reqPt);
					requestList.Add(new APIRequestUserStatus());
					requestList.Add(new APIRequestDoorQuestReward());
					requestList.Add(new APIRequestCardList());
					requestList.Add(new APIRequestCardGetNum());
					requestList.Add(new APIRequestItemList());
                    requestList.Add(new APIRequestSystemGetTime());
					return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
						RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint = 0;
						RsSingleton<SaveDataManager>.Instance.Save();
					}, OnError_QuestExecute);
			default:
				break;
		}
		return null;
	}
	private Coroutine AccessDoorClear(){
		switch (questType){
			case QUEST_TYPE.DOOR:
				totalBafferDoorPoint += masterDataManager.questWork.DoorPointTmpBuffer;
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				APIRequestDoorQuestClear reqPt = new APIRequestDoorQuestClear();
				reqPt.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
				reqPt.stepList = m_questExecutionData.stepList;
				reqPt.questId = m_questExecutionData.questId;
				reqPt.actionType = (int)BattleManagerApi.ACTION_TYPE.QUEST_CLEAR;
				reqPt.stepCount = 0;
				requestList.Add(reqPt);
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestDoorQuest());
				requestList.Add(new APIRequestDoorQuestReward());
                requestList.Add(new APIRequestSystemGetTime());
				return APIAgent.Instance.AccessHidden(requestList, (APIResponseBase res) => {
					
				}, OnError_QuestExecute);
			default:
				break;
		}
		return null;
	}

	/// <summary>
	/// リクエスト項目 -> APIRequestRaidbossOccurrence
	/// リクエスト項目 -> APIRequestRaidbossFreeCount
	/// リクエスト項目 -> APIRequestRaidbossRareLeagueAssign
	/// リクエスト項目 -> APIRequestRaidbossRareEventInfo
	/// リクエスト項目 -> APIRequestRaidbossList
	/// リクエスト項目 -> APIRequestRaidbossProgress
	/// リクエスト項目 -> APIRequestUserStatus
	/// リクエスト項目 -> APIRequestUserMarquee -> AddRequestMarquee
	/// </summary>
	/// <param name="requestList"></param>
	/// <returns></returns>
	private List<APIRequestBase> AddRangeStartCommonFormat(List<APIRequestBase> requestList){
		requestList.Add(new APIRequestRaidbossOccurrence());
		requestList.Add(new APIRequestRaidbossFreeCount());
		requestList.Add(new APIRequestRaidbossRareLeagueAssign());
		requestList.Add(new APIRequestRaidbossRareEventInfo());
		requestList.Add(new APIRequestRaidbossList());
		
		APIRequestRaidbossProgress reqPro = new APIRequestRaidbossProgress();
		reqPro.raidbossIds = new System.Collections.Generic.List<object>();
		reqPro.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);
		requestList.Add(reqPro);
		requestList.Add(new APIRequestUserStatus());
		//add Marquee
		requestList = AddRequestMarquee(requestList);

		return requestList;
	}

	/// <summary>
	/// リクエスト項目 -> APIRequestUserMarquee
	/// </summary>
	/// <param name="requestList"></param>
	/// <returns></returns>
	private List<APIRequestBase> AddRequestMarquee(List<APIRequestBase> requestList){
		APIRequestUserMarquee req = new APIRequestUserMarquee();
		switch (questType){
			case QUEST_TYPE.FULLMOON:
				req.SetCategory(APIRequestUserMarquee.CATEGORY.FULLMOON);
				requestList.Add(req);
				break;
			case QUEST_TYPE.JOKERHOUSE:
				req.SetCategory(APIRequestUserMarquee.CATEGORY.JOKER_QUEST);
				requestList.Add(req);
				break;
			case QUEST_TYPE.MINE_BEFORE:
				req.SetCategory(APIRequestUserMarquee.CATEGORY.MINE_BEFORE_QUEST);
				requestList.Add(req);
				break;
			case QUEST_TYPE.ERRAND:
				req.SetCategory(APIRequestUserMarquee.CATEGORY.RODOLI_EVENT);
				requestList.Add(req);
				break;
		}
		return requestList;
	}


	private List<APIRequestBase> GetRequestExec(bool isFirst = true){
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		switch (questType)
		{
			case QUEST_TYPE.WORLD: {
                // 質問データ
				APIRequestWorldQuestExecute req = new APIRequestWorldQuestExecute();
                req.isForceRetry = true;
				req.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(req);
				
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				}

                return requestList;
            }
            case QUEST_TYPE.TUTORIAL:
                APIRequestTutorialMissionStart tutorialReq = new APIRequestTutorialMissionStart();
                tutorialReq.count = masterDataManager.questWork.PlayContinueCount;
                requestList.Add(tutorialReq);

                return requestList;
            case QUEST_TYPE.STORY:
                APIRequestStoryMissionStart storyReq = new APIRequestStoryMissionStart();
                storyReq.missionId = masterDataManager.questWork.SelectMissionId;
                requestList.Add(storyReq);
				requestList.Add(new APIRequestRaidbossOccurrence());
				requestList.Add(new APIRequestRaidbossFreeCount());
				requestList.Add(new APIRequestRaidbossList());
                return requestList;
            case QUEST_TYPE.FULLMOON:
				APIRequestFullMoonQuestExecute fullmoonReq = new APIRequestFullMoonQuestExecute();
				fullmoonReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(fullmoonReq);
				
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				} else {
					requestList.Add(new APIRequestRaidbossOccurrence());
					requestList.Add(new APIRequestRaidbossFreeCount());
				}
                return requestList;
			case QUEST_TYPE.ERRAND:
				APIRequestErrandRodoriQuestEmulate errandReq = new APIRequestErrandRodoriQuestEmulate();
				errandReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(errandReq);
				
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				} else {
					requestList.Add(new APIRequestRaidbossOccurrence());
					requestList.Add(new APIRequestRaidbossFreeCount());
				}
                return requestList;
            case QUEST_TYPE.DOOR:
                APIRequestDoorQuestExecEmulate doorReq = new APIRequestDoorQuestExecEmulate();
                doorReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(doorReq);
				
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				} else {
					requestList.Add(new APIRequestRaidbossOccurrence());
					requestList.Add(new APIRequestRaidbossFreeCount());
				}
                return requestList;
            case QUEST_TYPE.JOKERHOUSE:
				APIRequestJokerQuestExecute jokerReq = new APIRequestJokerQuestExecute();
				jokerReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(jokerReq);
				if (isFirst){
					requestList.Add(new APIRequestJokerQuestMarquee());//マスタ更新用
					requestList = AddRangeStartCommonFormat(requestList);
				} else {
					requestList.Add(new APIRequestRaidbossOccurrence());
					requestList.Add(new APIRequestRaidbossFreeCount());
				}
                return requestList;
			case QUEST_TYPE.METAL_RUSH:
				APIRequestMetalRushQuestExecute metalReq = new APIRequestMetalRushQuestExecute();
				metalReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(metalReq);
				if (isFirst){
					APIRequestMetalRushSubjugationReward reward = new APIRequestMetalRushSubjugationReward();
					requestList.Add(reward);
					APIRequestMetalRushRankingData ranking = new APIRequestMetalRushRankingData();
					//イベント番号
					ranking.worldId = masterDataManager.questWork.SelectWorldId;
					requestList.Add(ranking);
					requestList = AddRangeStartCommonFormat(requestList);
				} else {
					requestList.Add(new APIRequestRaidbossOccurrence());
					requestList.Add(new APIRequestRaidbossFreeCount());
				}
                return requestList;
			case QUEST_TYPE.AVALON_WAR:
				APIRequestAvalonWarExecute avalonReq = new APIRequestAvalonWarExecute();
				avalonReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(avalonReq);
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				} else {
					requestList.Add(new APIRequestRaidbossOccurrence());
					requestList.Add(new APIRequestRaidbossFreeCount());
				}
                return requestList;
            case QUEST_TYPE.MINE:
				APIRequestMineQuestExecute mineReq = new APIRequestMineQuestExecute();
				mineReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(mineReq);
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				}
                return requestList;
			case QUEST_TYPE.MINE_BEFORE:
				APIRequestMineBeforeQuestExecute mineBeforeReq = new APIRequestMineBeforeQuestExecute();
				mineBeforeReq.questId = masterDataManager.questWork.SelectQuestId;
				requestList.Add(mineBeforeReq);
				if (isFirst){
					requestList = AddRangeStartCommonFormat(requestList);
				}
                return requestList;

#if _CHEAT || _DEBUG
			case QUEST_TYPE._DEBUG: {
				// デバッグ専用
					questMissionStartData = new uQuestMissionResultData();
					questMissionStartData.beforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
					questMissionStartData.needStamina = 0;
					questMissionStartData.specialZoneStockStatus = new uQuestSpecialZoneStockStatus();
					questMissionStartData.turn = new System.Collections.Generic.List<uQuestMissionTurnData>();
					int DEBUG_LOOP = 1;
					for(int i = 0; i < DEBUG_LOOP; ++i){
						uQuestMissionTurnData turnData = new uQuestMissionTurnData();
						turnData.turn = 1;
						turnData.enemy = 7;
						turnData.enemyHp = 1;
						turnData.hitEvent = uQuestMissionTurnData.eEventType.CLEAR;
						turnData.clearData = new uQuestMissionClearData();
						turnData.clearData.nextStatus = uQuestMissionClearData.eNextStatus.OPEN_MISSION;
						turnData.exp = 3;
						turnData.money = 10;
						turnData.gauge = 5;
						turnData.turnBeforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
						turnData.stamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
						turnData.stockUp = 0;
						turnData.stockGauge = 0;
						turnData.addStockGauge = 0;
						questMissionStartData.turn.Add(turnData);
					}
				}
                break;
#endif
        }
        return null;
	}


	#endregion
}
