/*
 * Runs the tutorial battle's turn cycle. co_EndTurn picks a follow-up state coroutine from the
 * current turn's type, or falls back to NextTurn, which starts SetStateMove; PopNextTurnObject
 * advances m_CurrentTurn and spawns the next turn object through PopEnemy. Almost every step has
 * two paths: when IsNewAPI() is true it reads m_questExecutionData and actionType, and otherwise
 * it reads questMissionStartData and each turn's eventType. co_WaitEndTurnAPI saves the player
 * status, requests the mission result, may request the next mission start on the last step, and
 * waits for the enemy to reach DAMAGE or DIE. OnSuccess_QuestExecute sets m_CurrentTurn to -1, so
 * the first pop yields turn 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
    /// <summary>
    /// Moves the player character back to the origin while the field scroll is driven by two
    /// ChangeScrollSpeed calls, and finishes only once the move's completion callback has run.
    /// IsBossIgnore is true for the whole move and is cleared at the end.
    /// </summary>
    public IEnumerator MoveToBack()
    {
        IsBossIgnore = true;
        MyCharacter.SetRun(true);
        bool isFinish = false;
        m_fieldObj.ChangeScrollSpeed(1.0f, 0.0f, 0.0f, iTween.EaseType.spring);
        // The time argument uses the same divisor, MINE_REDZONE_TIME, as the move below, so the
        // scroll and the move are timed on the same scale.
        m_fieldObj.ChangeScrollSpeed(0.0f, MyCharacter.NearMovePositionFrame / MINE_REDZONE_TIME, 0.0f, iTween.EaseType.easeInQuart);
		// The move's duration is based on NearMovePositionFrame less 10, so it is shorter than the
		// scroll timing above. The callback sets isFinish and puts the character in idle.
		MyCharacter.DoMove(new Vector3(0.0f, 0.0f, 0.0f), (MyCharacter.NearMovePositionFrame - 10) / MINE_REDZONE_TIME, 0.0f, true, 
		() => {
            isFinish = true;
            MyCharacter.SetIdle();
        }, iTween.EaseType.easeInQuart);
		// CoSetIdle runs alongside the move and is not awaited; only the callback flag ends the
		// wait below.
		RsUtil.StartCoroutineSafe(this, MyCharacter.CoSetIdle ());
        // Polls once per frame. If the move callback never fires, this coroutine never ends and
        // IsBossIgnore stays true.
        while (!isFinish)
        {
            yield return null;
        }
        // Repeats the opening spring call, so the scroll goes back through the same change it made
        // at the start.
        m_fieldObj.ChangeScrollSpeed(1.0f, 0.0f, 0.0f, iTween.EaseType.spring);
        IsBossIgnore = false;
    }

    /// <summary>
    /// Returns at once; the end-of-turn branching runs later inside co_EndTurn.
    /// </summary>
    void EndTurn()
    {
        QuestDebugLog(">@>@>@>@> EndTurn - m_CurrentTurn : " + m_CurrentTurn);

        AddLogForIlligalTurn("EndTurn");

        RsUtil.StartCoroutineSafe(this, co_EndTurn());
    }

    IEnumerator co_EndTurn()
	{
		// Waits 0.1 s for near avatars and 0.3 s for far ones; an avatar that is neither goes on
		// without waiting.
		if (MyCharacter.JobAvatar.IsNear)
		{
			yield return new WaitForSeconds (0.1f);
		}
		else if (MyCharacter.JobAvatar.IsFar)
		{
			yield return new WaitForSeconds (0.3f);
		}

        if (IsNewAPI())
        {
            uQuestExecutionDataBase.eQuestActionType actionType;
            // co_WaitEndTurnAPI can set TurnObjectCurrent to null on the last step. In that case
            // the action type comes from the execution data as a whole.
            if (TurnObjectCurrent != null)
                actionType = TurnObjectCurrent.actionType;
            else
                actionType = m_questExecutionData.actionType;

            // The order of the checks decides which state wins. QUEST_CLEAR comes before the mine
            // time-over check, and both come before IsOnlyBossBattle. So a boss-only battle whose
            // action is QUEST_CLEAR still goes to SetStateClear.
            if (actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
            {
                // Each special branch turns all three buttons off before it starts its state
                // coroutine, so the player cannot act during the transition.
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateClear());
            }
            else if (questType == QUEST_TYPE.MINE && IsMineTimeOver)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateTimeOver());
            }
            else if (IsOnlyBossBattle)
            {
                uiQuest.SetButtonActive(false, false, false);
                // The boss branches wait for MoveToBack to finish before setting IsNeverRun and
                // starting the boss appearance. Branches such as clear or raid start their state
                // at once.
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                MyCharacter.IsNeverRun = true;
                StartAreaBossAppear();
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
            {
                uiQuest.SetButtonActive(false, false, false);
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                MyCharacter.IsNeverRun = true;
                StartAreaBossAppear();
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR || actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateRaidAppear());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.LEVEL_UP)
            {
                uiQuest.SetButtonActive(false, false, false);
                AddLogForIlligalTurn(string.Empty);
                RsUtil.StartCoroutineSafe(this, SetStateLevelup());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY)
            {
                uiQuest.SetButtonActive(false, false, false);
                // Unlike the legacy NO_AP branch, AP_EMPTY first walks the character back and only
                // then starts SetStateNoAP.
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                RsUtil.StartCoroutineSafe(this, SetStateNoAP());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE)
            {
                uiQuest.SetButtonActive(false, false, false);
                AddLogForIlligalTurn("co_EndTurn");
                RsUtil.StartCoroutineSafe(this, SetStateCardSelect());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetClearFullMoon());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR)
            {
                uiQuest.SetButtonActive(false, false, false);
                // The mine object is made active before SetStateMineAppear starts.
                MineObject.gameObject.SetActive(true);
                RsUtil.StartCoroutineSafe(this, SetStateMineAppear());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR)
            {
                uiQuest.SetButtonActive(false, false, false);
                // The joker waits for the move back and forces idle before its appear state
                // starts; the legacy JOKER_APPEAR branch does neither.
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                MyCharacter.SetIdle();
                RsUtil.StartCoroutineSafe(this, SetStateJokerAppear());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.ERRAND_SUBSPACE)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateErrandAppear());
            }
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.DOOR_PT)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateDoorPt());
            }
            else
            {
                // Any action type not listed above, including EXIT, goes on to the next normal
                // turn.
                AddLogForIlligalTurn(string.Empty);
                NextTurn();
            }
        }
        else
        {
            // Legacy path: a stage boss battle takes precedence. Otherwise TurnObjectCurrent is
            // dereferenced, so it must be non-null here.
            if (questMissionStartData.stageBossBattle == 1)
            {
                uiQuest.SetButtonActive(false, false, false);
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                MyCharacter.IsNeverRun = true;
                StartAreaBossAppear();
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateClear());
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR
                || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR
                || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateRaidAppear());
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP)
            {
                uiQuest.SetButtonActive(false, false, false);
                AddLogForIlligalTurn(string.Empty);
                RsUtil.StartCoroutineSafe(this, SetStateLevelup());
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP)
            {
                uiQuest.SetButtonActive(false, false, false);
                // Legacy NO_AP starts its state straight away, without MoveToBack.
                RsUtil.StartCoroutineSafe(this, SetStateNoAP());
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM)
            {
                uiQuest.SetButtonActive(false, false, false);
                QuestDebugLog(">@>@>@>@> EndTurn - SetStateCardSelect");

                AddLogForIlligalTurn("co_EndTurn");

                RsUtil.StartCoroutineSafe(this, SetStateCardSelect());
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateExtraAppear());
            }
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR)
            {
                uiQuest.SetButtonActive(false, false, false);
                RsUtil.StartCoroutineSafe(this, SetStateJokerAppear());
            }
            else
            {
                // Event types not listed above, such as NONE, go on to the next normal turn.
                AddLogForIlligalTurn("co_EndTurn");
                NextTurn();
            }
        }
    }

	/// <summary>
	/// isApiMissionForStory is passed to RequestMissionResult only on the legacy path; the new-API
	/// path always passes false.
	/// </summary>
	IEnumerator co_WaitEndTurnAPI(bool isApiMissionForStory = false)
	{
		if (IsNewAPI())
		{
            // A boss-only battle saves the status but makes no result request and no start
            // request.
            if (IsOnlyBossBattle)
            {
				m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
            }
            else if (TurnObjectCurrent == null || TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.EXIT)
            {
                // The player info is saved before the result request is made, so m_beforeStatus
                // holds what the status held before that request.
                m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
                yield return RequestMissionResult(false);
                // If TurnObjectCurrent is null after the request, the coroutine ends here without
                // the damage wait below.
                if (TurnObjectCurrent == null)
                {
                    yield break;
                }
                // On the last step (m_CurrentTurn >= stepCount - 1) of a non-raid, non-clear,
                // non-AP_EMPTY action, the next mission start is requested and the turn object is
                // cleared. For example, with stepCount 5 this happens on turn 4, and co_EndTurn
                // then reads the execution data's actionType.
                if (TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
                && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR
                && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR
                && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.AP_EMPTY
                && m_CurrentTurn >= m_questExecutionData.stepCount - 1)
                {
                    yield return __RequestMissionStart();
                    TurnObjectCurrent = null;
                }
                // AP_EMPTY on the last step clears the turn object but makes no start request.
                if (TurnObjectCurrent != null && TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY
                && m_CurrentTurn >= m_questExecutionData.stepCount - 1)
                {
                    TurnObjectCurrent = null;
                }
            }
            // ダメージアニメが終わるまで待つ
            yield return null;

            // For the listed action types, waits without a timeout until the current enemy is in
            // DAMAGE or DIE. A null turn object or a boss-only battle skips this wait.
            if (!IsOnlyBossBattle && TurnObjectCurrent != null)
            {
                if (TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.EXIT
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.LEVEL_UP
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE
                 || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR
                 )
                {
                    while (EnemyCurrent.state != QuestTurnObject.STATE.DAMAGE && EnemyCurrent.state != QuestTurnObject.STATE.DIE)
                    {
                        yield return null;
                    }
                }
            }
            // The new-API path ends here, so the stage boss block at the end of this method runs
            // only on the legacy path.
            yield break;
        }
        else
        {
            if (questMissionStartData.stageBossBattle == 1)
            {
				m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
            }
            else if (TurnObjectCurrent.eventType >= uQuestMissionTurnData.eEventType.RAID_APPEAR)
            {
				m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
                yield return RequestMissionResult(isApiMissionForStory);
                // Same last-turn rule as the new-API path, but counted against
                // questMissionStartData.turn.Count. For example, with 10 turns it applies on turn
                // 9.
                if (TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.RAID_APPEAR
                && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.RARERAID_APPEAR
                && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR
                && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.CLEAR
                && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.NO_AP
                && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.JOKER_APPEAR
                && m_CurrentTurn >= questMissionStartData.turn.Count - 1)
                {
                    // When the card object has an event action whose nextTurnNoStamina is 1, no
                    // start request is made. A null event action always makes the request.
                    if (CardObject.EventAction != null)
                    {
                        if (CardObject.EventAction.nextTurnNoStamina != 1)
                        {
                            yield return __RequestMissionStart();
                        }
                    }
                    else
                    {
                        yield return __RequestMissionStart();
                    }
                }
            }
            // ダメージアニメが終わるまで待つ
            yield return null;

            // Unlike the new-API list, this list includes NONE, so ordinary legacy turns also wait
            // for the enemy's damage or death state.
            if (questMissionStartData.stageBossBattle != 1)
            {
                if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NONE
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER
                 || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR
                 )
                {
                    while (EnemyCurrent.state != QuestTurnObject.STATE.DAMAGE && EnemyCurrent.state != QuestTurnObject.STATE.DIE)
                    {
                        yield return null;
                    }
                }
            }
        }

        // A legacy stage boss battle skips the damage wait. Here it walks the character back,
        // marks it as never running and starts the boss appearance.
        if (questMissionStartData.stageBossBattle == 1)
        {
            uiQuest.SetButtonActive(false, false, false);
            yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
            MyCharacter.IsNeverRun = true;
            StartAreaBossAppear();
        }
	    yield break;
	}
	/// <summary>
	/// A boss-only battle turns the buttons off and starts the boss appearance. Otherwise it turns
	/// the first two buttons on. SetStateMove starts in both cases.
	/// </summary>
	public void NextTurn()
    {
        AddLogForIlligalTurn("@@@ NextTurn");

        if (IsOnlyBossBattle)
        {
            uiQuest.SetButtonActive(false, false, false);
            MyCharacter.IsNeverRun = true;
            MyCharacter.SetIdle();
            StartAreaBossAppear();
        }
        else
        {
            uiQuest.SetButtonActive(true, true, false);
        }

        QuestDebugLog(">@>@>@>@> NextTurn");

        RsUtil.StartCoroutineSafe(this, SetStateMove());
    }

    /// <summary>
    /// Clears the boss-appear flag and advances the turn index, then spawns and sets up the object
    /// for that turn. The first call after OnSuccess_QuestExecute moves m_CurrentTurn from -1 to 0.
    /// </summary>
    IEnumerator PopNextTurnObject()
    {
        isQuestBossAppear = false;
        ++m_CurrentTurn;
        QuestDebugLog("=======turn: " + m_CurrentTurn);
        if (IsNewAPI())
        {
            // With an empty step list nothing is spawned; the turn ends at once with the counter
            // already advanced.
            if (m_questExecutionData.stepList.Count == 0)
            {
                AddLogForIlligalTurn("PopNextTurnObject : OK1");

                EndTurn();
            }
            else
            {
                // Every step except the last is treated as EXIT. For example, with stepCount 3,
                // turns 0 and 1 get EXIT and turn 2 gets the execution's own actionType.
                uQuestExecutionDataBase.eQuestActionType _actionType = uQuestExecutionDataBase.eQuestActionType.EXIT;
                if (m_CurrentTurn + 1 == m_questExecutionData.stepCount)
                {
                    // ボス/レイドで終わる場合は途中でEnemyを消さず最後に攻撃するようにする。
                    _actionType = m_questExecutionData.actionType;
                }

                QuestDebugLog(" PopNextObject : m_questExecutionData.stepCount : " + m_questExecutionData.stepCount);
                QuestDebugLog(" PopNextObject : m_questExecutionData.stepList.Count : " + m_questExecutionData.stepList.Count);
                QuestDebugLog(" PopNextObject : CurrentTurn : " + m_CurrentTurn + " _actionType : " + _actionType);

                switch (_actionType)
                {
                    case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
                        // The card action and the IsGetCard flag are set before the enemy is
                        // spawned.
                        CardObject.QuestAction = m_questExecutionData.action;
                        masterDataManager.questWork.IsGetCard = true;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE:
                        // isQuestBossAppear is true only while the final step is a boss battle;
                        // each call resets it at the top.
                        isQuestBossAppear = true;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:
                    case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.ERRAND_SUBSPACE:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR:
                        masterDataManager.questWork.IsGetCard = true;
                        ExtraObject.gameObject.SetActive(true);
                        // The joker's extra object is placed at a fixed local position with a
                        // positive 0.6 scale. Init runs only when the avatar id has to change;
                        // otherwise Reset reuses the loaded object.
                        ExtraObject.transform.localPosition = new Vector3(21.67f, 4.686f, 0.0f);
                        ExtraObject.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
                        if (ExtraObject.JobAvatarId != 31)
                        {
                            ExtraObject.JobAvatarId = 31;
                            yield return RsUtil.StartCoroutineSafe(this, ExtraObject.Init());
                        }
                        else
                        {
                            ExtraObject.Reset();
                        }
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    default:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                }

                // These lines rely on PopEnemy having set TurnObjectCurrent. The gauge reads
                // stepList[m_CurrentTurn], so the list must have more than m_CurrentTurn entries.
                TurnObjectCurrent.actionType = _actionType;
                TurnObjectCurrent.Gauge = m_questExecutionData.stepList[m_CurrentTurn].progress;
                TurnObjectCurrent.SetRunIn();
                TurnObjectCurrent.SetSpeed(GetEnemySpeed(IsAutoAttack));
            }
        }
        else
        {
            // A legacy stage boss battle pops no turn objects and goes straight to EndTurn.
            if (questMissionStartData.stageBossBattle == 1)
            {
                AddLogForIlligalTurn("PopNextTurnObject : OK2");
                EndTurn();
            }
            else
            {
                // Indexes turn with m_CurrentTurn, so the turn list must have more than
                // m_CurrentTurn entries.
                uQuestMissionTurnData.eEventType eventType = questMissionStartData.turn[m_CurrentTurn].hitEvent;
                QuestDebugLog(" PopNextObject : CurrentTurn : " + m_CurrentTurn + " eventType : " + eventType);

                switch (eventType)
                {
                    case uQuestMissionTurnData.eEventType.RAID_APPEAR:
                    case uQuestMissionTurnData.eEventType.RARERAID_APPEAR:
                    case uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestMissionTurnData.eEventType.DROP_ITEM:
                        CardObject.EventAction = questMissionStartData.turn[m_CurrentTurn].eventAction;
                        // IsGetCard is set only when the dropped item's assetCategoryId equals 1.
                        if (CardObject.EventAction.dropItem.assetCategoryId == 1)
                        {
                            masterDataManager.questWork.IsGetCard = true;
                        }
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestMissionTurnData.eEventType.NO_AP:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestMissionTurnData.eEventType.LEVELUP:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestMissionTurnData.eEventType.CLEAR:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    case uQuestMissionTurnData.eEventType.EXTRA_APPER:
                        ExtraObject.gameObject.SetActive(true);
                        ExtraObject.transform.localPosition = new Vector3(21.67f, 4.686f, 0.0f);
                        // A negative x scale mirrors the extra object horizontally; the
                        // JOKER_APPEAR cases use positive 0.6.
                        ExtraObject.transform.localScale = new Vector3(-0.6f, 0.6f, 1.0f);
                        if (ExtraObject.JobAvatarId != 42)
                        {
                            ExtraObject.JobAvatarId = 42;
                            yield return RsUtil.StartCoroutineSafe(this, ExtraObject.Init());
                        }
                        else
                        {
                            ExtraObject.Reset();
                        }
                        // The extra object gets both the drop item and the full event action of
                        // this turn.
                        ExtraObject.DropItem = questMissionStartData.turn[m_CurrentTurn].eventAction.dropItem;
                        ExtraObject.EventAction = questMissionStartData.turn[m_CurrentTurn].eventAction;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    // These three event types leave the switch without calling PopEnemy. The lines
                    // after the switch then act on whatever TurnObjectCurrent already holds.
                    case uQuestMissionTurnData.eEventType.MINE_APPEAR:
                        break;
                    case uQuestMissionTurnData.eEventType.DIMENSION_APPEAR:
                        break;
                    case uQuestMissionTurnData.eEventType.METAL_RASH_APPEAR:
                        break;
                    case uQuestMissionTurnData.eEventType.JOKER_APPEAR:
                        ExtraObject.gameObject.SetActive(true);
                        ExtraObject.transform.localPosition = new Vector3(21.67f, 4.686f, 0.0f);
                        ExtraObject.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
                        if (ExtraObject.JobAvatarId != 31)
                        {
                            ExtraObject.JobAvatarId = 31;
                            yield return RsUtil.StartCoroutineSafe(this, ExtraObject.Init());
                        }
                        else
                        {
                            ExtraObject.Reset();
                        }
                        // The legacy joker also takes the mission's actionId along with this
                        // turn's event action.
                        ExtraObject.ActionId = questMissionStartData.actionId;
                        ExtraObject.EventAction = questMissionStartData.turn[m_CurrentTurn].eventAction;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                    default:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                }

                // As on the new-API path, the spawned object gets the event type, the per-turn
                // gauge, its run-in state and a speed from GetEnemySpeed for the current
                // auto-attack setting.
                TurnObjectCurrent.eventType = eventType;
                TurnObjectCurrent.Gauge = questMissionStartData.turn[m_CurrentTurn].gauge;
                TurnObjectCurrent.SetRunIn();
                TurnObjectCurrent.SetSpeed(GetEnemySpeed(IsAutoAttack));
            }
        }
    }

    /// <summary>
    /// Applies the execution data from a successful quest call. A boss battle with zero steps is
    /// marked boss-only; both branches set m_CurrentTurn to -1 and m_StartTurn to 1.
    /// </summary>
    private void OnSuccess_QuestExecute()
    {
        QuestDebugLog("dev_log @@@@@ OnSuccess_QuestExecute");
        uiQuest.SetRaidAppearInfo();

        SetExecData();
        IsOnlyBossBattle = false;

        if (m_questExecutionData.actionType== uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE
            && m_questExecutionData.stepCount == 0)
        {
            m_CurrentTurn = -1;
            m_StartTurn = 1;
            IsOnlyBossBattle = true;
        }
        else
        {
			m_CurrentTurn = -1;
			m_StartTurn = 1;
        }

        // isApiConnecting is cleared only after the turn counters and the boss-only flag are set.
        isApiConnecting = false;
    }

    /// <summary>
    /// Only logs the error message; the turn state and isApiConnecting stay as they are.
    /// </summary>
    private void OnError_QuestExecute(APIError e)
    {
        QuestDebugLog("dev_log @@@@@ OnError_WorldQuestExecute : " + e.errorMessage);
    }
}
