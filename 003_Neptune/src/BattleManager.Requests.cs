using UnityEngine;
using System.Collections.Generic;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// ミッションのリクエスト (リザルト)
	/// A new API quest saves each action through the access of its state (AccessClear, AccessLevel,
	/// AccessCardSelect, AccessExit, AccessEmulate, ...); only the card the joker hands over is saved
	/// here. The old API's quests send the turns played as their mission result.
	/// </summary>
	private Coroutine RequestMissionResult(bool isApiMissionForStory = false)
	{
		QuestDebugLog("RequestMissionResult : CurrentTurn " + m_CurrentTurn);
		if (IsNewAPI())
		{
			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR)
			{
				return AccessCardSelect();
			}
			return null;
		}

		isApiConnecting = true;
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		switch (questType)
		{
		case QUEST_TYPE.TUTORIAL:
			{
				APIRequestTutorialMissionResult requestData = new APIRequestTutorialMissionResult();
				requestData.count = masterDataManager.questWork.PlayContinueCount;
				requestData.actionId = questMissionStartData.actionId;
				requestData.turnStart = m_StartTurn;
				requestData.turnEnd = questMissionStartData.turn[m_CurrentTurn].turn;
				requestList.Add(requestData);
				requestList.Add(new APIRequestUserStatus());
				return APIAgent.Instance.AccessHidden<uQuestMissionResult>(requestList, (res) => { OnSuccess_QUEST_MISSION_RESULT(); }, OnError_QUEST_MISSION_RESULT);
			}
		case QUEST_TYPE.STORY:
			{
				APIRequestStoryMissionResult requestData = new APIRequestStoryMissionResult();
				requestData.actionId = questMissionStartData.actionId;
				requestData.turnStart = m_StartTurn;
				// The turn ends as in AccessExit: the current turn counts once its attack is over.
				bool isTurnDone = questState == QUEST_STATE.ATTACK_END || questState == QUEST_STATE.CLEAR;
				if (m_CurrentTurn > 0)
				{
					requestData.turnEnd = questMissionStartData.turn[isTurnDone ? m_CurrentTurn : m_CurrentTurn - 1].turn;
				}
				else if (m_CurrentTurn == 0)
				{
					bool isClearTurn = TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR
						|| TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP;
					requestData.turnEnd = (isClearTurn && isTurnDone) ? questMissionStartData.turn[m_CurrentTurn].turn : m_CurrentTurn;
				}
				requestList.Add(requestData);
				requestList.Add(new APIRequestRaidbossOccurrence());
				if (isApiMissionForStory)
				{
					requestList.Add(new APIRequestMissionGetRankup());
				}
				requestList.Add(new APIRequestUserStatus());
				return APIAgent.Instance.AccessHidden<uStoryQuestMissionResult>(requestList, (res) => { OnSuccess_QUEST_MISSION_RESULT(); }, OnError_QUEST_MISSION_RESULT);
			}
		case QUEST_TYPE._DEBUG:
			OnSuccess_QUEST_MISSION_RESULT();
			break;
		}
		return null;
	}

	/// <summary>
	/// ユーザーステータスのリクエスト (ステータス更新)
	/// </summary>
	public Coroutine RequestUserStatusOnly()
	{
		isApiConnecting = true;
		return APIAgent.Instance.AccessUserStatusOnly(OnSuccess_USER_STATU_ONLY, OnError_USER_STATU_ONLY, true);
	}

	/// <summary>
	/// ボスバトルのリクエスト (スタート)
	/// Only the old API's quests ask for it: a story sends its stage, a debug run makes a boss of 10
	/// attacks here, and any other type goes straight on.
	/// </summary>
	public Coroutine RequestBossBattleStart()
	{
		isApiConnecting = true;
		switch (questType)
		{
		case QUEST_TYPE.STORY:
			{
				APIRequestStoryBossBattleStart requestData = new APIRequestStoryBossBattleStart();
				requestData.stageId = masterDataManager.questWork.SelectStageId;
				return APIAgent.Instance.Access<uStoryQuestBossStart>(requestData, (res) => { OnSuccess_BOSSBATTLE_START(); }, OnError_BOSSBATTLE_START,
					null, false, false, false, false);
			}
		case QUEST_TYPE._DEBUG:
			masterDataManager.Instance.QuestBossBattleStart = new uQuestBossBattleStart();
			masterDataManager.Instance.QuestBossBattleStart.defeatAttackCount = 10;
			break;
		}
		OnSuccess_BOSSBATTLE_START();
		return null;
	}
}
