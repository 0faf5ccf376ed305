/*
 * Drives the turn cycle of this battle manager: it decides what follows the end of a turn, sends
 * the mission result and start requests while the enemy acts, moves on to the next turn, and
 * spawns the next turn object. Every stage has two parallel paths. When IsNewAPI() is true, the
 * code reads action types from m_questExecutionData and its stepList; otherwise it reads event
 * types from the turn list in questMissionStartData. The shared state is TurnObjectCurrent,
 * m_CurrentTurn, IsOnlyBossBattle and the two data objects. OnSuccess_QuestExecute resets
 * m_CurrentTurn to -1, so the first increment in PopNextTurnObject lands on index 0. co_EndTurn
 * then either starts an event state coroutine or calls NextTurn, which starts SetStateMove again.
 */
using System;
using System.Net.Security;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*********************************************************
  強襲戦管理クラス
 *********************************************************/
public partial class BattleManager : RsSingleton<BattleManager>
{
    // ターン管理
    private IEnumerator co_EndTurn()
    {
        // The pause before dispatching depends on the avatar's range: 0.1 s when near and 0.3 s
        // when far. If neither flag is set, the code continues in the same frame.
        if (MyCharacter.JobAvatar.IsNear)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else if (MyCharacter.JobAvatar.IsFar)
        {
            yield return new WaitForSeconds(0.3f);
        }

        if (IsNewAPI())
        {
            uQuestExecutionDataBase.eQuestActionType actionType;
            // TurnObjectCurrent can be null here. co_WaitEndTurnAPI nulls it after the final-step
            // start request, and OnSuccess_QuestExecute nulls it when the step list is empty. In
            // those cases the overall action type of the execution data decides the branch.
            if (TurnObjectCurrent != null)
            {
                actionType = TurnObjectCurrent.actionType;
            }
            else
            {
                actionType = m_questExecutionData.actionType;
            }

            // クリア
            if (actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
            {
                // Each event branch turns the quest buttons off before starting its state, so the
                // player cannot act while the event runs. On this path only NextTurn turns them
                // back on. The state coroutine is started but not awaited, so co_EndTurn finishes
                // while the state keeps running.
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateClear());
            }
            // 強襲戦1体のみ
            else if (IsOnlyBossBattle == true)
            {
                // IsOnlyBossBattle is tested before the BOSS_BATTLE action type.
                // OnSuccess_QuestExecute sets this flag only for a boss battle with a stepCount of
                // 0, and both branches lead to the same boss appearance.
                uiQuest.SetButtonActive(false);
                StartAreaBossAppear();
            }
            //ボスエリア
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
            {
                uiQuest.SetButtonActive(false);
                StartAreaBossAppear();
            }
            // レイド、レアレイド
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR || actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateRaidAppear());
            }
            // レベルアップ
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.LEVEL_UP)
            {
                uiQuest.SetButtonActive(false);
                AddLogForIlligalTurn("");
                RsUtil.StartCoroutineSafe(this, SetStateLevelup());
            }
            // スタミナ切れ
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY)
            {
                uiQuest.SetButtonActive(false);
                // MoveToBack is awaited here, so the character's retreat finishes before the
                // no-stamina state starts. The joker, high-low and Avalon branches below also
                // await it, then set the character idle before starting their states.
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                RsUtil.StartCoroutineSafe(this, SetStateNoAP());
            }
            // カード選択(ドロップアイテム)
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE)
            {
                uiQuest.SetButtonActive(false);
                AddLogForIlligalTurn("co_EndTurn");
                RsUtil.StartCoroutineSafe(this, SetStateCardSelect());
            }
            // ワープ
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetClearFullMoon());
            }
            // 地雷
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR)
            {
                uiQuest.SetButtonActive(false);
                // The mine object is activated before its state coroutine starts, so the state
                // finds it already visible.
                MineObject.gameObject.SetActive(true);
                RsUtil.StartCoroutineSafe(this, SetStateMineAppear());
            }
            // ジョーカー
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR)
            {
                uiQuest.SetButtonActive(false);
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
                MyCharacter.SetIdle();
                RsUtil.StartCoroutineSafe(this, SetStateJokerAppear());
            }
            // お使い (外伝:サブスペース)
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.ERRAND_SUBSPACE)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateErrandAppear());
            }
            // 扉ポイント
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.DOOR_PT)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateDoorPt());
            }
			// ハイ&ロー
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_HILO)
            {
                uiQuest.SetButtonActive(false);
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
				MyCharacter.SetIdle();
                RsUtil.StartCoroutineSafe(this, SetStateMetalRushEggAppear());
            }
			// アヴァロン戦争
            else if (actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_AVALON_WAR)
            {
                uiQuest.SetButtonActive(false);
                yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
				MyCharacter.SetIdle();
                RsUtil.StartCoroutineSafe(this, SetStateAvalonWarAppear());
            }
            else
            {
                // Any action type not matched above, EXIT included, continues the walk through
                // NextTurn with no event state.
                AddLogForIlligalTurn("");
                NextTurn();
            }
        }
        else
        {
            // ボスエリア
            if (questMissionStartData.stageBossBattle == 1)
            {
                // On this path a boss stage (stageBossBattle == 1) is checked first, so it goes to
                // the boss appearance whatever the current turn's event type is.
                uiQuest.SetButtonActive(false);
                StartAreaBossAppear();
            }
            // クリア
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateClear());
            }
            // レイド、レアレイド
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR)
            {
                // FULLMOONRAID_APPEAR has a raid branch only on this path; the new-API path
                // handles just raid and rare raid.
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateRaidAppear());
            }
            // レベルアップ
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP)
            {
                uiQuest.SetButtonActive(false);
                AddLogForIlligalTurn("");
                RsUtil.StartCoroutineSafe(this, SetStateLevelup());
            }
            // スタミナ切れ
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP)
            {
                uiQuest.SetButtonActive(false);
                // Unlike the new-API path, no MoveToBack is awaited here before the no-stamina
                // state starts.
                RsUtil.StartCoroutineSafe(this, SetStateNoAP());
            }
            // ドロップアイテム
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM)
            {
                uiQuest.SetButtonActive(false);
                QuestDebugLog(">@>@>@>@> EndTurn - SetStateCardSelect");
                AddLogForIlligalTurn("co_EndTurn");
                RsUtil.StartCoroutineSafe(this, SetStateCardSelect());
            }
            // ExtraMonster
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER)
            {
                uiQuest.SetButtonActive(false);
                // EXTRA_APPER exists only on this path. It uses the extra object that
                // PopNextTurnObject prepared with avatar id 42.
                RsUtil.StartCoroutineSafe(this, SetStateExtraAppear());
            }
            // ジョーカー
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateJokerAppear());
            }
			// ハイ&ロー
            else if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.QUEST_HILO)
            {
                uiQuest.SetButtonActive(false);
                RsUtil.StartCoroutineSafe(this, SetStateMetalRushEggAppear());
            }
            else
            {
                // All other event types continue with NextTurn.
                AddLogForIlligalTurn("co_EndTurn");
                NextTurn();
            }
        }
    }

    //相手が動いたあとにAPIをたたく
    private IEnumerator co_WaitEndTurnAPI(bool isApiMissionForStory = false)
    {
        // This runs while the enemy is still acting. It sends the result request, sends a new
        // mission start request after the final step where the rules allow, then waits until the
        // enemy reaches DAMAGE or DIE.
        if (IsNewAPI())
        {
            if (IsOnlyBossBattle == true)
            {
                // In boss-only mode, the code only records the player info as it stood before this
                // point and sends no result request.
                m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
            }
            else if (TurnObjectCurrent == null || TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.EXIT)
            {
                m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
                // The new-API path always passes false here, so isApiMissionForStory has no effect
                // on this branch.
                yield return RequestMissionResult(false);

                // Null参照対策
                if (TurnObjectCurrent == null)
                {
                    // Ending here keeps the actionType reads below from running on a null object.
                    yield break;
                }
                // Emulateの判定
                if (!CheckAccessEmulate())
                {
                    // If CheckAccessEmulate fails, the coroutine stops here with no start request
                    // and no wait for the enemy.
                    yield break;
                }

                // On the final step, a non-terminal action sends the next mission start request.
                // Example: stepCount 5 and CurrentTurn 4 gives 4 >= 4, so the request is sent.
                // Raid, rare raid, clear and empty stamina are excluded.
                if (TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR &&
                    TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR &&
                    TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR &&
                    TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.AP_EMPTY &&
                    CurrentTurn >= m_questExecutionData.stepCount - 1
                    )
                {
                    yield return __RequestMissionStart();
                    // Nulling the object makes co_EndTurn fall back to
                    // m_questExecutionData.actionType. It also skips the enemy wait below.
                    TurnObjectCurrent = null;
                }
                    else if (TurnObjectCurrent != null && TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY && CurrentTurn >= m_questExecutionData.stepCount - 1)
                {
                    // クリア直前のスタミナ切れはWorldからのAPIQuestMissionStartが返ってこないのでとりあえずnull化しておく
                    TurnObjectCurrent = null;
                }
            }

            // for文でMissionResult取得待ち
            yield return null;

            // After one frame, the listed action types poll every frame until the current enemy
            // reaches DAMAGE or DIE. Other action types, and a null object, return straight away.
            if (IsOnlyBossBattle == false && TurnObjectCurrent != null)
            {
                if (TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.EXIT ||

                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR ||
                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR ||

                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR ||
                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.LEVEL_UP ||
                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY ||
                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE ||
                    TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR)
                {
                    // This loop has no time limit; it waits as long as EnemyCurrent stays in any
                    // other state.
                    while (EnemyCurrent.state != QuestTurnObject.STATE.DAMAGE && EnemyCurrent.state != QuestTurnObject.STATE.DIE)
                    {
                        yield return null;
                    }
                }
            }
            // Returning here means the new-API path never reaches the boss-stage check at the end
            // of the method.
            yield break;
        }
        else
        {
            //相手キャラクターの攻撃終了までに処理
            if (questMissionStartData.stageBossBattle == 1)
            {
                // A boss stage records the player info but sends no result request on this path.
                m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
            }
            else if (TurnObjectCurrent.eventType >= uQuestMissionTurnData.eEventType.RAID_APPEAR)
            {
                m_beforeStatus = masterDataManager.Instance.UserStatus.playerInfo;
                yield return RequestMissionResult(isApiMissionForStory);

                // Emulateの判定
                if (!CheckAccessEmulate())
                {
                    yield break;
                }

                // This is the same final-turn rule, measured against the length of the turn list.
                // FULLMOONRAID_APPEAR and JOKER_APPEAR are also excluded. Unlike the new-API path,
                // TurnObjectCurrent stays set.
                if (TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.RAID_APPEAR &&
                    TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.RARERAID_APPEAR &&
                    TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR &&
                    TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.CLEAR &&
                    TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.NO_AP &&
                    TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.JOKER_APPEAR &&
                    CurrentTurn >= questMissionStartData.turn.Count - 1
                    )
                {
                    //カードの効果チェック
                    if (CardObject.EventAction != null)
                    {
                        // A card event action with nextTurnNoStamina equal to 1 suppresses the
                        // start request. When there is no EventAction, the request is always sent.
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

            // for文でMissionResult取得待ち
            yield return null;

            if (questMissionStartData.stageBossBattle != 1) //クリアした時は何もしない
            {
                // This wait list adds NONE, DROP_ITEM and EXTRA_APPER to the events that hold the
                // coroutine until the enemy reaches DAMAGE or DIE.
                if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NONE ||

                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR ||

                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER ||
                    TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR)
                {
                    while (EnemyCurrent.state != QuestTurnObject.STATE.DAMAGE && EnemyCurrent.state != QuestTurnObject.STATE.DIE)
                    {
                        yield return null;
                    }
                }
            }
        }

        // Only the old-API path reaches this point. A boss stage starts the boss appearance here
        // after the waits, with the buttons turned off.
        if (questMissionStartData.stageBossBattle == 1)
        {
            uiQuest.SetButtonActive(false);
            StartAreaBossAppear();
        }

        yield break;
    }

    // 次のターンへ
    public void NextTurn()
    {
        // In boss-only mode the buttons stay off and the boss appearance starts. Otherwise the
        // buttons are turned back on for the player's next move.
        AddLogForIlligalTurn("@@@ NextTurn");

        if (IsOnlyBossBattle == true)
        {
            uiQuest.SetButtonActive(false);
            StartAreaBossAppear();
        }
        else
        {
            uiQuest.SetButtonActive(true,true);
        }

        QuestDebugLog(">@>@>@>@> NextTurn");
        // SetStateMove is started in both cases, including right after StartAreaBossAppear in
        // boss-only mode.
        RsUtil.StartCoroutineSafe(this, SetStateMove());
    }

    // 次の相手が出現する
    private IEnumerator PopNextTurnObject()
    {
        // The boss flag is cleared for every new object and set again only for a BOSS_BATTLE step.
        // After OnSuccess_QuestExecute sets -1, the first call gives turn 0.
        isQuestBossAppear = false;
        m_CurrentTurn = m_CurrentTurn + 1;

        BattleManager.Instance.DebugLog("PopNextTurnObject : " + m_CurrentTurn);
        QuestDebugLog("=======turn: " + m_CurrentTurn);

        if (IsNewAPI())
        {
            // An empty step list ends the turn right away, without spawning or configuring a turn
            // object.
            if (m_questExecutionData.stepList.Count == 0)
            {
                AddLogForIlligalTurn("PopNextTurnObject : OK1");
                EndTurn();
            }
            else
            {
                uQuestExecutionDataBase.eQuestActionType _actionType = uQuestExecutionDataBase.eQuestActionType.EXIT;
                // Only the last step carries the execution data's action type; every earlier step
                // is treated as EXIT. Example: with stepCount 3, turns 0 and 1 get EXIT and turn 2
                // gets actionType.
                if (m_CurrentTurn + 1 == m_questExecutionData.stepCount)
                {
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
                        // For a card choice, the quest action is handed to the card object and the
                        // card flag is set before the enemy is spawned.
                        CardObject.QuestAction = m_questExecutionData.action;
                        masterDataManager.questWork.IsGetCard = true;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;

                    case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;

                    case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE:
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
                        // The joker uses the shared extra object at a fixed position and scale.
                        // Init runs only when the avatar id is not already 31; otherwise Reset
                        // reuses the object as it stands.
                        ExtraObject.transform.localPosition = new Vector3(21.67f, 4.686f, 0f);
                        ExtraObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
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
						
					case uQuestExecutionDataBase.eQuestActionType.QUEST_HILO:
						// High-low and Avalon steps prepare their own objects through the
						// singleton instance before the common PopEnemy call.
						BattleManager.Instance.SetEggObject();
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
						
					case uQuestExecutionDataBase.eQuestActionType.QUEST_AVALON_WAR:
						BattleManager.Instance.SetAvalonWarEnemyObject();
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;

                    default:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                }
                // These lines dereference TurnObjectCurrent once PopEnemy returns. The gauge is
                // read from stepList at m_CurrentTurn, so the turn index must be below the list
                // length.
                TurnObjectCurrent.actionType = _actionType;
                TurnObjectCurrent.Gauge = m_questExecutionData.stepList[m_CurrentTurn].progress;
                TurnObjectCurrent.SetRunIn();
                // The run speed comes from GetEnemySpeed and depends on whether auto attack is on.
                TurnObjectCurrent.SetSpeed(GetEnemySpeed(IsAutoAttack));
            }
        }
        else
        {
            if (questMissionStartData.stageBossBattle == 1)
            {
                AddLogForIlligalTurn("PopNextTurnObject : OK2");
                // On this path, a boss stage ends the turn instead of reading the turn list.
                EndTurn();
            }
            else
            {
                // The turn list is indexed directly by m_CurrentTurn, so the index must be within
                // the list's length.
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
                        // The card flag is set only when the dropped item's asset category is
                        // CARD; any other drop only sets the card object's event action.
                        if (CardObject.EventAction.dropItem.assetCategoryId == (int)masterDataManager.eAssetCategory.CARD)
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
                        ExtraObject.transform.localPosition = new Vector3(21.67f, 4.686f, 0f);
                        // This matches the joker setup except for avatar id 42 and a negative x
                        // scale, which mirrors the extra object horizontally. Its drop item and
                        // event action come from this turn.
                        ExtraObject.transform.localScale = new Vector3(-0.6f, 0.6f, 1f);
                        if (ExtraObject.JobAvatarId != 42)
                        {
                            ExtraObject.JobAvatarId = 42;
                            yield return RsUtil.StartCoroutineSafe(this, ExtraObject.Init());
                        }
                        else
                        { 
                            ExtraObject.Reset();
                        }
                        ExtraObject.DropItem = questMissionStartData.turn[m_CurrentTurn].eventAction.dropItem;
                        ExtraObject.EventAction = questMissionStartData.turn[m_CurrentTurn].eventAction;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;

                    case uQuestMissionTurnData.eEventType.MINE_APPEAR:
                        // Mine, dimension and metal-rash events spawn nothing here. The lines
                        // after the switch then apply this turn's event type, gauge, run-in and
                        // speed to whatever TurnObjectCurrent already holds.
                        break;
                    case uQuestMissionTurnData.eEventType.DIMENSION_APPEAR:
                        break;
                    case uQuestMissionTurnData.eEventType.METAL_RASH_APPEAR:
                        break;
                    case uQuestMissionTurnData.eEventType.JOKER_APPEAR:
                        ExtraObject.gameObject.SetActive(true);
                        ExtraObject.transform.localPosition = new Vector3(21.67f, 4.686f, 0f);
                        ExtraObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                        if (ExtraObject.JobAvatarId != 31)
                        {
                            ExtraObject.JobAvatarId = 31;
                            yield return RsUtil.StartCoroutineSafe(this, ExtraObject.Init());
                        }
                        else
                        {
                            ExtraObject.Reset();
                        }
                        // On this path the joker also receives the mission's actionId and this
                        // turn's event action.
                        ExtraObject.ActionId = questMissionStartData.actionId;
                        ExtraObject.EventAction = questMissionStartData.turn[m_CurrentTurn].eventAction;
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;

                    default:
                        yield return RsUtil.StartCoroutineSafe(this, PopEnemy());
                        break;
                }
                // The stored event type is what co_EndTurn and co_WaitEndTurnAPI compare against
                // later in the turn.
                TurnObjectCurrent.eventType = eventType;
                TurnObjectCurrent.Gauge = questMissionStartData.turn[m_CurrentTurn].gauge;
                TurnObjectCurrent.SetRunIn();
                TurnObjectCurrent.SetSpeed(GetEnemySpeed(IsAutoAttack));
            }
        }
    }


    private void OnSuccess_QuestExecute()
    {
        QuestDebugLog("dev_log @@@@@ OnSuccess_QuestExecute");

        // The raid info is refreshed and the execution data applied before the step list is
        // inspected below.
        uiQuest.SetRaidAppearInfo();

        SetExecData();

        // With no steps, the current object is cleared so that co_EndTurn decides from the
        // execution data's overall action type.
        if (m_questExecutionData != null && m_questExecutionData.stepList.Count <= 0)
            TurnObjectCurrent = null;

        IsOnlyBossBattle = false;
        // A BOSS_BATTLE with a stepCount of 0 switches on boss-only mode. Both branches reset
        // m_CurrentTurn to -1 so that the next PopNextTurnObject call starts at index 0.
        if( m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE && m_questExecutionData.stepCount == 0 )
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

        // The connecting flag is cleared only after all the turn state above has been set.
        isApiConnecting = false;
    }


    private void OnError_QuestExecute(APIError e)
    {
        // An error is only logged. isApiConnecting and the turn state are left as they were.
        QuestDebugLog("dev_log @@@@@ OnError_WorldQuestExecute : " + e.errorMessage);
    }
}
