/*
 * Drives the mid-battle card event and the quest-clear sequence for the battle singleton.
 * co_CardAppear picks a branch from the middle result: AP or BP recovery animations run alongside
 * a server access, and any other result opens the card-select dialog. Every branch that gets that
 * far ends in PostProcMiddleResult, which waits for the access, runs the character briefly and
 * advances the turn. For clears, ClearQuest starts co_NormalQuestClear, which raises
 * isFinishWinPause after the win staging; EndNormalQuestClearAnim waits on that flag and then runs
 * co_ClearReward to fill clearTypeForBattleManager, which EndNormalQuestClearPostProc reads
 * afterwards. The door-quest helpers build a reward list with an appended final entry and
 * accumulate temporary door points.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class BattleManager : RsSingleton<BattleManager>
{
    /// <summary>
    /// co_ClearReward stores one of these in clearTypeForBattleManager; of them,
    /// EndNormalQuestClearPostProc changes the flow only for FULLMOON.
    /// </summary>
    public enum CLEAR_TYPE
    {
        NONE,
        STORY,
        NORMAL,
        STAGE,
        AREA,
        JOB,
        MATERIAL,
        FULLMOON,

        MAX,
    }

    public enum QUEST_TYPE
    {
        UNKNOWN = 0,
        WORLD,       //!< ワールドクエスト
        FULLMOON,    //!< フルムーンクエスト 
        STORY,       //!< ストーリー
        MINE,        //!< 鉱山
        NOTIFY_END,  //!< 通知終了/壁掛け

        /// <summary>
        /// Alias with the same value as NOTIFY_END (5); the next member counts on from it, so
        /// PARTY_QUEST is 6 and the values up to OTHER stay consecutive.
        /// </summary>
        END_QUEST_TYPE = NOTIFY_END,

        PARTY_QUEST,    //!< パーティクエスト
        METAL_RUSH,     //!< 魔法石の採掘現場
        ERRAND,         //子供の使いクエストが選択された
        DOOR,           //奥の扉のクエスト
        AVALON_WAR,
        NONE,
        TUTORIAL,
        JOKERHOUSE,
        MONKEY,
        MINE_BEFORE,
        OTHER,
        _DEBUG = 9999,
    }

    IEnumerator co_CardAppear()
    {

        // カード表示後はmiddleResultの計算が実行済み
        isMiddleResultAfter = true;

        // Waits one frame before clearing isFinishAPICard, which PostProcMiddleResult polls on the
        // new-API path, so it must be false before any access can complete.
        yield return null;

        // CoWaitMiddleResultAPI sets this back to true once AccessCardSelect finishes.
        isFinishAPICard = false;
        AddLogForIlligalTurn("co_CardAppear");

        // AP_FAR and BP_FAR play the recovery staging directly without a dialog; every other
        // result goes through the card-select dialog.
        switch (GetMiddleResult())
        {
            case UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT.AP_FAR:

                RsUtil.StartCoroutineSafe(this, PlayMiddleResultAp());

                break;

            case UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT.BP_FAR:

                RsUtil.StartCoroutineSafe(this, PlayMiddleResultBp());

                break;
            default:

                OpenGetItemDialog();

                break;
        }
    }

    void OpenGetItemDialog()
    {
        // Once isFinalize is set, no dialog is opened and the flow stops here.
        if (isFinalize == true)
        {
            return;
        }
        AddLogForIlligalTurn("OpenGetItemDialog");
        RsUtil.StartCoroutineSafe(this, co_CreateCardSelectUI());
    }

    IEnumerator PlayMiddleResultAp()
    {
        // Only the first QuestAction entry is used; its extendRewardId is recorded in questWork
        // before the access starts.
        var action = CardObject.QuestAction[0];
        var assetNum = action.assetNum;
        masterDataManager.questWork.SelectExtendRewardId = action.extendRewardId;
        var playerInfo = masterDataManager.Instance.UserStatus.playerInfo;
        // Recovery is capped at the missing AP: staminaMax 50, stamina 45 and assetNum 10 give
        // recoveryNum 5 and afterAp 50.
        var recoveryNum = Mathf.Min(playerInfo.staminaMax - playerInfo.stamina, assetNum);
        var afterAp = playerInfo.stamina + recoveryNum;
        //DO録演出前にアクセス
        var saveCoroutine = RsUtil.StartCoroutineSafe(this, CoWaitMiddleResultAPI(false));
        // The access coroutine started just above keeps running while these animations play, so
        // the server wait overlaps the staging.
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApToPlayer());
        // The character effect is started without waiting so it plays together with the UI gauge
        // animation.
        RsUtil.StartCoroutineSafe(this, MyCharacter.PlayApRecovery());
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(afterAp, false));
        uiQuest.StopLoopSe();
        uiQuest.PostProcApPlayer();
        //DO録演出後にアクセス記録不要
        yield return saveCoroutine;
        // Reached only after both the staging and the access coroutine have finished, so
        // isFinishAPICard is already true when PostProcMiddleResult checks it.
        RsUtil.StartCoroutineSafe(this, PostProcMiddleResult());
    }

    IEnumerator PlayMiddleResultBp()
    {
        var action = CardObject.QuestAction[0];
        var assetNum = action.assetNum;
        masterDataManager.questWork.SelectExtendRewardId = action.extendRewardId;
        var playerInfo = masterDataManager.Instance.UserStatus.playerInfo;
        // Same cap as the AP path: bpMax 3, bp 0 and assetNum 5 give recoveryNum 3 and afterBp 3.
        var recoveryNum = Mathf.Min(playerInfo.bpMax - playerInfo.bp, assetNum);
        var afterBp = playerInfo.bp + recoveryNum;
        //DO録演出前にアクセス
        var saveCoroutine = RsUtil.StartCoroutineSafe(this, CoWaitMiddleResultAPI(false));
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayBpToPlayer());
        RsUtil.StartCoroutineSafe(this, MyCharacter.PlayBpRecovery());
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayBpRecovery(afterBp, false));
        uiQuest.StopLoopSe();
        uiQuest.PostProcBpPlayer();
        //DO録演出後にアクセス記録不要
        yield return saveCoroutine;
        RsUtil.StartCoroutineSafe(this, PostProcMiddleResult());
    }

    IEnumerator co_CreateCardSelectUI()
    {

        // Polls each frame until _cardSelect has been assigned.
        while (_cardSelect == null)
        {
            yield return null;
        }
        QuestDebugLog(">@>@>@>@> co_CreateCardSelectUI");

        _cardSelect.gameObject.SetActive(true);
        AddLogForIlligalTurn("co_CreateCardSelectUI");
        // On the new API the dialog gets OnSelectCard and the quest actions, so picking a card
        // starts the server access; the old API passes neither.
        if (IsNewAPI())
        {
            _cardSelect.Boot(CardObject.EventAction, OnSelectCard, CardObject.QuestAction, OnCloseGetItemDialog);
        }
        else
        {
            _cardSelect.Boot(CardObject.EventAction, null, null, OnCloseGetItemDialog);
        }
        // The card pop-up is hidden one second after the dialog boots, not when it closes.
        yield return new WaitForSeconds(1f);
        uiQuest.cardPop.SetActive(false);
    }

    void OnSelectCard()
    {
        // Passes true so the dialog is told when the access has returned.
        RsUtil.StartCoroutineSafe(this, CoWaitMiddleResultAPI(true));
    }

    IEnumerator CoWaitMiddleResultAPI(bool isCard)
    {
        // Waits on the coroutine returned by AccessCardSelect before raising the flag.
        yield return AccessCardSelect();
        isFinishAPICard = true;
        // Only the card path has an open dialog to notify; the AP and BP paths pass false.
        if (isCard)
        {
            _cardSelect.IsMiddleCallbackReceived = true;
        }
    }

    void OnCloseGetItemDialog(UIPartsQuestCardSelect.CALLBACK_STATUS status, int param)
    {
        if (_cardSelect != null)
        {
            _cardSelect.gameObject.SetActive(false);
        }

        // Cleared before the close coroutine starts; PostProcMiddleResult clears it again before
        // NextTurn.
        isAttackSceduled = false;

        AddLogForIlligalTurn("OnCloseGetItemDialog");
        RsUtil.StartCoroutineSafe(this, co_OnCloseGetItemDialog(status, param));
    }

    IEnumerator co_OnCloseGetItemDialog(UIPartsQuestCardSelect.CALLBACK_STATUS status, int param)
    {

        // For AP_RECOVERY, param is the target AP handed to PlayApRecovery; NONE and any other
        // status go straight to post-processing.
        switch (status)
        {
            case UIPartsQuestCardSelect.CALLBACK_STATUS.AP_RECOVERY:

                yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(param, false));
                uiQuest.StopLoopSe();

                break;

            case UIPartsQuestCardSelect.CALLBACK_STATUS.NONE:

                break;
        }

        QuestDebugLog("=====getItemDialog1");
        RsUtil.StartCoroutineSafe(this, PostProcMiddleResult());
    }

    IEnumerator PostProcMiddleResult()
    {
        UnityEngine.Coroutine emulateCoroutine = null;
        // When CheckAccessEmulate fails, an event-ended dialog is shown and the coroutine stops;
        // its OK callback sends MINE quests to the time-over state and exits every other quest.
        if (CheckAccessEmulate())
        {
            emulateCoroutine = AccessEmulate();
        }
        else
        {
            // イベント終了時エラー終了ダイアログと処理

            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (int val) =>
            {
                showEventEndDialog = false;

                if (questType == QUEST_TYPE.MINE)
                {
                    RsUtil.StartCoroutineSafe(this, SetStateTimeOver());
                }
                else
                {
                    ExitQuest();
                }
            });

            yield break;
        }

        // On the old API the end-turn access replaces the stored emulate coroutine as the one
        // awaited after RunLittle; the new API instead polls the flag set by
        // CoWaitMiddleResultAPI.
        if (!IsNewAPI())
        {
            emulateCoroutine = RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));
        }
        else
        {
            while (!isFinishAPICard)
            {
                yield return null;
            }
        }

        // The scroll speed and first-attack flag are reset before the short run, and the stored
        // access coroutine is awaited only after the run finishes.
        m_fieldObj.ChangeScrollSpeed(1f, 0.01f, 0f, iTween.EaseType.spring);
        MyCharacter.IsFirstAttack = true;
        yield return RsUtil.StartCoroutineSafe(this, RunLittle());

        yield return emulateCoroutine;

        uiQuest.SetStatusUI();

        // The new API goes straight to NextTurn; the old API first checks whether the event left
        // the player out of stamina.
        if (IsNewAPI())
        {
            isAttackSceduled = false;
            AddLogForIlligalTurn("co_OnCloseGetItemDialog");

            NextTurn();
        }
        else
        {
            // A value of 1 calls APEmpty and waits for m_isAPRecovery, then ends without calling
            // NextTurn or clearing isCardPlaying.
            if (CardObject.EventAction.nextTurnNoStamina == 1)
            {
                QuestDebugLog("===== >@>@>@>@> nextTurnNoStamina");
                AddLogForIlligalTurn(string.Empty);

                APEmpty();
                while (!m_isAPRecovery)
                {
                    yield return null;
                }
                yield break;
            }

            QuestDebugLog("=====getItemDialog3");
            isAttackSceduled = false;
            AddLogForIlligalTurn(string.Empty);

            NextTurn();
        }

        // isCardPlaying is cleared only on paths that reach this line.
        isCardPlaying = false;
    }

    public void CardOpen(QuestCard card)
    {
        AddLogForIlligalTurn("CardOpen");
        // The card is marked dead before the dialog opens; the dialog still depends on the
        // isFinalize check.
        card.SetDie();
        OpenGetItemDialog();
    }

    void ClearQuest()
    {
        RsUtil.StartCoroutineSafe(this, co_NormalQuestClear());
    }

    IEnumerator co_NormalQuestClear()
    {
        // Waits for a boss attack to finish before idling the character; the new API decides this
        // from the action type, the old API from m_nextStatus.
        if (IsNewAPI())
        {
            if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
            {
                while (MyCharacter.IsBossAttacking)
                {
                    yield return null;
                }

                MyCharacter.SetIdle();
            }
        }
        else
        {
            if (
                m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE ||
                m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE
                )
            {
                while (MyCharacter.IsBossAttacking)
                {
                    yield return null;
                }

                MyCharacter.SetIdle();
            }
        }

        // Waits until the character stops running, then IsNeverRun keeps it from running again
        // during the clear staging.
        while (MyCharacter.IsRun())
        {
            yield return null;
        }

        MyCharacter.IsNeverRun = true;

        //	ワールドボス戦はカメラ寄りを使用するので
        if (!IsBossIdo)
        {
            // The front and background cameras move to the Clear preset with matching durations
            // and easing so both views stay aligned.
            CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Clear), 0.75f, 0f, iTween.EaseType.easeOutExpo);
            BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Clear), 0.75f, 0f, iTween.EaseType.easeOutExpo);
            CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
            BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
            CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
            BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Clear), 1f, 0f, iTween.EaseType.easeOutExpo);
            // The camera position moves to local (0, 5, 0) while the root follows the character's
            // current x at height 4, both over one second.
            iTween.MoveTo(ObjectCameraPosition,
                          iTween.Hash("name", "MoveToCamPosition",
                                      "position", new Vector3(0f, 5f, 0f),
                                      "islocal", true,
                                      "time", 1f,
                                      "easeType", iTween.EaseType.easeOutExpo
                                      ));

            LogHelper.LogWarning("### MyChara => " + MyCharacter.transform.position.x);

            iTween.MoveTo(ObjectCameraRoot,
                          iTween.Hash("name", "MoveToCamRoot",
                                      "position", new Vector3(MyCharacter.transform.position.x, 4f),
                                      "islocal", false,
                                      "time", 1f,
                                      "easeType", iTween.EaseType.easeOutExpo
                                      ));

            // About 0.2 s into the camera move the quest UI is hidden, and about 0.3 s later the
            // clear effects begin, roughly half a second in total.
            yield return new WaitForSeconds(.2f);
            uiQuest.HideUI(true, true, true);
            yield return new WaitForSeconds(.3001f);
        }

        // Lowered here and raised at the end; EndNormalQuestClearAnim waits on it, so reward
        // handling runs only after the win staging.
        isFinishWinPause = false;

        //	ワールドクエストでのボスクリアの場合はエリアクリアのアニメーションとする
        if (questType == QUEST_TYPE.WORLD)
        {

            //	ボスのActionかどうか
            if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
            {
                //	報酬がもらえるかどうか
                if (m_questExecutionData.rewardList != null)
                {
                    //	エリアの最終クエストかどうか
                    if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId))
                    {
                        //	クリアしたのはエリアクリアのボス
                        m_nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
                    }
                    else if (m_questExecutionData.rewardList.questRewardList != null)
                    {
                        //	クリアしたのはクエストクリアのボス
                        m_nextStatus = uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE;
                    }
                }
            }
            else if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
            {
                // On world quests m_nextStatus is rebuilt from the execution data; a boss battle
                // with no rewardList keeps the earlier status.
                m_nextStatus = uQuestMissionClearData.eNextStatus.OPEN_MISSION;
            }

            uiQuest.StartQuestClearEffect(m_nextStatus);

            yield return new WaitForSeconds(1f);
            yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
        }
        else if (questType == QUEST_TYPE.METAL_RUSH)
        {
            // IsMetalReward is true only when questRewardList exists and holds at least one entry.
            IsMetalReward = false;
            if (m_questExecutionData.rewardList != null && m_questExecutionData.rewardList.questRewardList != null && m_questExecutionData.rewardList.questRewardList.Count > 0)
            {
                IsMetalReward = true;
            }
            uiQuest.StartQuestClearEffect(m_nextStatus);

            yield return new WaitForSeconds(1f);
            yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
        }
        else if (questType == QUEST_TYPE.AVALON_WAR)
        {
            uiQuest.StartQuestClearEffect(m_nextStatus);

            // With IsBossIdo the win animation is skipped and only a half-second pause is kept.
            if (IsBossIdo == false)
            {
                yield return new WaitForSeconds(1f);
                yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {

            //	最終ステージかどうか
            if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE)
            {
                // A final-area boss clear plays the level-up animation before the clear effect
                // starts.
                yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimatonLevelUp());
            }

            uiQuest.StartQuestClearEffect(m_nextStatus);
            // Non-story quests wait one second and play the win animation; story quests wait 1.5 s
            // and may play a mission-specific sound first.
            if (questType != QUEST_TYPE.STORY)
            {
                yield return new WaitForSeconds(1f);
                yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
            }
            else
            {
                if (IsBossIdo == false)
                {
                    yield return new WaitForSeconds(1.5f);

                    //	ストーリークエストのワールドモバイルクリア演出の専用SE
                    {
                        int missionId = masterDataManager.questWork.SelectMissionId;
                        StoryQuestMissionData missionData = masterDataManager.Instance.GetStoryQuestMissionData(missionId);
                        if (missionData)
                        {
                            string seName = missionData.KimeSe;
                            // The sound plays only when the mission data names a non-empty KimeSe.
                            if (!string.IsNullOrEmpty(seName))
                            {
                                SoundManager.SeStagingPlay(seName, 1f, false);
                            }
                        }
                    }

                    yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }

        }

        // Lets EndNormalQuestClearAnim continue into reward handling.
        isFinishWinPause = true;
    }

    IEnumerator CostReward()
    {

        // Zero or negative AddCostNum ends the coroutine at once with no dialog.
        if (AddCostNum <= 0)
        {
            yield break;
        }

        var isFinish = false;

        UIDialogCommonReward _dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");

        _dialog.DirectTitle = "クエストCLEAR!!";
        _dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Cost;

        _dialog.WeaponBeforeCost = _attackDeckMaxCost;
        _dialog.ArmorBeforeCost = _defenseDeckMaxCost;
        // After values add the gains to the current maxima: an attack max of 20 with
        // addCostAttackNum 2 shows 22.
        _dialog.WeaponAfterCost = _dialog.WeaponBeforeCost + addCostAttackNum;
        _dialog.ArmorAfterCost = _dialog.ArmorBeforeCost + addCostDefenseNum;

        _dialog.SetAssetValues(masterDataManager.eAssetCategory.DECK_COST, 1, AddCostNum);

        _dialog.Callback = () =>
        {
            isFinish = true;
        };

        // Blocks until the dialog's Callback runs and sets isFinish.
        while (!isFinish)
        {
            yield return null;
        }
    }

    IEnumerator co_ClearReward()
    {
        QuestDebugLog(">@>@>@>@> co_ClearReward -> m_nextStatus : " + m_nextStatus);

        // Reset first, so any path below that assigns nothing leaves NONE.
        clearTypeForBattleManager = CLEAR_TYPE.NONE;
        if (questType == QUEST_TYPE.WORLD)
        {
            // A world QUEST_CLEAR counts as a mission clear of type NORMAL.
            if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
            {
                IsMissionClear = true;
                clearTypeForBattleManager = CLEAR_TYPE.NORMAL;
            }
            else if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE)
            {
                // Both flags are reset before at most one of them is set below.
                IsAreaClear = false;
                IsStageClear = false;
                //	報酬がもらえるかどうか
                if (m_questExecutionData.rewardList != null)
                {
                    //	エリアの最終クエストかどうか
                    if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId) == true)
                    {
                        //	クリアしたのはエリアクリアのボス
                        IsAreaClear = true;
                        QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsAreaClear");
                    }
                    else if (m_questExecutionData.rewardList.questRewardList != null)
                    {
                        //	クリアしたのはクエストクリアのボス
                        IsStageClear = true;
                        QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsStageClear");
                    }
                }
                int clearType = 0;
                string questName = string.Empty;
                if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId) == true)
                {
                    clearType = 2;
                    questName = masterDataManager.questWork.SelectAreaName;
                }
                else
                {
                    clearType = 1;
                    questName = masterDataManager.questWork.SelectStageName;
                }

                // エリアクリアの場合は、パーティクリアタイミングを変更（ジョブ獲得演出後に出現）
                if (IsAreaClear)
                {
                    // Only the first area reward decides the type: JOB, ABILITY becomes MATERIAL,
                    // anything else becomes AREA; a null entry leaves NONE.
                    uQuestRewardListData reward = m_questExecutionData.rewardList.areaRewardList[0];

                    if (reward != null)
                    {
                        if (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.JOB)
                        {
                            clearTypeForBattleManager = CLEAR_TYPE.JOB;
                            // The job list access is awaited before IsGoJobGet and the job id from
                            // assetValue are set.
                            yield return AccessJobList();
                            IsGoJobGet = true;
                            masterDataManager.questWork.SelectOpenJobId = reward.assetValue;
                        }
                        else if (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.ABILITY)
                        {
                            clearTypeForBattleManager = CLEAR_TYPE.MATERIAL;
                            IsGoMaterialGet = true;
                        }
                        else
                        {
                            clearTypeForBattleManager = CLEAR_TYPE.AREA;
                        }
                    }
                }
                else
                {
                    // A world boss that is not an area clear becomes STAGE, including when
                    // rewardList is null.
                    clearTypeForBattleManager = CLEAR_TYPE.STAGE;
                }
            }
        }
        else
        {
            // METAL_RUSH, ERRAND, DOOR and AVALON_WAR set only IsStageClear and keep NONE; the
            // default case maps OPEN_MISSION to NORMAL, and boss statuses become STORY only for
            // story quests.
            switch (questType)
            {
                case QUEST_TYPE.FULLMOON:
                    clearTypeForBattleManager = CLEAR_TYPE.FULLMOON;
                    break;

                case QUEST_TYPE.METAL_RUSH:
                case QUEST_TYPE.ERRAND:
                case QUEST_TYPE.DOOR:
                case QUEST_TYPE.AVALON_WAR:
                    IsStageClear = true;
                    break;

                default:
                    {
                        if (m_nextStatus == uQuestMissionClearData.eNextStatus.OPEN_MISSION)
                        {
                            IsMissionClear = true;
                            clearTypeForBattleManager = CLEAR_TYPE.NORMAL;
                        }
                        else if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE || m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE)
                        {
                            if (questType == QUEST_TYPE.STORY)
                            {
                                clearTypeForBattleManager = CLEAR_TYPE.STORY;
                            }
                        }
                    }
                    break;
            }
        }
    }

    public IEnumerator EndNormalQuestClearAnim()
    {
        QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> " + m_nextStatus);
        // Resets the flag after waiting so a later clear has to wait for its own win staging.
        while (!isFinishWinPause)
        {
            yield return null;
        }
        isFinishWinPause = false;
        yield return RsUtil.StartCoroutineSafe(this, co_ClearReward());
    }

    public bool EndNormalQuestClearPostProc()
    {
        // Returns true when the caller must stop its own flow; that happens only for FULLMOON
        // outside the extra stage, after all dialogs are removed and FullMoonSelect runs.
        switch (clearTypeForBattleManager)
        {
            case CLEAR_TYPE.FULLMOON:
                if (UIFullMoon.IsExtraStage() == false)
                {
                    RsGUIManager.RemoveDialogAll(true, null, false);
                    FullMoonSelect();
                    return true;		//	ウィンドウの流れが一切異なるので、抜けます。
                }
                return false;

            default:
                return false;                //	処理を続行
        }
    }

    //============================================================
    //	奥の扉クエスト用最終報酬＆表示
    //============================================================
    /// <summary>
    /// 奥の扉クエスト最終報酬調査
    /// </summary>
    public IEnumerator SetDoorLastreward()
    {
        // リワード情報バッファ準備
        if (doorQuestRewardBuffer == null)
        {
            // The buffer is reused when it exists, but its rewardStatus is replaced by the
            // combined list near the end.
            doorQuestRewardBuffer = new uDoorQuestReward();
        }
        else
        {
            doorQuestRewardBuffer.rewardStatus.Clear();
        }

        // Copying the master entries into a new list means the appended final entry goes only into
        // the copy, not into the master list.
        List<uDoorQuestRewardStatus> rewardListBuffer = new List<uDoorQuestRewardStatus>();
        foreach (var data in masterDataManager.Instance.DoorQuestReward.rewardStatus)
        {
            rewardListBuffer.Add(data);
        }

        uDoorQuestRewardStatus lastReward = new uDoorQuestRewardStatus();
        List<uDoorQuestRewardList> rewardList = new List<uDoorQuestRewardList>();

        //	最終報酬は 10000 固定なので
        lastReward.borderPoint = 10000;

        // 最終報酬の情報を詰める
        MonitorData monitor = masterDataManager.Instance.MasterMonitorList.Find(x => x.Name == "questDoorPt");
        // Both the monitor and its extended reward must be found; otherwise the coroutine ends
        // without assigning the combined list to the buffer.
        if (monitor != null)
        {
            ExtendRewardData exReward = masterDataManager.Instance.MasterExtendRewardList.Find(x =>
                                                                                               x.TableName == "monitor_m" &&
                                                                                               x.PrimaryKey == "monitor_id" &&
                                                                                               x.PrimaryId == monitor.MonitorId
                                                                                               );
            if (exReward != null)
            {
                uDoorQuestRewardList rew = new uDoorQuestRewardList();
                rew.extendRewardId = exReward.ExtendRewardId;

                //	PrimaryKey が monitor_id で PrimaryId は monitor_m.monitor_id
                {
                    rew.primaryKey = exReward.PrimaryKey;
                }
                // Stored as int because the reward list keeps category ids as integers.
                rew.assetCategoryId = (int)exReward.AssetCategoryId;
                rew.assetValue = exReward.AssetValue;
                rew.assetNum = exReward.AssetNum;

                rewardList.Add(rew);
            }
            else
            {
                yield break;
            }
        }
        else
        {
            yield break;
        }

        lastReward.rewardList = rewardList;

        // ムービー開放確認
        {
            // receiveFlg becomes 1 only when door points have reached the final border and the
            // movie entry exists with watchedFlg set.
            uWorldMovieListData movieData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10111);
            if (masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000)
            {
                if (movieData != null && movieData.watchedFlg == true)
                {
                    lastReward.receiveFlg = 1;
                }
                else
                {
                    lastReward.receiveFlg = 0;
                }
            }
            else
            {
                lastReward.receiveFlg = 0;
            }
        }

        // The final entry gets the next mapping id after the master entries: 5 master entries give
        // 6.
        lastReward.doorPointMappingId = masterDataManager.Instance.DoorQuestReward.rewardStatus.Count + 1;
        rewardListBuffer.Add(lastReward);
        // The buffer now holds the master entries followed by the final reward.
        doorQuestRewardBuffer.rewardStatus = rewardListBuffer;

        yield break;
    }

    public void DoorFind(QuestErrandRodori errand)
    {
        // Marks the errand object dead and does nothing else.
        errand.SetDie();
    }

    public void AddDoorPointTmp(int addPoint)
    {
        // クエストデータに獲得済みポイントを保持する
        masterDataManager.questWork.DoorPointTmpBuffer += addPoint;
        // The same amount is added to the buffer total, the UI total and the local save, and the
        // save is written on every call.
        masterDataManager.questWork.DoorPointTmpUIPoint += addPoint;

        // ローカルステータス保存
        RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint += addPoint;
        RsSingleton<SaveDataManager>.Instance.Save();
    }

    public int GetCurrentDoorQuestClearCnt()
    {
        // A missing or empty step list gives 0.
        if (
            masterDataManager.Instance.DoorQuestDataStepJson != null &&
            masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count > 0
        )
        {
            // 奥の扉クエストのステップデータから現在進行中のステージの Index を取得
            // 未クリア中の１個下のエントリの Index を返す
            uDoorQuestDataStepJsonDataList data = masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList[masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1];
            // With 4 steps, an uncleared last step gives index 3; a cleared last step gives 4 so
            // the final quest stays shown.
            if (data.is_clear == 0)
            {
                return masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1;
            }
            else
            {
                //	全てのクエストをクリアしているときは最終のクエストを表示しておく
                return masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count;
            }
        }

        return 0;
    }
}
