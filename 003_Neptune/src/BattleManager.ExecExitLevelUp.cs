/*
 * Builds and sends the server request batches for three points in a battle: starting a quest,
 * leaving it part way, and saving on a level-up, plus one rank-up mission fetch. Each entry point
 * switches on questType, puts the quest-specific start or save request into a
 * List<APIRequestBase>, and hands it to APIAgent.AccessHidden, returning the Coroutine so a caller
 * can yield until the batch completes. State is shared through fields: ErrorCallback links
 * AccessExec to OnError_Access, and m_CurrentTurn, m_StartTurn and m_questExecutionData supply the
 * turn numbers and data that exit and level-up saves send. Paths that send nothing return null
 * instead of a Coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BattleManager : RsSingleton<BattleManager>
{
	#region QUEST_ACCESS

	/// <summary>
	/// Starts the quest on the server and invokes callback once the batch succeeds. errorCallback
	/// is parked in the ErrorCallback field because failures arrive in OnError_Access, which
	/// forwards it only for one error code. Each case appends APIRequestCardGetNum to the base list
	/// and chooses the response type AccessHidden parses for that quest type; the returned
	/// Coroutine lets a caller wait for completion.
	/// </summary>
	private UnityEngine.Coroutine AccessExec(Action callback = null, Action errorCallback = null)
	{
		ErrorCallback = errorCallback;

		// GetRequestExec(true) supplies the base start requests; every case appends to this list
		// except the forced-war debug path, which builds its own.
		List<APIRequestBase> requestList = GetRequestExec(true);

		switch (questType)
		{
		case QUEST_TYPE.WORLD:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uQuestExecutionDataBase>(requestList, new APIAccessBase.SuccessCallback<uQuestExecutionDataBase>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.TUTORIAL:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uQuestMissionStart>(requestList, new APIAccessBase.SuccessCallback<uQuestMissionStart>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.STORY:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uStoryQuestMissionStart>(requestList, new APIAccessBase.SuccessCallback<uStoryQuestMissionStart>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.FULLMOON:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uFullMoonQuestExecutionData>(requestList, new APIAccessBase.SuccessCallback<uFullMoonQuestExecutionData>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.ERRAND:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uErrandRodoriQuestEmulate>(requestList, new APIAccessBase.SuccessCallback<uErrandRodoriQuestEmulate>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.DOOR:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uDoorQuestExecEmulate>(requestList, new APIAccessBase.SuccessCallback<uDoorQuestExecEmulate>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.JOKERHOUSE:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uJokerQuestExecutionData>(requestList, new APIAccessBase.SuccessCallback<uJokerQuestExecutionData>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.METAL_RUSH:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uMetalRushExecutionData>(requestList, new APIAccessBase.SuccessCallback<uMetalRushExecutionData>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.AVALON_WAR:
			requestList.Add(new APIRequestCardGetNum());
			// IsDebugForceWar swaps the real Avalon war start for a faked response from
			// AccessFake.
			if (UISupporter.Instance.IsDebugForceWar == false)
			{
				return APIAgent.Instance.AccessHidden<uAvalonWarExecutionData>(requestList, new APIAccessBase.SuccessCallback<uAvalonWarExecutionData>(
					(res) =>
					{
						// The marker lines bracket res.DumpLog() so the dumped response stands out
						// in the console; callback still runs after it.
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						res.DumpLog();
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						Debug.LogWarning("@@@@@@@@@@@@@@@@");
						RsUtil.Call(callback);
					}), OnError_Access);
			}
			else
			{
				// デバッグ用
				List<APIRequestBase> requestList_forcewar = new List<APIRequestBase>();
				// The forced path starts a fresh list, so none of the GetRequestExec requests are
				// sent; AccessFake receives the fixed name string and no error handler, only the
				// success lambda.
				requestList_forcewar.Add(new APIRequestAvalonWarExecute());
				requestList_forcewar.Add(new APIRequestCardGetNum());
				return APIAgent.Instance.AccessFake<uQuestExecutionDataBase>(requestList_forcewar, "WAR_WQ0011_01",
					(res) =>
					{
						RsUtil.Call(callback);
					});
			}
		case QUEST_TYPE.MINE:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uMineQuestExecutionData>(requestList, new APIAccessBase.SuccessCallback<uMineQuestExecutionData>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		case QUEST_TYPE.MINE_BEFORE:
			requestList.Add(new APIRequestCardGetNum());
			return APIAgent.Instance.AccessHidden<uMineBeforeQuestExecutionData>(requestList, new APIAccessBase.SuccessCallback<uMineBeforeQuestExecutionData>(
				(res) =>
				{
					RsUtil.Call(callback);
				}
				), OnError_Access);
		// _DEBUG sends no request: callback runs before this method returns, and control breaks
		// out to the turn reset below.
		case QUEST_TYPE._DEBUG:
			RsUtil.Call(callback);
			break;
		}

		// Every other case returns inside the switch, so this reset runs only for _DEBUG or a
		// questType that matches no case. At -1 neither of the m_CurrentTurn > 0 or == 0 branches
		// in the story exit assigns turnEnd.
		m_CurrentTurn = -1;
		// apiリクエスト用
		m_StartTurn = 1;
		// m_StartTurn defaults to 1; when the start data carries a turn array, the first entry's
		// turn number replaces it, e.g. turn[0].turn = 7 gives m_StartTurn = 7, later sent as
		// turnStart on a story exit. A non-null array needs at least one entry here.
		if( questMissionStartData.turn != null )
		{
			m_StartTurn = questMissionStartData.turn[0].turn;
		}
		return null;
	}

	/// <summary>
	/// Routes a start success by quest type: execution-style quests go to OnSuccess_QuestExecute,
	/// while TUTORIAL, STORY and _DEBUG go to OnSuccess_QUEST_MISSION_START. A value listed in
	/// neither group does nothing.
	/// </summary>
	void OnSuccess_Access()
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
			OnSuccess_QuestExecute();
			break;
		case QUEST_TYPE.TUTORIAL:
		case QUEST_TYPE.STORY:
		case QUEST_TYPE._DEBUG:
			OnSuccess_QUEST_MISSION_START();
			break;
		}
	}

	/// <summary>
	/// Invokes the callback stored by AccessExec only when errorCode equals "E-AL23"; every other
	/// error stops here. ErrorCallback is cleared either way, so a callback from one start cannot
	/// fire on a later error.
	/// </summary>
	void OnError_Access( APIError e )
	{
		if( e.errorCode.CompareTo( "E-AL23" ) == 0 )
		{
			RsUtil.Call( ErrorCallback );
		}
		ErrorCallback = null;
	}

	void OnError_QUEST_MISSION_START(APIError e)
	{
	}
	#endregion

	#region EXIT_PROCESS
	/// <summary>
	/// Appends five refresh requests (user status, raid boss occurrence, raid boss free count,
	/// server time, card list) to the given list in place and returns that same instance, so
	/// callers' reassignment keeps one list.
	/// </summary>
	private List<APIRequestBase> AddRangeExit(List<APIRequestBase> requestList)
	{
		requestList.Add(new APIRequestUserStatus());
		requestList.Add(new APIRequestRaidbossOccurrence());
		requestList.Add(new APIRequestRaidbossFreeCount());
		requestList.Add(new APIRequestSystemGetTime());
		requestList.Add(new APIRequestCardList());

		return requestList;
	}

	/// <summary>
	/// Sends the save for leaving a quest part way. Most cases put a break save first with
	/// ACTION_TYPE.EXIT and m_CurrentTurn - 1, so only finished turns are recorded: at
	/// m_CurrentTurn = 4 the save names turn 3. Results go to OnSuccess_QuestExecuteSave and
	/// OnError_QuestExecuteSave, except STORY, which uses the mission result handlers. TUTORIAL has
	/// no case and returns null without sending anything.
	/// </summary>
	public UnityEngine.Coroutine AccessExit()
	{
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					// 途中離脱.
					APIRequestWorldQuestSaveBreak requestData = new APIRequestWorldQuestSaveBreak();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
					requestList.Add(requestData);
				}
				// Only the world exit also requests the world quest list, placed between the save
				// and the shared refresh requests.
				requestList.Add(new APIRequestWorldQuestList());
				requestList = AddRangeExit(requestList);

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.STORY:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					// ストーリー用
					// 途中終了時に
					APIRequestStoryMissionResult requestData = new APIRequestStoryMissionResult();
					// Story exits send a mission result rather than a break save: turnStart comes
					// from AccessExec, and turnEnd depends on m_CurrentTurn and questState.
					requestData.actionId = questMissionStartData.actionId;
					requestData.turnStart = m_StartTurn;
					// With m_CurrentTurn = 3: after ATTACK_END or CLEAR the current turn counts,
					// giving turnEnd = turn[3].turn; in any other state it gives turn[2].turn.
					if (m_CurrentTurn > 0)
					{
						if ((questState == QUEST_STATE.ATTACK_END)
							||
							(questState == QUEST_STATE.CLEAR)
						)
						{
							//現在実行中のターンまでのクリア(ボス戦でクリア時にはクリアターンまでのクリア)
							requestData.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
						}
						else
						{
							//一つ前のターンまでのクリア(途中撤退時)
							requestData.turnEnd = questMissionStartData.turn[m_CurrentTurn - 1].turn;
						}
					}
					else if(m_CurrentTurn == 0)
					{
						//ボスでランクアップした時は、ランクアップターンまで
						if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR
							|| TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP
						)
						{
							// At index 0 the same state test applies only for CLEAR or LEVELUP
							// events; its fallback, like the branch for other events, writes
							// m_CurrentTurn itself (0) rather than a turn number from the array.
							if ((questState == QUEST_STATE.ATTACK_END)
								||
								(questState == QUEST_STATE.CLEAR)
							)
							{
								requestData.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
							}
							else
							{
								requestData.turnEnd = m_CurrentTurn;
							}
						}
						else
						{
							//一つも消化していなかった時は、開始ターンで
							requestData.turnEnd = m_CurrentTurn;
						}
					}
					// When m_CurrentTurn is negative, as after AccessExec's reset to -1, no branch
					// runs and turnEnd keeps whatever value the request was created with.
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				// The batch is parsed as uStoryQuestMissionResult, and results go to the
				// QUEST_MISSION_RESULT handlers instead of the save handlers used by the other
				// quest types.
				return APIAgent.Instance.AccessHidden<uStoryQuestMissionResult>(requestList, new APIAccessBase.SuccessCallback<uStoryQuestMissionResult>(
					(res) =>
					{
						OnSuccess_QUEST_MISSION_RESULT();
					}
					), OnError_QUEST_MISSION_RESULT);
			}
		case QUEST_TYPE.FULLMOON:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestFullMoonQuestSaveBreak requestData = new APIRequestFullMoonQuestSaveBreak();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn-1);
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.ERRAND:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					// Errands use the EmptyAP request as their exit save, filled from the same
					// save base and turn as the other break saves.
					APIRequestErrandRodoriQuestEmptyAP requestData = new APIRequestErrandRodoriQuestEmptyAP();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.DOOR:
			// ここはキャラクターを倒さないと起動しない場所なので、強制的に処理を起動
			if (masterDataManager.questWork.DoorPointTmpBuffer > 0)
			{
				// Door points gathered in battle sit in DoorPointTmpBuffer; a positive buffer,
				// e.g. 5, is sent as actionData1 = 5 alongside the exit save fields.
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestDoorQuestEmptyAP requestData = new APIRequestDoorQuestEmptyAP();
					requestData.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
			else
			{
				// With nothing buffered no request is sent: OnSuccess_QuestExecuteSave runs at
				// once, and the method returns null after the break.
				OnSuccess_QuestExecuteSave();
			}
			break;
		case QUEST_TYPE.JOKERHOUSE:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestJokerQuestSaveBreak requestData = new APIRequestJokerQuestSaveBreak();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				// ジョーカーイベントは、ユーザーステータスを個別に取る
				requestList.Add(new APIRequestUserStatus());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.METAL_RUSH:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestMetalRushQuestSaveBreak requestData = new APIRequestMetalRushQuestSaveBreak();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.AVALON_WAR:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestAvalonWarSaveBreak requestData = new APIRequestAvalonWarSaveBreak();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
					requestList.Add(requestData);
				}
				// HpGauge更新用に呼ぶ
				requestList.Add(new APIRequestAvalonWarTop());
				requestList = AddRangeExit(requestList);

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.MINE:
			// Mine exits take the time-over path and return its Coroutine instead of building a
			// break save here.
			return AccessTimeOver();
		case QUEST_TYPE.MINE_BEFORE:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestMineBeforeQuestSaveBreak requestData = new APIRequestMineBeforeQuestSaveBreak();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.EXIT, m_CurrentTurn - 1);
					requestList.Add(requestData);
				}
				requestList = AddRangeExit(requestList);

				//採掘場へ行くと、リストを使うので、上限値をとるため
				requestList.Add(new APIRequestUserStatus());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						OnSuccess_QuestExecuteSave();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE._DEBUG:
			// _DEBUG ends at once through the mission result handler and the method returns null.
			OnSuccess_QUEST_MISSION_RESULT();
			break;
		}

		return null;
	}
	#endregion

	#region LEVEL_UP_PROCESS
	/// <summary>
	/// Saves progress when the party levels up mid-quest. Unlike AccessExit, it passes
	/// ACTION_TYPE.LEVEL_UP and m_CurrentTurn itself, so the current turn is included: at
	/// m_CurrentTurn = 4 a level-up save names turn 4 where an exit would name 3. Each batch adds
	/// only user status and server time after the save, and success clears TurnObjectCurrent.
	/// TUTORIAL and _DEBUG reach the default, log a warning and get null.
	/// </summary>
	private UnityEngine.Coroutine AccessLevel()
	{
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestWorldQuestSaveLevelUp requestData = new APIRequestWorldQuestSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						// TurnObjectCurrent is cleared only inside the success callback, so after
						// a failed save it keeps its current turn object.
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.STORY:
			  // Story has no level-up save request of its own; it starts co_WaitEndTurnAPI(true)
			  // through RsUtil.StartCoroutineSafe and returns that Coroutine.
			  return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(true));
		case QUEST_TYPE.JOKERHOUSE:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestJokerQuestSaveLevelUp requestData = new APIRequestJokerQuestSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.METAL_RUSH:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestMetalRushQuestSaveLevelUp requestData = new APIRequestMetalRushQuestSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.AVALON_WAR:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestAvalonWarSaveLevelUp requestData = new APIRequestAvalonWarSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.FULLMOON:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestFullMoonQuestSaveLevelUp requestData = new APIRequestFullMoonQuestSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.MINE:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestMineQuestSaveLevelUp requestData = new APIRequestMineQuestSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					// The mine level-up also uploads SaveDataManager's reward list. That list is
					// cleared only in the success callback, so after a failure the same rewards
					// are still held for the next send.
					requestData.SetRewardList(SaveDataManager.Instance.MineGetRewardList);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
						SaveDataManager.Instance.MineGetRewardListClear();
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.MINE_BEFORE:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestMineBeforeQuestSaveLevelUp requestData = new APIRequestMineBeforeQuestSaveLevelUp();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.ERRAND:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestErrandRodoriQuestLevelUP requestData = new APIRequestErrandRodoriQuestLevelUP();
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
					}
					), OnError_QuestExecuteSave);
			}
		case QUEST_TYPE.DOOR:
			// The running total grows before the request is sent, whatever the result: a total of
			// 10 and a buffer of 5 give 15, and the request carries actionData1 = 5.
			totalBafferDoorPoint += masterDataManager.questWork.DoorPointTmpBuffer;
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				{
					APIRequestDoorQuestLevelUP requestData = new APIRequestDoorQuestLevelUP();
					requestData.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
					BattleManagerApi.SetRequestSaveBase(requestData, m_questExecutionData, BattleManagerApi.ACTION_TYPE.LEVEL_UP, m_CurrentTurn);
					requestList.Add(requestData);
				}
				requestList.Add(new APIRequestUserStatus());
				requestList.Add(new APIRequestSystemGetTime());

				return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, new APIAccessBase.SuccessCallback<APIResponseBase>(
					(res) =>
					{
						TurnObjectCurrent = null;
						// Zeroing the buffer on success keeps the next level-up or exit from
						// sending the same points again; after a failure the buffer remains and a
						// later exit would include it.
						masterDataManager.questWork.DoorPointTmpBuffer = 0;
					}
					), OnError_QuestExecuteSave);
			}
		default:
			// Quest types with no level-up case end here, and the method returns null.
			LogHelper.LogWarning("@@@ illigal questType = " + questType);
			break;
		}

		return null;
	}
	#endregion

	#region ACCESS_TYPE_ORIGINS
	/// <summary>
	/// Fetches rank-up mission data and must be driven as a coroutine. The first yield waits on the
	/// Coroutine from AccessHidden until the request finishes; the success callback does nothing,
	/// and failures go to OnError_QuestExecuteSave. The final yield adds one frame before the
	/// enumerator ends.
	/// </summary>
	private IEnumerator AccessRankUpMission()
	{
		APIRequestBase req = new APIRequestMissionGetRankup();
		yield return APIAgent.Instance.AccessHidden<APIResponseBase>(req, new APIAccessBase.SuccessCallback<APIResponseBase>(
			(res) =>
			{
			}
			), OnError_QuestExecuteSave);
		yield return null;
	}


	#endregion
}
