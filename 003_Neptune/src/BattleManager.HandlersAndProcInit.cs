/*
 * Sends boss-battle results to the server, applies server responses to the battle state, and runs
 * the setup steps of a quest scene. Requests first set isApiConnecting to true, and each success
 * handler copies data from masterDataManager into BattleManager fields and sets the flag back to
 * false. The nested ProcInit class works on one BattleManager: it resets state, picks BGM and hit
 * effects, plays the closing and opening transitions, loads the 3D field, and loads the battle UI
 * screen. OpenShutter needs the transition object that CloseShutter created, and
 * CreateUIScreenAfterAPI needs the uiQuest that CreateUIScreen assigns. For STORY quests,
 * GetJobAvatarId reads questMissionStartData, which OnSuccess_QUEST_MISSION_START fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////
public partial class BattleManager : RsSingleton<BattleManager>
{
    ///////////////////////////////////////////////////////////////////////.
    /// Private Utility Method


    /// <summary>ボスイベント開始リクエストを行う．</summary>
    public void RequestBossBattleResult()
    {
        // Set before any branch. Only OnSuccess_QuestExecuteSave or OnSuccess_BOSSBATTLE_RESULT
        // sets it back to false, either from a request callback or directly in the default branch.
        this.isApiConnecting = true;
        // Set in every branch before the server answers, whether the boss battle was won or lost.
        this.IsBossClear = true;

        QuestDebugLog(">@>@>@>@> questType : " + questType);
        QuestDebugLog(">@>@>@>@> SelectStageId : " + masterDataManager.questWork.SelectStageId);
        QuestDebugLog(">@>@>@>@> m_CurrentTurn : " + m_CurrentTurn);

        APIAccessParameter param = new APIAccessParameter();
        // WORLD and STORY each send their own batched request. Every other quest type skips the
        // server and runs the result handler at once.
        switch (questType) {
            case QUEST_TYPE.WORLD:
                List<APIRequestBase> apiQuestBase = new List<APIRequestBase> ();
                masterDataManager.questWork.QuestActionType = m_questExecutionData.actionType;

                APIRequestWorldQuestSave apiRequestQuest = new APIRequestWorldQuestSave ();
                apiRequestQuest.questId = m_questExecutionData.questId;
                // Win or loss is read from questWork.IsBossBattleWin, which must already be set
                // when this method runs.
                apiRequestQuest.actionType = masterDataManager.questWork.IsBossBattleWin ? (int)BattleManagerApi.ACTION_TYPE.BOSS_WIN : (int)BattleManagerApi.ACTION_TYPE.BOSS_LOSE;
                // m_CurrentTurn counts from zero, so turn 4 reports 5 steps.
                apiRequestQuest.stepCount = m_CurrentTurn + 1;
                apiRequestQuest.hash = m_questExecutionData.hash;
                int stepIndex = 0;
                List<uQuestActionStepListData> stepList = new List<uQuestActionStepListData> ();
                // Copies steps with index 0 through m_CurrentTurn and stops at the first index
                // beyond. With m_CurrentTurn 2, indices 0, 1 and 2 are sent. With m_CurrentTurn
                // -1, the list stays empty. If the recorded list is shorter, all of it is sent.
                foreach (uQuestActionStepListData s in m_questExecutionData.stepList) {
                    if (stepIndex <= m_CurrentTurn) {
                        stepList.Add (s);
                    } else {
                        break;
                    }
                    stepIndex++;
                }
                apiRequestQuest.stepList = new List<uQuestActionStepListData>();
                apiRequestQuest.stepList = stepList;
                // Reads the first action entry, so m_questExecutionData.action must hold at least
                // one element. On a loss, the full required count is sent unchanged.
                int needAttackCount = m_questExecutionData.action [0].needAttackCount;
                // ボスHPはマイナスにはならないため死亡処理の時のみ計算
                if (masterDataManager.questWork.IsBossBattleWin) {
                    // The attacks actually landed are the required count minus the HP left. For
                    // example, 10 required with 2 HP left sends 8.
                    needAttackCount = m_questExecutionData.action [0].needAttackCount - BossObject.HP;
                }
                apiRequestQuest.actionData1 = m_questExecutionData.action [0].bossId;
                apiRequestQuest.actionData2 = needAttackCount;
                apiQuestBase.Add (apiRequestQuest);
                // A user-status request goes in the same batch, so user data is refreshed along
                // with the save.
                apiQuestBase.Add (new APIRequestUserStatus ());
                // The success callback ignores the response body and only clears the connecting
                // flag. Failures go to OnError_QuestExecuteSave.
                APIAgent.Instance.AccessHidden<APIResponseBase> (apiQuestBase,
                                          (APIResponseBase res) => {
                            OnSuccess_QuestExecuteSave ();
                        },
                                          OnError_QuestExecuteSave);
                    break;
            case QUEST_TYPE.STORY:
                List<APIRequestBase> apiStoryBase = new List<APIRequestBase> ();
                APIRequestStoryBossBattleResult apiStoryRequestQuest = new APIRequestStoryBossBattleResult ();
                apiStoryRequestQuest.stageId = masterDataManager.questWork.SelectStageId;
                // The attack count comes from the stored story boss start response, so that
                // response must have arrived before this runs.
                apiStoryRequestQuest.attackCount = masterDataManager.Instance.StoryQuestBossStart.defeatAttackCount;
                apiStoryBase.Add (apiStoryRequestQuest);
                apiStoryBase.Add (new APIRequestStoryTop());
                APIAgent.Instance.Access<uStoryQuestBossResult> (apiStoryBase,
                                     (uStoryQuestBossResult res) => {
                        OnSuccess_BOSSBATTLE_RESULT ();
                    },
                OnError_BOSSBATTLE_RESULT);
                break;
            default:
                // No request is made. Because the handler only sets clear flags for WORLD, this
                // path only clears isApiConnecting.
                OnSuccess_BOSSBATTLE_RESULT ();
                break;
        }
    }

    /////////////////////////////////////////////////////////////////////
    /// ジョブ情報リクエスト
    Coroutine AccessJobList ()
    {
        // Batches the job list and job avatar list into one call and returns the coroutine, so
        // callers can yield until it finishes. This method does not set isApiConnecting itself.
        List<APIRequestBase> apiBase = new List<APIRequestBase> ();
        apiBase.Add (new APIRequestJobList ());
        apiBase.Add (new APIRequestJobAvatarList ());
        return APIAgent.Instance.AccessHidden<uJobList> (apiBase,
                                         (uJobList res) => {
                        OnSuccess_JOB_LIST ();
                    },
                    OnError_JOB_LIST);
    }

    /////////////////////////////////////////////////////////////////////
    /// Event handling (Success)

    private void OnSuccess_QUEST_MISSION_START() 
	{
		QuestDebugLog("OnSuccess_QUEST_MISSION_START");

		// Chooses where the mission start data comes from. WORLD, TUTORIAL, JOKERHOUSE, METAL_RUSH
		// and AVALON_WAR all share QuestMissionStart.missionResult.
		switch( questType ) {
		case QUEST_TYPE.WORLD:          questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;   break;    // ワールドクエスト
        case QUEST_TYPE.TUTORIAL:       questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;   break;    // チュートリアルクエスト
		case QUEST_TYPE.STORY:
			uStoryQuestMissionStart storyStartData = masterDataManager.Instance.StoryQuestMissionStart;
			// When the story start carries clearData, a fresh result is built that holds only
			// stageBossBattle and beforeStamina. The boss-battle check below then handles a
			// missing or empty turn list.
			if ( storyStartData.clearData == null ) {
				questMissionStartData = masterDataManager.Instance.StoryQuestMissionStart.missionResult;                       break;    // ストリークエスト
			} else {
				questMissionStartData = new uQuestMissionResultData();
				questMissionStartData.stageBossBattle = storyStartData.clearData.stageBossBattle;
				questMissionStartData.beforeStamina = storyStartData.beforeStamina;
				break;
			}
		case QUEST_TYPE.FULLMOON:       // 満月の迷宮
			uFullMoonMissionStart fmData = masterDataManager.Instance.FullMoonMissionStart;
			// A null turn list is only logged. The data is still used, and the empty-turn handling
			// below deals with it.
			if( fmData.missionResult.turn == null ) { 
				LogHelper.Log( "turn object is null." );
			}
			questMissionStartData = masterDataManager.Instance.FullMoonMissionStart.missionResult; break;    // FullMoonMission
		case QUEST_TYPE.JOKERHOUSE:     questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;   break;    // ジョーカーハウス
		case QUEST_TYPE.METAL_RUSH:     questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;   break;    // メタルラッシュ
		case QUEST_TYPE.AVALON_WAR:     questMissionStartData = masterDataManager.Instance.QuestMissionStart.missionResult;   break;    // アヴァロン大戦
        // Builds a one-turn result locally. It has a CLEAR hit that leads to OPEN_MISSION, zero
        // stamina cost, and stamina copied from the current user status. The loop bound of 1 makes
        // exactly one turn.
        case QUEST_TYPE._DEBUG:
            questMissionStartData = new uQuestMissionResultData();
            questMissionStartData.beforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
            questMissionStartData.needStamina = 0;
            questMissionStartData.specialZoneStockStatus = new uQuestSpecialZoneStockStatus();
            questMissionStartData.turn = new List<uQuestMissionTurnData>();
            for (int i = 0; i < 1; ++i) {
                uQuestMissionTurnData turn = new uQuestMissionTurnData();
                turn.turn = 1;
                turn.enemy = 7;
                turn.enemyHp = 1;
                turn.hitEvent = uQuestMissionTurnData.eEventType.CLEAR;
                turn.clearData = new uQuestMissionClearData ();
                turn.clearData.nextStatus = uQuestMissionClearData.eNextStatus.OPEN_MISSION;
                turn.exp = 3;
                turn.money = 10;
                turn.gauge = 5;
                turn.turnBeforeStamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                turn.stamina = masterDataManager.Instance.UserStatus.playerInfo.stamina;
                turn.stockUp = 0;
                turn.stockGauge = 0;
                turn.addStockGauge = 0;
                questMissionStartData.turn.Add (turn);
            }
            break;

        // Types not listed here keep whatever questMissionStartData already held, and the next
        // step reads it.
        default: break;
        }

        // Stores the action id for later requests that need the last mission action.
        masterDataManager.questWork.LastMissionActionId = questMissionStartData.actionId;

        // When a boss battle is flagged but no turns came back, a single CLEAR turn whose next
        // status is AREA_BOSSBATTLE is inserted. Normal turn processing then leads straight into
        // the boss. m_CurrentTurn -1 means no turn has been played yet.
        if( questMissionStartData.stageBossBattle == 1 && (questMissionStartData.turn == null || questMissionStartData.turn.Count <= 0) ) {
                // 本来はボスバトルのターンだけ入ってくるのだが
                // クエスト開始API側でクエストの進行状況 - 最終階層以外はボスバトルが重なる場合がある
                // （プレイヤー側が改ざんする可能性がある？からサーバー側で防いでいる）
                // どうやらそのバグケースっぽいので、
                // ボスバトルを強制的にセッティングしてやる
                m_CurrentTurn = -1;
                m_StartTurn = 1;
                uQuestMissionTurnData turn = new uQuestMissionTurnData ();
                turn.hitEvent = uQuestMissionTurnData.eEventType.CLEAR;
                turn.clearData = new uQuestMissionClearData ();
                turn.clearData.nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
                questMissionStartData.turn = new List<uQuestMissionTurnData> ();
                questMissionStartData.turn.Add (turn);
        } else {
			// Otherwise the starting turn number comes from the first turn entry. For example, a
			// list whose first entry is turn 5 gives m_StartTurn 5. A non-null list is expected to
			// hold at least one entry. A null list leaves m_StartTurn at 1.
			m_CurrentTurn = -1;
			m_StartTurn   =  1;
            if (questMissionStartData.turn != null) {
                m_StartTurn = questMissionStartData.turn [ 0 ].turn;
            }
        }
        this.isApiConnecting = false;
    }

    private void OnSuccess_QuestExecuteSave() {
        this.isApiConnecting = false;
    }

    private void OnError_QuestExecuteSave(APIError e) {
        // Only error code E-AL23 shows a dialog, whose message says the event period has ended.
        // Pressing OK clears showEventEndDialog and leaves the quest. Any other error is only
        // logged.
        if (e.errorCode.CompareTo ("E-AL23") == 0) {
            UIDialogMsg.ShowDialog (string.Empty,
                                    "イベント期間が終了しています。",
                                    UIDialog.CommandType.OK,
                                    (int x) => {
                                        this.showEventEndDialog = false;
                                        this.ExitQuest ();
                                    });
        }
        this.QuestDebugLog ("dev_log @@@@@ OnError_WorldQuestExecuteSave : " + e.errorMessage);
    }

    /// <summary>
    /// クエスト結果.
    /// </summary>
    private void OnSuccess_QUEST_MISSION_RESULT()
    {
        QuestDebugLog("OnSuccess_QUEST_MISSION_RESULT");
        // Counted once for each result response received.
        masterDataManager.questWork.PlayContinueCount++;
        switch (questType) {
            case QUEST_TYPE.WORLD:
                questMissionResultData = masterDataManager.Instance.QuestMissionResult;
                // Records the progress value shown by the quest UI. uiQuest must already be
                // assigned by ProcInit.CreateUIScreen.
                masterDataManager.questWork.SelectMissionProgress = (int)uiQuest.PreComp;
                break;
            case QUEST_TYPE.TUTORIAL:
                questMissionResultData = masterDataManager.Instance.QuestMissionResult;
                break;
            case QUEST_TYPE.STORY:
                // Setting this to null is why STORY is excluded from the turn update below.
                questMissionResultData = null;
                masterDataManager.questWork.SelectStoryMissionProgress = (int)uiQuest.PreComp;
                // ストーリーはＡＰＩの結果がクエスト結果とは分離されている
                break;
            case QUEST_TYPE.FULLMOON:
                questMissionResultData = masterDataManager.Instance.FullMoonMissionResult;
                break;
            case QUEST_TYPE.JOKERHOUSE:
                questMissionResultData = masterDataManager.Instance.QuestMissionResult;
                break;
            // METAL_RUSH, AVALON_WAR and _DEBUG leave questMissionResultData as it was. For the
            // first two, the turn update below reads that earlier value.
            case QUEST_TYPE.METAL_RUSH:
                break;
            case QUEST_TYPE.AVALON_WAR:
                break;
            case QUEST_TYPE._DEBUG:
                break;
        }
        if (this.questType != QUEST_TYPE.STORY && this.questType != QUEST_TYPE._DEBUG) {
            if (questMissionResultData.missionResult.turn != null && questMissionResultData.missionResult.turn.Count > 0) {
                // The next block starts one past the last turn returned. For example, turns 3, 4
                // and 5 give m_StartTurn 6. A null or empty turn list leaves m_StartTurn
                // unchanged.
                m_StartTurn = questMissionResultData.missionResult.turn [ questMissionResultData.missionResult.turn.Count-1 ].turn+1;
            }
        }
        this.isApiConnecting = false;
    }

    private void OnError_QUEST_MISSION_RESULT(APIError e)
    {

    }

    /// <summary>
    /// Returns false and shows the master-data error message when the raid boss info, its user
    /// data, or the matching master record is missing. Otherwise it fills the appear-animation data
    /// and returns true.
    /// </summary>
    private bool OnSuccess_RAIDBOSS_INFO()
    {
        QuestDebugLog("OnSuccess_RAIDBOSS_INFO");
        RaidbossData raidbossData	 	= null;
        uRaidbossInfo uRaidBossInfo		= masterDataManager.Instance.UserRaidbossInfo;
        if (uRaidBossInfo != null) {
            uRaidbossData uData			= uRaidBossInfo.userRaidbossData;
            if (uData != null) {
                 raidbossData 			= masterDataManager.Instance.GetRaidbossData(uData.raidbossId);
            }
        }
        if (raidbossData == null)
        {
            UISupporter.ReqMasterErrMsg();
            return false;
        }

        masterDataManager.AnimationRaidBattleData.RaidBossId		   = raidbossData.RaidbossId;
        // The appear text is the boss name, " Lv", the user raid boss level, and a Japanese phrase
        // meaning "appeared". For example, level 12 gives "<name> Lv12が現れた".
        masterDataManager.AnimationRaidBattleData.BossNameAndLevel	   = raidbossData.RaidbossName + " Lv" + masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossLevel + "が現れた";
        masterDataManager.AnimationRaidBattleData.SetBossAppearBgColor( raidbossData.RaidbossAttribute );
        // The raid's sparkFlg is copied as it is into IsPatiPatiRaid.
        masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid 	   = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.sparkFlg;
        this.isApiConnecting = false;
        return true;
    }

    private void OnError_QUEST_RAIDBOSS_INFO(APIError e)
    {
    }

    /// <summary>
    /// This success handler and several below only clear the connecting flag. Their error
    /// counterparts leave state untouched.
    /// </summary>
    private void OnSuccess_USER_STATU_ONLY(uUserStatus res)
    {
        this.isApiConnecting = false;
    }

    private void OnError_USER_STATU_ONLY(APIError e)
    {

    }

    private void OnSuccess_BOSSBATTLE_START()
    {
        this.isApiConnecting = false;
    }

    private void OnError_BOSSBATTLE_START(APIError e)
    {
    }

    private void OnSuccess_BOSSBATTLE_RESULT()
    {
        // Only WORLD quests with a stored boss result set a clear flag. World clear is checked
        // first, then area, then stage. For example, worldClearFlg 0 and areaClearFlg 1 give
        // IsAreaClear with AREA_BOSSBATTLE. A world clear also uses AREA_BOSSBATTLE.
        if (masterDataManager.Instance.QuestBossBattleResult != null) {
            if (this.questType == QUEST_TYPE.WORLD) {
                if (masterDataManager.Instance.QuestBossBattleResult.worldClearFlg != 0) {
                    IsWorldClear = true;
                    m_nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
                    QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsWorldClear");
                }
                else if (masterDataManager.Instance.QuestBossBattleResult.areaClearFlg != 0) {
                    IsAreaClear = true;
                    m_nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
                    QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsAreaClear");
                } else {
                    IsStageClear = true;
                    m_nextStatus = uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE;
                    QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsStageClear");
                }
            }
        }

        this.isApiConnecting = false;
    }

    private void OnError_BOSSBATTLE_RESULT(APIError e)
    {

    }


    private void OnSuccess_JOB_LIST()
    {
        this.isApiConnecting = false;
    }

    private void OnError_JOB_LIST(APIError e)
    {
    }

    private void OnSuccess_JOB_AVATAR_LIST()
    {
        this.isApiConnecting = false;
    }

    private void OnError_JOB_AVATAR_LIST(APIError e)
    {

    }

    /// <summary>
    /// Wraps the success handler in the API callback signature and discards the response. The
    /// numbered QuestSave variants below behave the same way.
    /// </summary>
    private void OnResponse_QuestSave (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestMissionResult (uQuestMissionResult res)
    {
        OnSuccess_QUEST_MISSION_RESULT ();
    }

    private void OnResponse_StoryQuestMissionResult (uStoryQuestMissionResult res)
    {
        OnSuccess_QUEST_MISSION_RESULT ();
    }

    private void OnResponse_QuestSave2 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestSave3 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    /// <summary>
    /// A static no-op for requests whose response needs no handling.
    /// </summary>
    private static void OnResponse_Ignore (APIResponseBase res)
    {
    }

    private void OnResponse_QuestSave4 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestSave5 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestSave6 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    /// <summary>
    /// Before the usual success handling, the locally stored mine reward list is cleared and the
    /// local save is written.
    /// </summary>
    private void OnResponse_MineQuestSave (APIResponseBase res)
    {
        RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear ();
        RsSingleton<SaveDataManager>.Instance.Save ();
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestSave7 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestSave8 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private void OnResponse_QuestSave9 (APIResponseBase res)
    {
        OnSuccess_QuestExecuteSave ();
    }

    private partial class ProcInit
    {
        /// <summary>
        /// Every step in ProcInit reads and writes this manager's fields. As a nested class it can
        /// reach the manager's private members.
        /// </summary>
        private BattleManager manager;

        public ProcInit (BattleManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Marks the manager as initializing and not finalized, and sets the quest state to INIT.
        /// An existing m_beforeStatus is kept; one is created only when absent. Parameters are
        /// reset before the BGM is chosen, and talk state is reset last.
        /// </summary>
        public void PreProc () {
            manager.IsEndInitialize = false;
			manager.isFinalize	    = false;
            manager.isInit          = true;

			manager.questState      = QUEST_STATE.INIT;
            manager.isExistLevelUp  = false;

            if (manager.m_beforeStatus == null) {
                manager.m_beforeStatus = new uUserStatusData();
            }
            
            manager.ResetParam();
            BGMInit();

            RsSingleton<TalkManager>.Instance.ResetCloseTalk (false, false);
        }

        public void CreateEffectPool () {
            // These sword effect names are the fallback when the master list is missing or has no
            // entry for the job.
            QuestLocalEffectData questLocalEffect = new QuestLocalEffectData ();
            questLocalEffect.EffectName1st = "Effect_Damage_Sword01";   // 通常
            questLocalEffect.EffectName2nd = "Effect_Damage_Sword02";   // 覚醒
            questLocalEffect.EffectName3rd = "Effect_Damage_Sword03";   // Neo
            questLocalEffect.BossEffectName = "UIEffect_BB_SwordDamage";
            List<QuestLocalEffectData> localEffectList = masterDataManager.Instance.MasterQuestLocalEffectList;
			if( localEffectList != null ) {
				// jobId stays 1 when the avatar has no master record.
				int jobId = 1;
				int jobAvatarId = this.GetJobAvatarId ();
                // When IsAppearBossIdo is set, the lookup uses QuestPlayer.JOB_ID_NEO_GUY in place
                // of the player's avatar id. This override applies only to this lookup.
                if (manager.IsAppearBossIdo == true) {
                    jobAvatarId = QuestPlayer.JOB_ID_NEO_GUY;
                }
                JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData( jobAvatarId );
				if( jobAvatarData != null ) {
					jobId = jobAvatarData.JobId;
				}
				// Takes the first master entry whose JobId matches. Without a match the defaults
				// stay.
				QuestLocalEffectData localEffect = localEffectList.Find ((QuestLocalEffectData x) => {
                    return x.JobId == jobId;
                });
                if (localEffect != null) {
                    questLocalEffect = localEffect;
                }
            }
            manager.questLocalEffectData = questLocalEffect;

            // Cleared first so data from an earlier quest does not carry over. The lookup below
            // matches on AvatarId from GetJobAvatarId, without the IsAppearBossIdo override.
            manager.questLocalEffectExtendData = null;
            List<QuestLocalEffectExtendData> questLocalEffectExtendList = masterDataManager.Instance.MasterQuestLocalEffectExtendList;
            if ( questLocalEffectExtendList != null ) {
                int jobAvatarId = this.GetJobAvatarId ();
                QuestLocalEffectExtendData localEffectExtend = questLocalEffectExtendList.Find ( ( QuestLocalEffectExtendData x ) => {
                    return x.AvatarId == jobAvatarId;
                } );
                if ( localEffectExtend != null ) {
                    manager.questLocalEffectExtendData = localEffectExtend;
                }
            }
        }

        public void BGMInit () {
            // Quest types with no case of their own fall back to _BGM002. AVALON_WAR is played by
            // name through BgmCrossFadeSimple.
            switch (manager.questType) {
            case QUEST_TYPE.WORLD:          // 通常クエスト
                SoundManager.BgmCrossFade (SoundManager.BGM_ID._BGM002);
                break;
            case QUEST_TYPE.STORY:          // ストーリーミッション
                // 最初のズームイン時にクエスト画面下部のscreenを取得する
                // screenを取得するとその分読込処理が走りBGMが開始する
                // 上記タイミング以前にSEを出した方がいい指示が出たため、
                // BGM再生をそのタイミングで行う
                break;
            case QUEST_TYPE.FULLMOON:   
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM026);
                break;
            case QUEST_TYPE.MONKEY:     
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM042);
                break;
            case QUEST_TYPE.METAL_RUSH: 
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM048);
                break;
            case QUEST_TYPE.JOKERHOUSE:
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM055);
                break;
            case QUEST_TYPE.ERRAND:
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM051);
                break;
            case QUEST_TYPE.DOOR:
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM061);
                break;
            case QUEST_TYPE.MINE:
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM020);
                break;
            case QUEST_TYPE.MINE_BEFORE:
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM002);
                break;
            case QUEST_TYPE.AVALON_WAR: 
                SoundManager.BgmCrossFadeSimple("AVALON_WAR_QUEST");
                break;
            default:
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM002);
                break;
            }
        }

        public void PostProc () {
            // After UISupporter.QusetType is reset to WORLD, only METAL_RUSH and AVALON_WAR set it
            // back to their own type. WORLD and STORY instead clear their pending go-to flags.
            QUEST_TYPE questType = manager.questType;

            // UISupporterのQuestTypeを基本WORLDに戻す
            UISupporter.QusetType = QUEST_TYPE.WORLD;
            switch( questType ) {
            case QUEST_TYPE.WORLD:
                masterDataManager.questWork.IsGoQuest = false;
                break;
            case QUEST_TYPE.STORY:
                masterDataManager.questWork.IsGoStory = false;
                break;
            case QUEST_TYPE.METAL_RUSH:
                // UISupporterのQuestTypeを元に戻す
                UISupporter.QusetType = QUEST_TYPE.METAL_RUSH;
                break;
            case QUEST_TYPE.AVALON_WAR:
                UISupporter.QusetType = QUEST_TYPE.AVALON_WAR;
                break;
            }
        }

        /// <summary>
        /// 入場アニメーション終了
        /// </summary>
        private void OnShutterAnimEnd()
        {
            // Passed to every transition as its end callback. Clearing the flag ends the wait
            // loops in CloseShutter and OpenShutter.
            isAnimationShutter = false;
        }
        /// <summary>
        /// One flag serves both CloseShutter and OpenShutter, so running both at the same time
        /// would share the same wait.
        /// </summary>
        private bool isAnimationShutter = false;
        /// <summary>
        /// Plays the closing transition for the quest type: a curtain for JOKERHOUSE, dedicated
        /// animations for MINE and DOOR, and the standard shutter otherwise. The object is created
        /// only when the manager does not hold one yet. The method waits until the end callback
        /// fires, then marks the shutter as closed.
        /// </summary>
        public IEnumerator CloseShutter()
        {
            isAnimationShutter = true;
            if (manager.questType == BattleManager.QUEST_TYPE.JOKERHOUSE)
            {
                if (manager.m_Curtain == null )
                {
                    // The curtain is loaded only the first time; it is shown and closed on every
                    // call.
                    yield return RsSingleton<RsAssetManager>.Instance.LoadJokerHouseCurtain(delegate(GameObject orgPref)
                    {
                        if (orgPref != null)
                        {
                            // The prefab is placed under the UI camera at unit scale before its
                            // curtain component is stored on the manager.
                            GameObject go = GameObject.Instantiate(orgPref);
                            go.transform.parent = RsGUIManager.uiCamera.transform;
                            go.transform.localScale = Vector3.one;

                            manager.m_Curtain = go.GetComponent<UIAnimationJokerHouseCurtain>();
                        }
                    });
                }

                manager.m_Curtain.SetCurtainStatus( true );

                // 1フレーム待ってからにしないとCloseCurtainで一瞬止まる
                yield return null;

                manager.m_Curtain.CloseCurtain(OnShutterAnimEnd);
            }
            else if (manager.questType == BattleManager.QUEST_TYPE.MINE)
            {
                if (manager.m_Mine == null)
                {
                    manager.m_Mine = (RsGUIManager.CreateUI("Animation/UIAnimationAlloyMineQuestIn", RsGUIManager.uiCamera.gameObject).GetComponent("UIAnimationAlloyMineQuestIn") as UIAnimationAlloyMineQuestIn);
                    while (manager.m_Mine == null)
                    {
                        yield return null;
                    }
                }
                // The animation runs as a separate coroutine and reports completion through
                // OnShutterAnimEnd. This method then waits on the flag below.
                StartCoroutineSafe(manager.m_Mine.PlayAnimationIN(OnShutterAnimEnd));
            }
            else if (manager.questType == BattleManager.QUEST_TYPE.DOOR)
            {
                if (manager.m_Door == null)
                {
                    manager.m_Door = (RsGUIManager.CreateUI("Animation/UIAnimationDoorQuestIn", RsGUIManager.uiCamera.gameObject).GetComponent("UIAnimationDoorQuestIn") as UIAnimationDoorQuestIn);
                    while (manager.m_Door == null)
                    {
                        yield return null;
                    }
                }
                // The manager's doorInShortAnimation flag decides between the short and the full
                // entry animation.
                if (manager.doorInShortAnimation)
                {
                    StartCoroutineSafe(manager.m_Door.PlayAnimationShortIN(OnShutterAnimEnd));
                }
                else
                {
                    StartCoroutineSafe(manager.m_Door.PlayAnimationIN(OnShutterAnimEnd));
                }
            }
            else
            {
                if (null == manager.m_Shutter)
                {
                    manager.m_Shutter = (RsGUIManager.CreateUI("Animation/UIAnimationQuestShutter", RsGUIManager.uiCamera.gameObject).GetComponent("UIAnimationQuestShutter") as UIAnimationQuestShutter);
                }

                manager.m_Shutter.CloseShutter(OnShutterAnimEnd);
            }

            // シャッターのアニメーションが終了するまで待機する
            while (isAnimationShutter)
            {
                yield return null;
            }

            // Set only after the closing animation has finished.
            manager.m_isCloseShutter = true;
            if (manager.questType == BattleManager.QUEST_TYPE.JOKERHOUSE)
            {
                // The curtain status is set back to false once the curtain has closed, reversing
                // the true set before closing.
                manager.m_Curtain.SetCurtainStatus( false );
            }
        }

        public void SetCamera () {
            manager.CameraObject.SetPreset( RsOrbitCamera.Preset.Quest );
            manager.BgCameraObject.SetPreset( RsOrbitCamera.Preset.Quest );
            // Both cameras use the quest preset, and the object camera root is moved back to its
            // parent's origin.
            manager.ObjectCameraRoot.transform.localPosition = Vector3.zero;
        }

        public IEnumerator OpenShutter()
        {
            isAnimationShutter = true;
            // Creates nothing. It uses the curtain, mine, door or shutter object that CloseShutter
            // left on the manager, so CloseShutter must have run for the same quest type.
            if (manager.questType == BattleManager.QUEST_TYPE.JOKERHOUSE)
            {
                manager.m_Curtain.OpenCurtain(OnShutterAnimEnd);
            }
            else if (manager.questType == BattleManager.QUEST_TYPE.MINE)
            {
                StartCoroutineSafe(manager.m_Mine.PlayAnimationOUT(OnShutterAnimEnd));
            }
            else if (manager.questType == BattleManager.QUEST_TYPE.DOOR)
            {
                StartCoroutineSafe(manager.m_Door.PlayAnimationOUT(OnShutterAnimEnd));
            }
            else
            {
                manager.m_Shutter.OpenShutter(OnShutterAnimEnd);
            }

            while (isAnimationShutter)
            {
                yield return null;
            }
        }

        public IEnumerator Create3DObject(Action callback) {
            // Field area and base stay at 1 for quest types not listed below, and for STORY when
            // there is no mission data.
            int _fieldArea = 1;
            int _fieldBase = 1;
            switch ( manager.questType ) {
            case QUEST_TYPE.WORLD:
            case QUEST_TYPE.FULLMOON:               // 満月の迷宮
            case QUEST_TYPE.JOKERHOUSE:         // ジョーカーハウスクエスト
            case QUEST_TYPE.METAL_RUSH:         // メタルラッシュ
            case QUEST_TYPE.ERRAND:             // おつかいクエスト
            case QUEST_TYPE.DOOR:               // Doorクエスト
            case QUEST_TYPE.MINE:               // 鉱山探索
            case QUEST_TYPE.MINE_BEFORE:        // 鉱山前特殊戦闘
            case QUEST_TYPE.AVALON_WAR:         // アヴァロン大戦
                _fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
                _fieldBase = masterDataManager.questWork.SelectQuest3DBG;
                break;
            case QUEST_TYPE.STORY:              
                // The story mission record is looked up by questWork.SelectMissionId. A missing
                // record keeps the defaults.
                if (masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId) != null) {
                    _fieldArea = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).FieldArea;
                    _fieldBase = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).FieldBase;
                }
                break;
            case QUEST_TYPE._DEBUG:
                _fieldArea = masterDataManager.questWork._DebugSelectFieldArea;
                _fieldBase = masterDataManager.questWork._DebugSelectFieldBase;
                break;
            default:
                break;
            }

            // iDoスペシャルバトル
            if (RsSingleton<BattleManager>.Instance.IsDebugAlwaysIdo == true) {
                _fieldArea = 102;
                _fieldBase = 3;
            }

            // Earlier field objects are destroyed first, so only the newly loaded field stays
            // under BackGroundParent.
            NGUITools.DestroyChildren(manager.BackGroundParent);
            // After the prefab loads, it is instantiated and parented with worldPositionStays
            // false at unit scale, and its ScrollableObject is disabled. The caller's callback
            // runs only inside this load callback.
            yield return RsSingleton<RsAssetManager>.Instance.LoadQuestFieldPrefabAsync(_fieldArea, _fieldBase, delegate(UnityEngine.Object _o) {
                GameObject _go = UnityEngine.Object.Instantiate(_o) as GameObject;    
                manager.m_fieldObj = _go.GetComponent<FieldObject> ();
                manager.m_fieldObj.transform.SetParent( manager.BackGroundParent,false );
                manager.m_fieldObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                _go.GetComponent<ScrollableObject>().enabled = false;
                RsUtil.Call(callback);
            });
		}

        public IEnumerator CreateUIScreen (Action callback) {
            // 開始画面以外で強制的にこのスクリーンに戻された際、ブラックアウトが終わる前にロードが始まると
            // Question Mark Imageが呼ばれないため、ブラックアウトが終わるまで待つ。
            string screenNameToBeRequested = "Quest/UIScreenQuestBattle";
            // Waits only when the current screen is this same battle screen and it is still hiding
            // or being destroyed. Any other current screen lets the request go ahead at once.
            UIBase.UIState [] stateToWait = { UIBase.UIState.Hide, UIBase.UIState.Destroy };
            while ( RsGUIManager.currentScreen2 != null && 
                screenNameToBeRequested.Equals (RsGUIManager.currentScreen2.name) &&
                Array.IndexOf (stateToWait, RsGUIManager.currentScreen2.currentState) >= 0) 
            {
                LogHelper.LogWarning ("current sreen is " + RsGUIManager.currentScreen2.name + "(state : " + RsGUIManager.currentScreen2.currentState + "), so waiting to call reqScreen<" + screenNameToBeRequested + ">");
                yield return null;
            }
            

			UIScreenQuestBattle screenQB = null;
            // The loaded screen is captured into a local, which the wait loop below polls.
            Action<UIScreenQuestBattle> screenLoaded = (UIScreenQuestBattle screen) => {
                screenQB = screen;
            };
            RsGUIManager.ReqScreen<UIScreenQuestBattle>( screenNameToBeRequested, true, false, true, screenLoaded );

			// ロード待ち
			while ( screenQB == false || !screenQB.isOnShowned ) {
				yield return null;
			}

            // InitUI runs as a coroutine on the manager and is awaited. The screen is hidden next,
            // and manager.uiQuest is assigned only after that, so uiQuest is unset until then.
            yield return RsUtil.StartCoroutineSafe (manager, screenQB.InitUI (callback));
            screenQB.HideUI (false, true, true);

            manager.uiQuest = screenQB;
        }

        public void CreateUIScreenAfterAPI (Action callback) {
            // Needs manager.uiQuest, which CreateUIScreen assigns.
            manager.uiQuest.InitUI_APIAfter (callback);
        }

        /// <summary>jobAvatarIdを取得する</summary>
        public int GetJobAvatarId ()
        {
            // Starts from the user's current job avatar. For STORY, when the first attending user
            // is CHARA_SINGLE, that user's avatar is used, which requires questMissionStartData to
            // be set. For AVALON_WAR, a fixed avatar id is used when UIAvalonWar.IsAppearIdo
            // reports true for the selected quest.
            int id = masterDataManager.Instance.UserJob.jobAvatarId;
            switch (manager.questType)
            {
                case BattleManager.QUEST_TYPE.STORY:
                    if (manager.questMissionStartData.attendUserInfo != null && manager.questMissionStartData.attendUserInfo.Count > 0)
                    {
                        if (manager.questMissionStartData.attendUserInfo[0].positionStatus == uQuestAttendUserInfo.ePositionStatus.CHARA_SINGLE) {
                            manager.QuestDebugLog (">@>@>@>@> キャラアバターが単独で進行");
                            id = manager.questMissionStartData.attendUserInfo[0].jobAvatarId;
                        }
                        manager.QuestDebugLog (">@>@>@>@> jobAvatarId : " + id);
                    }
                    break;
                case BattleManager.QUEST_TYPE.AVALON_WAR:
                    if (UIAvalonWar.IsAppearIdo(masterDataManager.questWork.SelectQuestId))
                    {
                        id = 20026;
                    }
                    break;
            }
            return id;
        }
    }
}
