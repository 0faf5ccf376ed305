/*
 * Sends the server requests that save quest progress, mission results and boss battles, and takes
 * in the data those requests return. Each request method switches on questType to build the
 * matching save or result request. It usually batches that request with a user-status request and,
 * for most quest types, with raid-boss and card-list requests, then sends the batch through
 * APIAgent. isApiConnecting is set to true before a request goes out, and the success handlers set
 * it back to false. OnSuccess_QUEST_MISSION_START sets m_CurrentTurn to -1 and also sets
 * m_StartTurn. The result and boss requests later read both values, so mission start has to be
 * handled before those requests are built.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// クエストバトルのマネージャ
public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
#region ミッションのAPI

	/**
	 *	ミッションのリクエスト (リザルト)
	 */
	private Coroutine RequestMissionResult( bool isApiMissionForStory=false)
	{
		// These logs record the two values that decide what is sent: the turn index picks the step
		// count and step slice, and the quest state picks the story turnEnd.
		QuestDebugLog( "RequestMissionResult : CurrentTurn " + m_CurrentTurn );

		QuestDebugLog( "RequestMissionResult : questState " + questState );

		// This flag stays true until OnSuccess_QuestExecuteSave or OnSuccess_QUEST_MISSION_RESULT
		// clears it, so other code can poll it to tell when the server has answered.
		isApiConnecting = true;

		APIAccessParameter param = new APIAccessParameter();

		// Most cases return the coroutine from APIAgent so the caller can yield on it. Cases that
		// break instead fall through to the final return null: full-moon warp, Joker appearance,
		// metal rush and debug. The door point and quest clear types return null directly.
		switch(questType)
		{
			case QUEST_TYPE.WORLD:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();

				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;

				// The action type has already been copied into questWork before this request is
				// built, so later handlers can read it even if the execution data changes.
				APIRequestWorldQuestSave apiRequestWorldQuestSave = new APIRequestWorldQuestSave ();
				
				apiRequestWorldQuestSave.questId	= m_questExecutionData.questId;
				apiRequestWorldQuestSave.actionType	= (int)m_questExecutionData.actionType;
				// m_CurrentTurn is a zero-based index into the steps, so the count is one higher.
				// For example, m_CurrentTurn 2 gives stepCount 3. Right after mission start
				// m_CurrentTurn is -1, which gives 0.
				apiRequestWorldQuestSave.stepCount	= m_CurrentTurn + 1;
				
				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				// This loop copies the steps from index 0 through m_CurrentTurn and stops at the
				// first later step. With 5 steps and m_CurrentTurn 2 it sends steps 0, 1 and 2. If
				// the list is shorter, all of it is sent. If m_CurrentTurn is -1, nothing is sent.
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if( count <= m_CurrentTurn )
					{
						tmpList.Add( stepTmp );
					}
					else
					{
						break;	
					}
					count ++;
				}
				apiRequestWorldQuestSave.stepList = new List<uQuestActionStepListData>();
				apiRequestWorldQuestSave.stepList	= tmpList;
				

				// Only card choice and raid appearance fill the action data. Card choice sends the
				// reward picked in questWork. Raid appearance sends the boss id and level from the
				// first action entry, so action must hold at least one element for those types.
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE )
				{
					apiRequestWorldQuestSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
				}
				else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
					  || m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR)
				{
					apiRequestWorldQuestSave.actionData1 = m_questExecutionData.action[0].raidBossId;
					apiRequestWorldQuestSave.actionData2 = m_questExecutionData.action[0].raidLevel;
				}

				
				// The save request goes first in the batch, followed by user status, raid
				// occurrence, raid list and, when needed, the card list.
				reqList.Add(apiRequestWorldQuestSave);

				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
				reqList.Add(apiRaidbossOccurrence);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossList apiRaidbossList =  new APIRequestRaidbossList();
				reqList.Add(apiRaidbossList);
				
				// IsGetCard is consumed here. Once the card-list request is queued the flag goes
				// back to false, so the next save leaves the card list out until something sets
				// the flag again.
				if( masterDataManager.questWork.IsGetCard == true)
				{
					APIRequestCardList apiCardList = new APIRequestCardList();
					reqList.Add(apiCardList);
					
					masterDataManager.questWork.IsGetCard = false;
				}
				
				// The success callback ignores the batched response. It only clears
				// isApiConnecting through OnSuccess_QuestExecuteSave.
				return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList,
				                                                                (res)=>
				{
					this.OnSuccess_QuestExecuteSave();
				},
				                                                                OnError_QuestExecuteSave);
			}
			// The tutorial does not save progress. It reads a stored value whose key ends in
			// PlayContinueCount. OnSuccess_QUEST_MISSION_RESULT increments that count, so
			// successive calls read "TU0502Count0", then "TU0502Count1", and so on.
			case QUEST_TYPE.TUTORIAL:
			{
				APIRequestDatabaseUnityAssign apiUnityAssign = new APIRequestDatabaseUnityAssign();
				apiUnityAssign.unityKey = "TU0502Count" + masterDataManager.questWork.PlayContinueCount;
				
				
				return APIAgent.Instance.AccessHidden<uDataBaseUnityAssign>(apiUnityAssign,
				                                                            (res)=>
				{
					// Only the first returned value is used. Its JSON text is parsed into a
					// dictionary and turned into a uQuestMissionResult. That result is stored
					// where OnSuccess_QUEST_MISSION_RESULT reads it for the tutorial quest type.
					var resultJson = MiniJSON.Json.Deserialize( res.valueList[0].unityValue ) as Dictionary<string, object>;
					
					uQuestMissionResult missionResult = APIResponseBase.CreateInstanceMethod<uQuestMissionResult>( resultJson );
					
					masterDataManager.Instance.QuestMissionResult = missionResult;
					
					this.OnSuccess_QUEST_MISSION_RESULT();
				}, (x)=>
				{
				});
			}
			// Story quests send a turn range, not a step list. The start is m_StartTurn, and the
			// end depends on the current turn index and whether the quest ended in a clear.
			case QUEST_TYPE.STORY:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();
				
				APIRequestStoryMissionResult apiRequestStoryMissionResult = new APIRequestStoryMissionResult();
				
				apiRequestStoryMissionResult.actionId = questMissionStartData.actionId;

				apiRequestStoryMissionResult.turnStart = m_StartTurn;

				// For a positive index, a clear or attack end reports the current entry's turn
				// number, and any other state reports the previous entry's. For example, with
				// m_CurrentTurn 3, a clear sends turn[3].turn and any other state sends
				// turn[2].turn. A negative index leaves turnEnd unassigned.
				if( m_CurrentTurn > 0)
				{
					//クリア時はこの処理を行わない(turnEndを上書きしない。
					if(questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR ){
						apiRequestStoryMissionResult.turnEnd = questMissionStartData.turn[ m_CurrentTurn ].turn;
					}else{
						apiRequestStoryMissionResult.turnEnd = questMissionStartData.turn[ m_CurrentTurn - 1 ].turn;
					}
				}
				else if( m_CurrentTurn == 0)
				{
					// At index 0 the current turn's event type also matters. Only a clear or
					// level-up event combined with a cleared state sends turn[0].turn. Every other
					// combination sends the index itself, 0, not a turn number.
					if( TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR ||
					    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP)
					{
						//クリア時はこの処理を行わない(turnEndを上書きしない。
						if(questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR )
						{
							apiRequestStoryMissionResult.turnEnd = questMissionStartData.turn[ m_CurrentTurn ].turn;
						}
						else
						{
							apiRequestStoryMissionResult.turnEnd = m_CurrentTurn ;
						}
					}
					else
					{
						apiRequestStoryMissionResult.turnEnd = m_CurrentTurn ;
					}
				}


				reqList.Add(apiRequestStoryMissionResult);
				
				APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
				reqList.Add(apiRaidbossOccurrence);
				
				// The rank-up mission request is added only when the caller passes true. It goes
				// between the raid request and the user-status request.
				if(isApiMissionForStory)
				{
					APIRequestMissionGetRankup apiMissionGetRankup = new APIRequestMissionGetRankup();
					reqList.Add( apiMissionGetRankup );
				}

				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);
				
				
				// For story quests the success handler sets questMissionResultData to null, so the
				// typed response is not kept here.
				return APIAgent.Instance.AccessHidden<uStoryQuestMissionResult>(reqList,
				                                                                (res)=>
				{
					this.OnSuccess_QUEST_MISSION_RESULT();
				},
				                                                                OnError_QUEST_MISSION_RESULT);
			}
			case QUEST_TYPE.FULLMOON:
			{
				// A warp action starts the SetClearFullMoon coroutine and sends no save. The break
				// makes this method return null.
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP )
				{
					RsUtil.StartCoroutineSafe(this, SetClearFullMoon());
					break;
				}


				List<APIRequestBase> reqList = new List<APIRequestBase> ();

				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;

				APIRequestFullMoonQuestSave apiRequestFullMoonQuestSave = new APIRequestFullMoonQuestSave ();
				
				apiRequestFullMoonQuestSave.questId	= m_questExecutionData.questId;
				apiRequestFullMoonQuestSave.actionType	= (int)m_questExecutionData.actionType;
				apiRequestFullMoonQuestSave.stepCount	= m_CurrentTurn + 1;

				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				// This loop keeps the same steps as the world case, indices 0 through
				// m_CurrentTurn, but checks the limit before adding each step.
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if (count > m_CurrentTurn)
					{
						break;
					}
					
					tmpList.Add (stepTmp);
					count++;
				}
				apiRequestFullMoonQuestSave.stepList = new List<uQuestActionStepListData>();
				apiRequestFullMoonQuestSave.stepList	= tmpList;
				
				// Full moon sends raid data only for rare raid appearance. A plain raid appearance
				// leaves actionData1 and actionData2 unset.
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE )
				{
					apiRequestFullMoonQuestSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
				}
				else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR )
				{
					apiRequestFullMoonQuestSave.actionData1 = m_questExecutionData.action[0].raidBossId;
					apiRequestFullMoonQuestSave.actionData2 = m_questExecutionData.action[0].raidLevel;
				}
				else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP )
				{
					apiRequestFullMoonQuestSave.actionData1 = masterDataManager.questWork.SelectQuestId;

					var idList = new List<int>();
					if(m_questExecutionData.action[0].warpWorldQuestId1 > 0)
					{
						idList.Add( m_questExecutionData.action[0].warpWorldQuestId1 );
					}
					if(m_questExecutionData.action[0].warpWorldQuestId2 > 0)
					{
						idList.Add( m_questExecutionData.action[0].warpWorldQuestId2 );
					}
					if(m_questExecutionData.action[0].warpWorldQuestId3 > 0)
					{
						idList.Add( m_questExecutionData.action[0].warpWorldQuestId3 );
					}

					int randomId  = RsUtil.RandomAt<int>( idList );
					
					apiRequestFullMoonQuestSave.actionData2 = randomId;
				}


				reqList.Add(apiRequestFullMoonQuestSave);

				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
				reqList.Add(apiRaidbossOccurrence);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossList apiRaidbossList =  new APIRequestRaidbossList();
				reqList.Add(apiRaidbossList);
				
				if( masterDataManager.questWork.IsGetCard == true)
				{
					APIRequestCardList apiCardList = new APIRequestCardList();
					reqList.Add(apiCardList);

					masterDataManager.questWork.IsGetCard = false;
				}


				return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
				                  (res)=>
				{
					this.OnSuccess_QuestExecuteSave();
				},
				                                                             OnError_QuestExecuteSave);
			}
			case QUEST_TYPE.JOKERHOUSE:
			{
				//カード選択は一つ目のリクエスト？
				//シークバーが貯まるのは2つ目のリクエスト
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR )
				{
					List<APIRequestBase> reqList = new List<APIRequestBase> ();
					
					//ロジック実行前にアクションタイプ保存
					//between BattleManagerApi.SaveQuestActionType BattleManagerApi.SetRequestSaveBase()
					
					APIRequestJokerQuestSaveCardChoice apiRequestJokerQuestSaveCardChoice = new APIRequestJokerQuestSaveCardChoice ();
					// A Joker appearance is saved as a card choice. BattleManagerApi fills the
					// common fields from the execution data and the current turn, and the selected
					// reward id is added afterwards.
					BattleManagerApi.SetRequestSaveBase( apiRequestJokerQuestSaveCardChoice, m_questExecutionData, BattleManagerApi.ACTION_TYPE.CARD_CHOICE, m_CurrentTurn );
					
					apiRequestJokerQuestSaveCardChoice.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
					
					reqList.Add( apiRequestJokerQuestSaveCardChoice );
					// The requests from GetRequestExec(false) are sent in the same batch, after
					// the card-choice save.
					reqList.AddRange( GetRequestExec( false ) );
					
					// The return value is dropped and the case then breaks, so the method returns
					// null while this request is still running. Only isApiConnecting shows when it
					// finishes.
					APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
					                                                (res)=>
					{
						this.OnSuccess_QuestExecuteSave();
					},
					                                                OnError_QuestExecuteSave);
					
				}
				else
				{
					List<APIRequestBase> reqList = new List<APIRequestBase> ();
					
					//ロジック実行前にアクションタイプ保存
					masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;
					
					// Every other Joker-house action uses the same pattern as the world save: step
					// slice, action data by type, then the status, raid and optional card-list
					// requests.
					APIRequestJokerQuestSave apiRequestJokerQuestSave = new APIRequestJokerQuestSave ();
					
					apiRequestJokerQuestSave.questId	= m_questExecutionData.questId;
					apiRequestJokerQuestSave.actionType	= (int)m_questExecutionData.actionType;
					apiRequestJokerQuestSave.stepCount	= m_CurrentTurn + 1;
					
					int count = 0;
					List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
					foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
					{
						if (count > m_CurrentTurn)
						{
							break;
						}
						
						tmpList.Add (stepTmp);
						count++;
					}
					apiRequestJokerQuestSave.stepList = new List<uQuestActionStepListData>();
					apiRequestJokerQuestSave.stepList	= tmpList;
					
					
					if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE )
					{
						apiRequestJokerQuestSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
						apiRequestJokerQuestSave.actionType = (int)uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE;
					}
					else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
					        || m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR)
					{
						apiRequestJokerQuestSave.actionData1 = m_questExecutionData.action[0].raidBossId;
						apiRequestJokerQuestSave.actionData2 = m_questExecutionData.action[0].raidLevel;
					}
					else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR )
					{
						APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
						                                                (res)=>
						{
						},
						                                                OnError_QuestExecuteSave);
						break;
					}
					
					
					reqList.Add(apiRequestJokerQuestSave);
					
					APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
					reqList.Add(apiRequestUserStatus);
					
					//レイドイベントも実行していたらリクエストに追加する。
					APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
					reqList.Add(apiRaidbossOccurrence);
					
					//レイドイベントも実行していたらリクエストに追加する。
					APIRequestRaidbossList apiRaidbossList =  new APIRequestRaidbossList();
					reqList.Add(apiRaidbossList);
					
					if( masterDataManager.questWork.IsGetCard == true)
					{
						APIRequestCardList apiCardList = new APIRequestCardList();
						reqList.Add(apiCardList);
						
						masterDataManager.questWork.IsGetCard = false;
					}


					return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
					                                                   (res)=>
					{
						this.OnSuccess_QuestExecuteSave();
					},
					                                                   OnError_QuestExecuteSave);
				}
				
				break;
			}
			// Metal rush sends nothing and returns null.
			case QUEST_TYPE.METAL_RUSH:
			{
				break;
			}
			case QUEST_TYPE.MINE:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();
				
				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;
				
				APIRequestMineQuestSave apiRequestMineQuestSave = new APIRequestMineQuestSave ();
				
				// Rewards collected in the mine are kept in SaveDataManager and sent with the
				// save. The success callback clears them only after the server has accepted the
				// batch.
				apiRequestMineQuestSave.SetRewardList( RsSingleton<SaveDataManager>.Instance.MineGetRewardList );
				
				apiRequestMineQuestSave.questId	= m_questExecutionData.questId;
				apiRequestMineQuestSave.actionType	= (int)m_questExecutionData.actionType;
				apiRequestMineQuestSave.stepCount	= m_CurrentTurn + 1;
				
				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if( count <= m_CurrentTurn )
					{
						tmpList.Add( stepTmp );
					}
					else
					{
						break;	
					}
					count ++;
				}
				// The mine save sends no action data. Its batch holds only the save and user
				// status, with no raid or card-list requests.
				apiRequestMineQuestSave.stepList	= tmpList;
				
				
				reqList.Add(apiRequestMineQuestSave);
				
				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);
				
				return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList,
				                                                                (res)=>
				{
					//報酬リスト初期化
					SaveDataManager.Instance.MineGetRewardListClear();
					//報酬に追加されたところを確実に保存しておく
					SaveDataManager.Instance.Save();
						

					this.OnSuccess_QuestExecuteSave();
				},
				                                                                OnError_QuestExecuteSave);
			}
            case QUEST_TYPE.MINE_BEFORE:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();
				
				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;
				
				// The pre-mine quest type follows the world pattern field for field and uses its
				// own request class.
				APIRequestMineBeforeQuestSave apiRequestMineBeforeQuestSave = new APIRequestMineBeforeQuestSave ();
				
				apiRequestMineBeforeQuestSave.questId	= m_questExecutionData.questId;
				apiRequestMineBeforeQuestSave.actionType	= (int)m_questExecutionData.actionType;
				apiRequestMineBeforeQuestSave.stepCount	= m_CurrentTurn + 1;
				
				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if( count <= m_CurrentTurn )
					{
						tmpList.Add( stepTmp );
					}
					else
					{
						break;	
					}
					count ++;
				}
				apiRequestMineBeforeQuestSave.stepList = new List<uQuestActionStepListData>();
				apiRequestMineBeforeQuestSave.stepList	= tmpList;
				
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE )
				{
					apiRequestMineBeforeQuestSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
				}
				else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
					  || m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR)
				{
					apiRequestMineBeforeQuestSave.actionData1 = m_questExecutionData.action[0].raidBossId;
					apiRequestMineBeforeQuestSave.actionData2 = m_questExecutionData.action[0].raidLevel;
				}
				
				reqList.Add(apiRequestMineBeforeQuestSave);

				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
				reqList.Add(apiRaidbossOccurrence);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossList apiRaidbossList =  new APIRequestRaidbossList();
				reqList.Add(apiRaidbossList);
				
				if( masterDataManager.questWork.IsGetCard == true)
				{
					APIRequestCardList apiCardList = new APIRequestCardList();
					reqList.Add(apiCardList);
					
					masterDataManager.questWork.IsGetCard = false;
				}
				return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
				                                            (res)=>
				{
					this.OnSuccess_QuestExecuteSave();
				},
				                                            OnError_QuestExecuteSave);
			}

            case QUEST_TYPE.ERRAND:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();
				
				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;
				
				// The errand quest type also follows the world pattern, including raid action data
				// and the optional card list.
				APIErrandQuestSave apiRequestErrandQuestSave = new APIErrandQuestSave ();

				apiRequestErrandQuestSave.questId	= m_questExecutionData.questId;
				apiRequestErrandQuestSave.actionType	= (int)m_questExecutionData.actionType;
				apiRequestErrandQuestSave.stepCount	= m_CurrentTurn + 1;
				
				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if( count <= m_CurrentTurn )
					{
						tmpList.Add( stepTmp );
					}
					else
					{
						break;	
					}
					count ++;
				}
				apiRequestErrandQuestSave.stepList = new List<uQuestActionStepListData>();
				apiRequestErrandQuestSave.stepList	= tmpList;
				
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE )
				{
					apiRequestErrandQuestSave.actionData1 = masterDataManager.questWork.SelectExtendRewardId;
				}
				else if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
					  || m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR)
				{
					apiRequestErrandQuestSave.actionData1 = m_questExecutionData.action[0].raidBossId;
					apiRequestErrandQuestSave.actionData2 = m_questExecutionData.action[0].raidLevel;
				}
				
				reqList.Add(apiRequestErrandQuestSave);

				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
				reqList.Add(apiRaidbossOccurrence);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossList apiRaidbossList =  new APIRequestRaidbossList();
				reqList.Add(apiRaidbossList);
				
				if( masterDataManager.questWork.IsGetCard == true)
				{
					APIRequestCardList apiCardList = new APIRequestCardList();
					reqList.Add(apiCardList);
					
					masterDataManager.questWork.IsGetCard = false;
				}
				return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
				                                            (res)=>
				{
					this.OnSuccess_QuestExecuteSave();
				},
				                                            OnError_QuestExecuteSave);
			}
			case QUEST_TYPE.DOOR:
			{
				// For these two action types no request is built and the caller gets null.
				if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.DOOR_PT
				 || m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR )
				{
					//これはドアポイントでは送らない。ドア選択の情報で送る。
					//クエストクリアでも実行してしまいます。
					return null;
				}
				
				List<APIRequestBase> reqList = new List<APIRequestBase> ();
				
				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;
				
				APIDoorQuestSave apiRequestDoorQuestSave = new APIDoorQuestSave ();
				
				apiRequestDoorQuestSave.questId	= m_questExecutionData.questId;
				apiRequestDoorQuestSave.actionType	= (int)m_questExecutionData.actionType;
				apiRequestDoorQuestSave.stepCount	= m_CurrentTurn + 1;
				
				//actionData1
				//獲得したポイントをwork->invalid;
				apiRequestDoorQuestSave.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
				// The point buffer is zeroed once its value has been copied, so each point total
				// is sent only once. For example, a buffer of 30 becomes actionData1 30 and the
				// buffer drops to 0.
				masterDataManager.questWork.DoorPointTmpBuffer = 0;
				
				
				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if( count <= m_CurrentTurn )
					{
						tmpList.Add( stepTmp );
					}
					else
					{
						break;	
					}
					count ++;
				}
				apiRequestDoorQuestSave.stepList = new List<uQuestActionStepListData>();
				// Door saves send no card or raid action data. actionData1 carries only the door
				// points.
				apiRequestDoorQuestSave.stepList	= tmpList;
				
				reqList.Add(apiRequestDoorQuestSave);
				
				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossOccurrence apiRaidbossOccurrence =  new APIRequestRaidbossOccurrence();
				reqList.Add(apiRaidbossOccurrence);

				//レイドイベントも実行していたらリクエストに追加する。
				APIRequestRaidbossList apiRaidbossList =  new APIRequestRaidbossList();
				reqList.Add(apiRaidbossList);
				
				if( masterDataManager.questWork.IsGetCard == true)
				{
					APIRequestCardList apiCardList = new APIRequestCardList();
					reqList.Add(apiCardList);
					
					masterDataManager.questWork.IsGetCard = false;
				}
				
				return APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
				                                            (res)=>
				{
					this.OnSuccess_QuestExecuteSave();
				},
				                                            OnError_QuestExecuteSave);
			}
			case QUEST_TYPE._DEBUG:
			{
				// Debug mode skips the server and runs the result handler at once. That handler
				// leaves questMissionResultData as it was and skips the start-turn update.
				OnSuccess_QUEST_MISSION_RESULT();
				break;
			}
		}
		// This is reached by every case that breaks and by any quest type with no case here.
		return null;
	}
	
	#endregion

	#region ユーザステータスのAPI
	
	/**
	 *	ユーザーステータスのリクエスト (ステータス更新)
	 */
	public Coroutine RequestUserStatusOnly()
	{
		// This sets the same connection flag as the other requests. The success and error
		// callbacks for this call are defined outside the code shown here.
		isApiConnecting = true;
		
		return APIAgent.Instance.AccessUserStatusOnly(OnSuccess_USER_STATU_ONLY, 
		                                              OnError_USER_STATU_ONLY, true);
	}
	
	#endregion
	
	#region ボスバトルのAPI
	
	/**
	 *	ボスバトルのリクエスト (スタート)
	 */
	public Coroutine RequestBossBattleStart()
	{
		isApiConnecting = true;
		
		APIAccessParameter param = new APIAccessParameter();
		// World and story quests call the server. Debug mode builds a local boss-start record and
		// calls no success callback. Metal rush does nothing. Every other type calls the success
		// handler at once, as if the start had succeeded.
		switch(questType)
		{
			case QUEST_TYPE.WORLD:
			{
				APIRequestQuestStageBossBattleStart apiBossBattleStart = new APIRequestQuestStageBossBattleStart ();
				apiBossBattleStart.stageId = masterDataManager.questWork.SelectStageId;
				return APIAgent.Instance.AccessHidden<uQuestBossBattleStart>(apiBossBattleStart, 
				                                                             (res)=>
				{
					OnSuccess_BOSSBATTLE_START();
				},
				                                                             OnError_BOSSBATTLE_START);
			}
			case QUEST_TYPE.STORY:
			{
				APIRequestStoryBossBattleStart apiBossBattleStart = new APIRequestStoryBossBattleStart ();
				apiBossBattleStart.stageId = masterDataManager.questWork.SelectStageId;
				// Story uses Access, not AccessHidden, and passes extra arguments that the world
				// call does not.
				return APIAgent.Instance.Access<uStoryQuestBossStart>(apiBossBattleStart, 
				                                                             (res)=>
				{
					OnSuccess_BOSSBATTLE_START();
				},
				                                                             OnError_BOSSBATTLE_START,
				                                                             null, false,false,false,false);
			}
			case QUEST_TYPE._DEBUG:
			{
				// The debug record is stored where the real boss-start response would go, so later
				// code can read defeatAttackCount without a server call.
				masterDataManager.Instance.QuestBossBattleStart = new uQuestBossBattleStart();
				masterDataManager.Instance.QuestBossBattleStart.defeatAttackCount = 10;
				break;
			}
			case QUEST_TYPE.METAL_RUSH:
			{
				break;
			}
			default:
			{
				OnSuccess_BOSSBATTLE_START();
				break;
			}
		}
		return null;
	}
	
	
	/**
	 *	ボスバトルのリクエスト (リザルト)
	 */
	public void RequestBossBattleResult()
	{
		isApiConnecting = true;

		// The boss is marked as cleared before the request and whether or not the battle was won.
		// The win or loss goes only into the action type.
		IsBossClear = true;

		QuestDebugLog(">@>@>@>@> questType : " + questType );
		QuestDebugLog(">@>@>@>@> SelectStageId : " + masterDataManager.questWork.SelectStageId );
		QuestDebugLog(">@>@>@>@> m_CurrentTurn : " + m_CurrentTurn );
		
		
		
		
		APIAccessParameter param = new APIAccessParameter();
		switch(questType)
		{
			case QUEST_TYPE.WORLD:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();
				
				//ロジック実行前にアクションタイプ保存
				masterDataManager.questWork.QuestActionType	= m_questExecutionData.actionType;
				
				APIRequestWorldQuestSave apiRequestWorldQuestSave = new APIRequestWorldQuestSave ();
				
				//actionType  isBossBattleWin 33 34
				apiRequestWorldQuestSave.questId	= m_questExecutionData.questId;
				// The action type sent to the server comes from the battle outcome, not from the
				// execution data.
				apiRequestWorldQuestSave.actionType	= masterDataManager.questWork.IsBossBattleWin ? (int)uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE_WIN : (int)uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE_LOSE;
				apiRequestWorldQuestSave.stepCount	= m_CurrentTurn + 1;
					
				int count = 0;
				List<uQuestActionStepListData> tmpList = new List<uQuestActionStepListData>();
				foreach (uQuestActionStepListData stepTmp in m_questExecutionData.stepList)
				{
					if( count <= m_CurrentTurn )
					{
						tmpList.Add( stepTmp );
					}
					else
					{
						break;	
					}
					count ++;
				}
				apiRequestWorldQuestSave.stepList = new List<uQuestActionStepListData>();
				apiRequestWorldQuestSave.stepList	= tmpList;
				
				// actionData2 が残りの攻撃回数 勝利した場合 needAttackCount - ボスの体力  
				int attackCount = m_questExecutionData.action[0].needAttackCount;
				// A loss reports the full needAttackCount. A win subtracts the boss's remaining
				// HP. For example, need 10 and HP 3 sends 7.
				if( masterDataManager.questWork.IsBossBattleWin )
				{
					attackCount = m_questExecutionData.action[0].needAttackCount - BossObject.HP;
				}
				apiRequestWorldQuestSave.actionData1 = m_questExecutionData.action[0].bossId;
				apiRequestWorldQuestSave.actionData2 = attackCount;

				reqList.Add(apiRequestWorldQuestSave);
				
				APIRequestUserStatus apiRequestUserStatus= new APIRequestUserStatus();
				reqList.Add(apiRequestUserStatus);
				
				// This method returns void, so the coroutine is dropped. Completion shows only
				// through isApiConnecting.
				APIAgent.Instance.AccessHidden<APIResponseBase>(reqList, 
				                                                (res)=>
				{
					this.OnSuccess_QuestExecuteSave();
				}, 
				                                                OnError_QuestExecuteSave);

				break;
			}
			case QUEST_TYPE.STORY:
			{
				List<APIRequestBase> reqList = new List<APIRequestBase> ();

				APIRequestStoryBossBattleResult apiRequestStoryBossBattleResult = new APIRequestStoryBossBattleResult();
				apiRequestStoryBossBattleResult.stageId = masterDataManager.questWork.SelectStageId;

				// The attack count comes from StoryQuestBossStart, so that data must be loaded
				// before this result is sent.
				apiRequestStoryBossBattleResult.attackCount = masterDataManager.Instance.StoryQuestBossStart.defeatAttackCount;

				reqList.Add(apiRequestStoryBossBattleResult);
				
				// The story-top request is batched after the boss result, so both are sent in one
				// call.
				APIRequestStoryTop apiRequestStoryTop = new APIRequestStoryTop ();
				reqList.Add(apiRequestStoryTop);

				APIAgent.Instance.Access<uStoryQuestBossResult>(reqList, 
				                                                (res)=>
				{
					OnSuccess_BOSSBATTLE_RESULT();
				},
				                                                OnError_BOSSBATTLE_RESULT,
				                                                false, false, false, false);
				break;
			}
			default:
			{
				OnSuccess_BOSSBATTLE_RESULT();
				break;
			}
		}
	}
	
	#endregion
	#region ジョブ情報API

	/// <summary>
	/// The job list and job avatar list are fetched in one batch. This method does not touch
	/// isApiConnecting.
	/// </summary>
	private Coroutine AccessJobList()
	{
		List<APIRequestBase> reqList = new List<APIRequestBase> ();
		
		APIRequestJobList apiJobList = new APIRequestJobList ();
		reqList.Add(apiJobList);
		
		APIRequestJobAvatarList apiJobAvatarList = new APIRequestJobAvatarList();
		reqList.Add(apiJobAvatarList);
		
		return APIAgent.Instance.AccessHidden<uJobList>(reqList, 
		                                                (res)=>
		{
			// 取得成功したときに処理されるコールバック
			OnSuccess_JOB_LIST();
		},
		                                                OnError_JOB_LIST);
	}

	#endregion
		
	#region 成功時の処理
	
	/**
	 *	スタート処理 (成功)
	 */
	private void OnSuccess_QUEST_MISSION_START()
	{
        QuestDebugLog("OnSuccess_QUEST_MISSION_START");

		// The start data comes from the start response that matches the quest type. Metal rush
		// leaves questMissionStartData as it was.
		switch(questType)
		{
			case QUEST_TYPE.WORLD:
			{
				questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;
				break;
			}
			case QUEST_TYPE.TUTORIAL:
			{
				questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;
				break;
			}
			case QUEST_TYPE.STORY:
			{
				uStoryQuestMissionStart missionStart = masterDataManager.Instance.StoryQuestMissionStart;
				// With no clear data the server's mission result is used as is. Otherwise a new
				// record is built with only the boss-battle flag and the stamina filled in, so its
				// turn list stays null.
				if( missionStart.clearData == null){
					questMissionStartData = masterDataManager.Instance.StoryQuestMissionStart.missionResult;
					
				} else {
					questMissionStartData   = new uQuestMissionResultData();
					questMissionStartData.stageBossBattle	= missionStart.clearData.stageBossBattle;
					questMissionStartData.beforeStamina		= missionStart.beforeStamina;
					
				}
				break;
			}
			case QUEST_TYPE.FULLMOON:
			{
				uFullMoonMissionStart missionStart = masterDataManager.Instance.FullMoonMissionStart;
				// A null turn list is only logged here. The boss check below replaces it with a
				// dummy turn when the stage has a boss battle.
				if( missionStart.missionResult.turn == null )
				{
					LogHelper.Log( "turn object is null." );
				}
				questMissionStartData = masterDataManager.Instance.FullMoonMissionStart.missionResult;
				break;
			}
			case QUEST_TYPE.JOKERHOUSE:
			{
				questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;
				break;
			}
			case QUEST_TYPE.METAL_RUSH:
			{
				break;
			}
			case QUEST_TYPE._DEBUG:
			{
				questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;
				break;
			}
		}
		
		// fail_new : 処理中にクエストを抜けると、このactionIdが消えてしまい、ボス攻撃結果で送れないことがあるので
		// ここで控えておくことに
		masterDataManager.questWork.LastMissionActionId = questMissionStartData.actionId;
		
		
		//ボス戦のチェック
		// fail_new : なぜかターンデータがない時があるように見えるので、ダミーターンデータを追加して対応する。
		if( questMissionStartData.stageBossBattle == 1
		 && ( questMissionStartData.turn == null || questMissionStartData.turn.Count <= 0 ) )
		{
			// A boss stage with no turns gets one dummy clear turn whose next status leads to the
			// area boss battle. That way turn processing still reaches the boss.
			m_CurrentTurn   = -1;
			m_StartTurn     = 1;
			
			uQuestMissionTurnData dummyTurnData = new uQuestMissionTurnData();
			dummyTurnData.hitEvent = uQuestMissionTurnData.eEventType.CLEAR;
			dummyTurnData.clearData = new uQuestMissionClearData();
			dummyTurnData.clearData.nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
			
			questMissionStartData.turn = new List<uQuestMissionTurnData>();
			questMissionStartData.turn.Add(dummyTurnData);
		}
		else
		{
			// The index starts at -1, so the first advance lands on entry 0. The start turn is the
			// first entry's turn number, and it stays 1 when there is no turn list.
			m_CurrentTurn   = -1;
			m_StartTurn     = 1;
			if(questMissionStartData.turn != null)
			{
				m_StartTurn     = questMissionStartData.turn[0].turn;
			}
		}
		
		// isApiConnecting is cleared only after the start data and the turn counters are set.
		isApiConnecting = false;
	}
	
	#endregion 成功時の処理
	#region 成功時の処理



	/// <summary>
	/// Every save request in this code sends its success callback here, whatever the quest type.
	/// </summary>
	private void OnSuccess_QuestExecuteSave()
	{
		//1ターン終わってセーブ完了
		isApiConnecting = false;
	}

	/// <summary>
	/// The error is only logged.
	/// </summary>
	private void OnError_QuestExecuteSave( APIError e )
	{
		QuestDebugLog ("dev_log @@@@@ OnError_WorldQuestExecuteSave : " + e.errorMessage);
	}
	/**
	 *	クエスト結果処理 (成功)
	 */
	private void OnSuccess_QUEST_MISSION_RESULT()
	{
        QuestDebugLog("OnSuccess_QUEST_MISSION_RESULT");
		// This count drives the tutorial value key, so each handled result moves the tutorial on
		// to its next stored result.
		masterDataManager.questWork.PlayContinueCount++;

		switch(questType)
		{
			case QUEST_TYPE.WORLD:
			{
				questMissionResultData = masterDataManager.Instance.QuestMissionResult;
				// The progress value stored is uiQuest.PreComp cast to int.
				masterDataManager.questWork.SelectMissionProgress = (int)uiQuest.PreComp;
				break;
			}
			case QUEST_TYPE.TUTORIAL:
			{
				questMissionResultData = masterDataManager.Instance.QuestMissionResult;

				break;
			}
			case QUEST_TYPE.STORY:
			{
				// Story results are not kept. The null here is why the start-turn update below
				// excludes the story quest type.
				questMissionResultData = null;
				masterDataManager.questWork.SelectStoryMissionProgress = (int)uiQuest.PreComp;
				break;
			}
			case QUEST_TYPE.FULLMOON:
			{
				questMissionResultData = masterDataManager.Instance.FullMoonMissionResult;
				break;
			}
			case QUEST_TYPE.JOKERHOUSE:
			{
				questMissionResultData = masterDataManager.Instance.QuestMissionResult;
				break;
			}
			case QUEST_TYPE.METAL_RUSH:
			{
				break;
			}
			case QUEST_TYPE._DEBUG:
			{
				break;
			}
		}
		
		// ストーリーと、デバッグのぶんはターンの中身が入っていないので、それの対策
		if( questType != QUEST_TYPE.STORY && questType != QUEST_TYPE._DEBUG && questMissionResultData.missionResult.turn != null && questMissionResultData.missionResult.turn.Count > 0  )
		{
			// The next start turn is one after the last turn that was returned. For example, turns
			// 4, 5 and 6 give 7. An empty or null turn list leaves m_StartTurn unchanged.
			m_StartTurn     = questMissionResultData.missionResult.turn[ questMissionResultData.missionResult.turn.Count - 1 ].turn + 1;
		}
		
		
		// isApiConnecting is cleared last, after the result data and start turn are updated.
		isApiConnecting = false;
	}

	#endregion
}
