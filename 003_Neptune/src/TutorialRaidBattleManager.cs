/*
 * Runs the tutorial raid screen as a chain of animation takes. InitRaid loads the raid top screen
 * and waits until the static boss-info flag is set and the BATTLE take has preloaded. It then
 * starts the appear take, except on a first-time raid. Every take goes through SetProcess, which
 * records the process type in masterDataManager and hands the next step to ExecuteTake. That chain
 * runs DoWaitInput, the attack entry points, the forced guy win and the reward and result-after
 * screens. Static entry points forward to the singleton instance, so the fields on it (uiRaidTop,
 * FromQuest, m_firstFlg) are shared by every caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RsLib;

public class TutorialRaidBattleManager : RsSingleton<TutorialRaidBattleManager>
{
    /// <summary>
    /// Static flag polled by co_WaitInitialized; this class only reads it, so init waits frame by
    /// frame until other code sets it true, with no timeout.
    /// </summary>
    public static bool isRaidbossInfoAccessSuccess = false;
    /// <summary>
    /// Replaced by the ReqScreenSync result during init; most methods below use it without a null
    /// check, so they are meant to run after init.
    /// </summary>
    public UIScreenTutorialRaidTop uiRaidTop;
    /// <summary>
    /// When false, init sets the appear process type and starts preloading the BATTLE take; init
    /// sets it back to false after the preload wait.
    /// </summary>
    public bool IsLoaded { get; set; }
    bool FromQuest;

    /// <summary>
    /// Chooses the first-time or repeat appear path; the first-time path plays nothing from init.
    /// </summary>
    private bool m_firstFlg;
    #region Select Process

    /// <summary>
    /// Exposed through StartRaidAppear; reset to false at the start of init and set true only after
    /// both waits finish.
    /// </summary>
    private bool m_isStartRaidAppear = false;

    /// <summary>
    /// Stores the process type before preloading. Once PreLoadInit calls back, the two attack types
    /// hide only the cutin, and every other type hides the battle UI object. The BATTLE take then
    /// runs with _act, which callers use to chain the next step, e.g. RaidUpdate leads back to
    /// DoWaitInput.
    /// </summary>
    public void SetProcess(masterDataManager.ProcessType _type, System.Action _act = null)
    {
        masterDataManager.Instance.CurrentBattleProcessType = _type;
        AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE, ()=> 
        {
            if ( _type == masterDataManager.ProcessType.RaidNormalAttack || _type == masterDataManager.ProcessType.RaidCommandAttack)
            { // 攻撃はカットイン
                uiRaidTop.HideCutin();
            }
            else
            {
                AnimatorManager.Instance.TakeBattle.m_battleUI.gameObject.SetActive(false);
            }

            AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BATTLE, _act);
        }
        );
    }

    // 初回発生演出。RaidSummityからコールされます。
    public void RaidPeear1st()
    {
        // Public path for the first appear take, after which the screen waits for input.
        SetProcess(masterDataManager.ProcessType.RaidAppear1st, DoWaitInput);
    }

    #endregion


    #region 前半

    /// <summary>
    /// レイドレイドバトル開始時にコール
    /// </summary>
    /// <param name="_fromQuest">クエスト終了時からの呼び出し？</param>
    public static void InitRaid(bool _fromQuest = false,bool firstFlg  = false)
    {
        // Static entry so callers need no instance; the optional flags default to a repeat raid
        // not coming from a quest.
        RsSingleton<TutorialRaidBattleManager>.Instance._InitRaid(_fromQuest,firstFlg);
    }

    void _InitRaid(bool _fromQuest,bool  firstFlg)
    {
        FromQuest = _fromQuest;
        m_firstFlg = firstFlg;
        // The wait loops need a coroutine, started on this component through the RsUtil helper.
        RsUtil.StartCoroutineSafe(this, co_WaitInitialized());
    }

    IEnumerator co_WaitInitialized()
    {
        // 60 fps while loading and playing the appear take; DoWaitInput lowers it to 30.
        Application.targetFrameRate = 60;

        bool _raidTopExists = uiRaidTop != null;

        UISupporter.Instance.StartAutoPlay();

        // Synchronous request, so the screen reference is usable on the following lines.
        uiRaidTop = RsGUIManager.ReqScreenSync<UIScreenTutorialRaidTop>("Quest/UIScreenTutorialRaidTop",
            true,false,true);


        AnimatorTakeBattleUIControllerRAID.Hide();

        // Reset before the waits so StartRaidAppear reports false for the whole loading period.
        RsSingleton<TutorialRaidBattleManager>.Instance.m_isStartRaidAppear = false;
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM003_a, SoundManager.BGM_ID._BGM003_b, 1.5f, true, 1f);
        
        // The TOP take is hidden and exited only if it is the current one.
        if(AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.TOP)
        {   // 非表示にする
            AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.TOP);
            AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);
        }

        // 状態に応じてTakeを読み込み
        if (!IsLoaded)
        {
            // The process type is set here because the preload starts without going through
            // SetProcess.
            if (m_firstFlg)
            {
                masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.RaidAppear1st;
            }
            else
            {
                masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.RaidAppear2nd;
            }

            // No callback; completion is polled further down with IsPreLoading.
            AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE,null);
        }

        // レイドボスData受信Wait
        while (!isRaidbossInfoAccessSuccess)
        {
            // One frame per check until the boss-info flag turns true.
            yield return null;
        }
        // 更新
        uiRaidTop.FromQuest = FromQuest;
        // Ordered after the boss-info wait, so the screen is refreshed only once that data has
        // arrived.
        uiRaidTop.CheckFreeBp();
        uiRaidTop.SetData();

        // 演出再生検索
        while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BATTLE))
        {
            // Second wait covers the BATTLE preload, whether it started above or from an earlier
            // call.
            yield return null;
        }
        // Cleared so the next init preloads the take again.
        IsLoaded = false;
        
        this.m_isStartRaidAppear = true;
        // The first-time branch leaves the appear take to RaidPeear1st or to other code; only
        // repeat raids start RaidAppear2nd here.
        if (m_firstFlg)
        {
            //演出はbootstrapが行うように改変
            // レイド初回
        }
        else
        {
            // レイド2回目以降
            SetProcess(masterDataManager.ProcessType.RaidAppear2nd, DoWaitInput);
        }


    }

    #endregion



    #region 通常討伐・コマンド攻撃

    /// <summary>
    /// Idle state reached after the appear, update and tutorial takes. In the tutorial it plays the
    /// first-attack talk until that flag is saved. After that it plays the two-part request talk,
    /// which ends in ProcHelpRaidGuy. Outside the tutorial it may start the sub-tutorial talk. The
    /// last step lifts the button barrier so the player can act.
    /// </summary>
    public void DoWaitInput(
   )
    {
        // The wait flag is set and OnEndAttack is called before any talk starts.
        uiRaidTop.RaidSummary.WaitFlg = true;

        // 通常際に入れる
        uiRaidTop.OnEndAttack();

        // The frame rate drops to 30 while waiting for player input.
        Application.targetFrameRate = 30;

        DebugManager.Instance.stopwatch.Stop();
        DebugManager.Instance.stopwatch.Reset();

        //ここからチュートリアル
        //打ち合わせコマンド有効なら出現
        if (TutorialManager.Instance.IsTutorial)
        {            
            // The step is saved and the flag set in the talk's close callback, so the next
            // DoWaitInput takes the request branch.
            if (TutorialManager.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.RAID_FIRST_ATTACK) == false)
            {
                TutorialManager.PlaySceneTalk(uiRaidTop.transform, "TALK_RAID_FIRST_ATTACK", x =>
                { 
                    TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.RAID_FIRST_ATTACK);
                    TutorialManager.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.RAID_FIRST_ATTACK, true);
                }, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 7.5f);
            }
            else
            {
                // Nested talks: REQUEST1 closes, the support button is marked pressed, and
                // REQUEST2 plays. Its close saves the step, sets the flag and starts the guy
                // sequence.
                TutorialManager.PlaySceneTalk(uiRaidTop.transform, "TALK_RAID_REQUEST1", x =>
                {
                    uiRaidTop.SetPressedSupport();
                    TutorialManager.PlaySceneTalk(uiRaidTop.transform, "TALK_RAID_REQUEST2", x2 =>
                    {
                        TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.RAID_REQUEST);
                        TutorialManager.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.RAID_REQUEST, true);
                        ProcHelpRaidGuy();
                    }, TalkCommand.POSITION.RAID_TUTORIAL, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 0.1f);
                }, TalkCommand.POSITION.RAID_TUTORIAL, TalkManager.REMAIN_TYPE.WAITTING_EX, 0.5f);
            }
        }
        else
        {
            // The sub-tutorial needs all three conditions: spark flag on, the player owns the raid
            // boss, and CheckBootSubTutorial returns true.
            if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.sparkFlg)
            {
                if(masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
                {
                    //サブチュートリアルパティパティ
                    if(TutorialManager.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.RAID_PATIPATI))
                    {
                        // Talk state is reset and the event data set before StartTalk, on the raid
                        // top transform.
                        TalkManager.Instance.ResetCloseTalk(false, false);
                        TalkManager.Instance.SetEventData(uiRaidTop.transform, "evt_talk_tutorial_001");
                        TalkManager.Instance.StartTalk("TALK_SUB_RAID_PATIPATI", x =>
                        {
                            TutorialManager.Instance.AccessSubTutorialEnd(
                                TutorialManager.SUB_TUTORIAL_ID.RAID_PATIPATI,
                                ()=>{ }, false);
                        }, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
                    }
                }
            }
        }

        // 1回目の攻撃え開始時に画面操作可
        uiRaidTop.IsBtnBarrier = false;
    }

    // レイド討伐
    public void ProcHelpRaidGuy()
    {
        // Both the RAID_GUY and DUEL steps are saved before the scene event, whose callback starts
        // the loading coroutine.
        TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.RAID_GUY);
        TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.DUEL);

        TutorialManager.NextSceneEvent(true, () =>
        {
            RsUtil.StartCoroutineSafe(this, co_GuyLoading());
        }, false);
    }

    /// <summary>
    /// Locks the buttons and closes any tutorial talk. It rigs the stored result so the guy's
    /// attack wins, waits one second, then lifts the forefront barrier. It then plays the tutorial
    /// guy attack take, which ends in DoResultWin.
    /// </summary>
    IEnumerator co_GuyLoading()
    {
        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.IsBtnBarrier = true;
        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.DisableAllButton();
        if (TutorialManager.Instance.IsTutorial)
        {
            TutorialManager.CloseSceneTalk();
        }

        // Runs before the take so that both the take and DoResultWin see the changed result data.
        TutorialAttackGuyAnimationSet();

        yield return new WaitForSeconds(1f);

        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

        RsSingleton<TutorialRaidBattleManager>.Instance.SetProcess(masterDataManager.ProcessType.RaidCommandAttackTutorialGuy, DoResultWin);
    }

    /// <summary>
    /// Changes shared masterDataManager data in place. The win flag is forced to true, and a new
    /// log entry is inserted at index 0, which moves every existing entry up by one. Each call adds
    /// one more entry.
    /// </summary>
    private void TutorialAttackGuyAnimationSet()
    {
        masterDataManager.AnimationRaidBattleData.SetGuyData(masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossId);


        // 強制的に勝利させる
        masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg = true;


        // ガイ用リザルトデータを先頭に差し込む
        masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList.Insert(0, new uRaidbossAttackLogData());

        masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList[0].name = "ガイ";
        masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList[0].jobAvatarId = 41;
        masterDataManager.Instance.UserRaidbossInfo.userRaidbossLogList[0].winFlg = true;
    }

    #endregion

    #region 退場演出処理

    /// <summary>
    /// レイドレイドバトル終了時にコール
    /// </summary>       
    public static void ExitRaid(bool SceneJump = true)
    {
        // Static forwarder to the singleton's exit logic.
        RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaid(SceneJump);
    }

    /// <summary>
    /// With SceneJump a coroutine returns to My Page; without it the animator is hidden and the
    /// face shown at once. In both cases the BATTLE stage is exited right away, before the
    /// coroutine finishes.
    /// </summary>
    void _ExitRaid(bool SceneJump = true)
    {
        if (SceneJump)
        {
            RsUtil.StartCoroutineSafe(this, co_ExitRaid());
        }
        else
        {
            AnimatorManager.HideAnimator();
            RsGUIManager.ShowFace(true);
        }

        AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
    }

    IEnumerator co_ExitRaid()
    {
        // The loading barrier dialog stays up while the My Page request completes; the coroutine
        // polls until that screen is current, then shows the face.
        UIDialogLoadingBarrier.ShowDialog(0, false);
        // マイページに戻る
        UISupporter.ReqScreenMyPage(null);
        while (!(RsGUIManager.currentUI is UIScreenMyPage)) yield return null;

        // Face表示
        RsGUIManager.ShowFace(true);
    }

    #endregion

    #region 再挑戦関係

    void _ReturnQuest()
    {
        // The mission comes from the selected mission id in questWork; its stamina cost decides
        // between restarting and recovering.
        QuestMissionData mission = masterDataManager.Instance.GetQuestMissionData(masterDataManager.questWork.SelectMissionId);
        // AP equal to the cost is enough: AP 10 with NeedStamina 10 restarts the quest, while AP 9
        // opens the recovery dialog.
        if( masterDataManager.Instance.UserStatus.playerInfo.Ap >= mission.NeedStamina)
        {
            RsSingleton<BattleManager>.Instance.ReStartQuest();
            RsUtil.StartCoroutineSafe(this, WaitShatter());
        }
        else
        {
            //回復ダイアログ
            UIDialogStatusRecovery ui = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
            // Passing _ReturnQuest as the dialog callback makes the AP check run again after
            // recovery.
            ui.BootQuest(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, masterDataManager.Instance.UserStatus.playerInfo, true, null, _ReturnQuest);
        }
    }

    /// <summary>
    /// Hides the animator only after BattleManager reports the shutter closed, polling once per
    /// frame.
    /// </summary>
    IEnumerator WaitShatter()
    {
        while(!BattleManager.Instance.IsCloseShutter)
        {
            yield return null;
        }
        AnimatorManager.HideAnimator();
        yield break;
    }
    #endregion


    #region Call

    public static void ReturnQuest()
    {
        RsSingleton<TutorialRaidBattleManager>.Instance._ReturnQuest();
    }
    public static bool StartRaidAppear()
    {
        // True only between the end of the init waits and the next init.
        return RsSingleton<TutorialRaidBattleManager>.Instance.m_isStartRaidAppear;
    }

    public static void DoAttackNormal()
    {
        // With raid skip on, no attack take plays: the raid UI is hidden and the result is handled
        // at once, a win going to DoResultWin and anything else to OnCompleteAttackAnim.
        if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid)
        {
            AnimatorTakeBattleUIControllerRAID.Hide();
            if (masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg)
            {
                RsSingleton<TutorialRaidBattleManager>.Instance.DoResultWin();
            }
            else
            {
                OnCompleteAttackAnim();
            }
        }
        else
        {
            RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
            // Without skip, the forefront barrier is lifted and the normal attack take plays,
            // finishing in OnCompleteAttackAnim.
            RsSingleton<TutorialRaidBattleManager>.Instance.SetProcess(masterDataManager.ProcessType.RaidNormalAttack, OnCompleteAttackAnim);
        }
    }

    public static void DoAttackCommand()
    {
        // Same flow as DoAttackNormal, except that without skip it plays the command attack take.
        if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid)
        {
            AnimatorTakeBattleUIControllerRAID.Hide();
            if (masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg)
            {
                RsSingleton<TutorialRaidBattleManager>.Instance.DoResultWin();
            }
            else
            {
                OnCompleteAttackAnim();
            }
        }
        else
        {
            RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
            RsSingleton<TutorialRaidBattleManager>.Instance.SetProcess(masterDataManager.ProcessType.RaidCommandAttack, OnCompleteAttackAnim);
        }
    }

    /// <summary>
    /// Re-enables the buttons, then branches on the stored attack result. A missing attack or
    /// result and a lost battle both open the tutorial result dialog, whose close runs
    /// OnCloseAttackResultDialog. A win goes to DoResultWin.
    /// </summary>
    public static void OnCompleteAttackAnim()
    {
        LogHelper.LogWarning("OnCompleteAttackAnim");

        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.IsBtnBarrier = false;

       var newJob = masterDataManager.Instance.UserJob;
       var oldJob = masterDataManager.Instance.UserRaidbossAttackBeforeUserJobData;


        // 勝利判定
        if (masterDataManager.Instance.UserRaidbossAttack == null || masterDataManager.Instance.UserRaidbossAttack.battleResult == null)
        {
            // コールバック用
            System.Action<int> act = x => RsSingleton<TutorialRaidBattleManager>.Instance.OnCloseAttackResultDialog();
            RsGUIManager.ReqDialog("QuestUI/UIDialogTutorialRaidBattleResult",
                true, act, null, false);
            return;
        }

        if (masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg)
        {
            RsSingleton<TutorialRaidBattleManager>.Instance.DoResultWin();
        }
        else
        {
            int raidbossId = masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossId;
            RaidbossData raidDataM = masterDataManager.Instance.GetRaidbossData(raidbossId);


            // コールバック用
            System.Action<int> act = (x) => RsSingleton<TutorialRaidBattleManager>.Instance.OnCloseAttackResultDialog();
            RsGUIManager.ReqDialog( "QuestUI/UIDialogTutorialRaidBattleResult",
                true, act, null, false);
        }
    }

    //コールバック
    private void OnCloseAttackResultDialog()
    {
        // Runs when the result dialog closes. The summary is refreshed first so the RaidUpdate
        // take starts with current data. ShowCutin runs right after SetProcess returns, before the
        // take's preload callback fires.
        AllAttackExit();

        uiRaidTop.UpdateAtkButton();

        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM003_b, 1f, true, 1f);

        SetProcess(masterDataManager.ProcessType.RaidUpdate, DoWaitInput);

        // カットイン再表示
        uiRaidTop.ShowCutin();
    }

    /// <summary>
    /// Copies the latest attack data into the raid summary, each part behind its own null checks.
    /// Rankings are copied only when rare raid data exists, and the chain display only when the
    /// chain count is above 0.
    /// </summary>
    void AllAttackExit()
    {
        var raidResult = masterDataManager.Instance.UserRaidbossAttack;

        uiRaidTop.AllAttackExit();

        //討伐レア専用ランキングを更新
        if ( raidResult != null && raidResult.rareRaidData != null &&
            uiRaidTop != null && uiRaidTop.RaidSummary != null )
        {
            uiRaidTop.RaidSummary.FirstDamageRank = raidResult.rareRaidData.firstDamageRanking;
            uiRaidTop.RaidSummary.AllKillPointRank = raidResult.rareRaidData.raidPointRanking;
        }

        //アプデ
        if(raidResult != null && raidResult.battleResult != null && raidResult.battleResult.userRaidbossData != null)
        {
            // The participant count comes from the joinUserCount of the boss data in the result.
            uiRaidTop.RaidSummary.ParticipantNum = raidResult.battleResult.userRaidbossData.joinUserCount;
        }

        if(raidResult != null && raidResult.battleResult != null && raidResult.battleResult.chainCount > 0)
        {
            uiRaidTop.RaidSummary.SetChainData(raidResult.battleResult.chainCount, 500);
        }

        uiRaidTop.UpdateCutinContainerAnimTransform();

        // 初回演出
        if (RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.RaidSummary.FirstAttackFlag > 0)
        {
            // The first-attack flag is cleared so the support toggle is set up only once. For the
            // raid owner, an assist call shows the toggle as false; otherwise the help flag shows
            // it as true; otherwise it is hidden. Non-owners never see it.
            RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.RaidSummary.FirstAttackFlag = 0;
            if (RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport != null)
            {

                if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
                {
                    // 打ち合わせ支援
                    if (masterDataManager.Instance.UserRaidbossInfo.isAssistCall)
                    {
                        //打ち合わせ：ON
                        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport.gameObject.SetActive(true);
                        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport.booleanValue = false;
                    }
                    // 共闘支援
                    else if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.helpFlg)
                    {
                        //共闘支援： ON
                        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport.gameObject.SetActive(true);
                        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport.booleanValue = true;
                    }
                    else
                    {
                        //打ち合わせ支援ボタン非表示
                        RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport.gameObject.SetActive(false);
                    }
                }
                else
                {
                    //打ち合わせ支援ボタン非表示
                    RsSingleton<TutorialRaidBattleManager>.Instance.uiRaidTop.ToggleButtonSupport.gameObject.SetActive(false);
                }
            }
        }


    }



    /// <summary>
    /// Switches BGM and plays the RaidComplete take. Its callback, in the tutorial, sends the guy
    /// subjugation request and a fresh raid info request in one Access call, and the success
    /// callback moves on to DoBattleEnd.
    /// </summary>
    void DoResultWin()
    {

        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM005, 1f, true, 1f);


        SetProcess(masterDataManager.ProcessType.RaidComplete, () =>
        {
            int raidbossId = masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossId;
            RaidbossData raidDataM = masterDataManager.Instance.GetRaidbossData(raidbossId);

            //チュートリアルならチュートリアル勝利通知処理
            if (TutorialManager.Instance.IsTutorial)
            {
                List<APIRequestBase> reqList = new List<APIRequestBase>();

                //ガイ討伐（勝利）API
                APIRequestTutorialRaidSubjugation req = new APIRequestTutorialRaidSubjugation();
                // Both requests use the userRaidbossId of the tutorial raid boss appear data, not
                // the current attack data.
                req.userRaidbossId = masterDataManager.Instance.TutorialRaidBossAppear.userRaidbossId;
                reqList.Add(req);

                //レイド情報取得
                APIRequestRaidbossInfo req2 = new APIRequestRaidbossInfo();
                req2.userRaidbossId = masterDataManager.Instance.TutorialRaidBossAppear.userRaidbossId;
                reqList.Add(req2);

                APIAgent.Instance.Access(reqList
                    , (uTutorialRaidBossSubjugation res) =>
                    {
                        DoBattleEnd();
                    }
                    , (e) =>
                    {
                    }
                    , false, false, false, false, -1, -1, 0f, false
                );
                // The return ends the take callback after the request is queued; DoBattleEnd runs
                // from the response.
                return;
            }
        }
        );
    }

    /// <summary>
    /// Unlocks the buttons and updates rare raid progress, adding 1 to winCount only when both the
    /// attack data and the info hold rare data. With no defeat bonus it goes straight to the
    /// result-after screen. Only the owner gets reward animations; every other path also ends on
    /// the result-after screen.
    /// </summary>
    void DoBattleEnd()
    {
        uiRaidTop.IsBtnBarrier = false;
        uRaidbossAttack uAtackData = masterDataManager.Instance.UserRaidbossAttack;
        RaidbossData raidDataM = masterDataManager.Instance.GetRaidbossData(uAtackData.battleResult.userRaidbossData.raidbossId);

        //レアレイド進捗更新
        if (uAtackData.rareRaidData != null)
        {
            //討伐戦勝利回数
            if (masterDataManager.Instance.UserRaidbossInfo.rareRaidData != null)
            {
                //完全討伐と目標討伐で扱い変更
                masterDataManager.Instance.UserRaidbossInfo.rareRaidData.rareRaidbossProgressData.winCount++;
            }
        }
        

        //アプデ
        //報酬をアニメ表示(ボーナスリストが無い場合はスキップ)
        if (uAtackData.battleResult.reward.defeatBonus == null || uAtackData.battleResult.reward.defeatBonus.Count <= 0)
        {
            _ExitRaidResultAfter();
            return;
        }

        //アプデ
        //発見者以外は報酬受け取れない
        if (uAtackData.battleResult.isOwner && uAtackData.battleResult.reward.defeatBonus != null && uAtackData.battleResult.reward.defeatBonus.Count > 0)
        {
            //UpdateRewardList情報から最大一致するものを取得する
            RaidbossRewardData specialRewardDataM = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId(raidDataM.RaidbossId).FindAll(x => x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match).Select(x => new { x = x }).OrderByDescending(x => x.x.Count).Select(x => x.x).FirstOrDefault();

            if (specialRewardDataM != null)
            {
                // A defeat bonus entry matches when its category, value and amount all equal the
                // chosen reward; every match gets its own animation.
                List<uRaidbossAttackRewardData> finds = uAtackData.battleResult.reward.defeatBonus.FindAll(x => x.AssetCategoryId == specialRewardDataM.AssetCategoryId && x.AssetValue == specialRewardDataM.AssetValue && x.AssetNum == specialRewardDataM.AssetNum);

                if (finds != null && finds.Count > 0)
                {
                    //アプデだから報酬ごとにアニメ出す
                    RsUtil.StartCoroutineSafe(this, co_AnimRewardList(finds , uAtackData , raidDataM));
                }
                else
                {
                    RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaidResultAfter();
                }
            }
            else
            {
                RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaidResultAfter();
            }
        }
        else
        {
            RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaidResultAfter();
        }
    }

    /// <summary>
    /// レイドレイドバトル終了後に画面遷移
    /// </summary>
    public static void ExitRaidResultAfter()
    {
        // Static forwarder so other screens can trigger the transition.
        RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaidResultAfter();
    }

    void _ExitRaidResultAfter()
    {
        // Runs once the screen is ready. The Unity bool check skips a null or destroyed screen.
        // The screen gets the raid boss ids, and the animator is hidden when OnShownE fires.
        System.Action<UIScreenTutorialRaidBattleResultAfter> ProcAfter = (screen) =>
        {
            if (screen)
            {
                screen.RaidbossId = uiRaidTop.RaidbossId;
                screen.UserRaidbossId = uiRaidTop.UserRaidbossId;
                screen.OnShownE += () => { AnimatorManager.HideAnimator(); };

                Application.targetFrameRate = 30;
            }
        };
        RsGUIManager.ReqScreen("Quest/UIScreenTutorialRaidBattleResultAfter",
            true,false,false, ProcAfter);

    }

    //アプデで追加
    //過去仕様のフレーム再生中にダイアログ表示とインポートの変更で、様式変更となりました
    IEnumerator co_AnimRewardList(List<uRaidbossAttackRewardData> rewardList, uRaidbossAttack attackData, RaidbossData raidDataM)
    {
        // An empty list ends the coroutine without the result-after screen; DoBattleEnd only
        // passes lists with at least one entry.
        if (rewardList.Count == 0)
            yield break;

        //アプデ
        if (attackData.rareRaidData == null)
        {
            //自分が完全討伐発生させてないから終了
            RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaidResultAfter();
        }
        else
        {
            UIDialogAnimGetItem dialog = null;
            Texture2D texture = null;

            // Rewards are shown one at a time. Each one fetches its texture, opens the dialog and
            // waits for it to close. After the last reward, one more frame passes before the
            // result-after screen.
            foreach (uRaidbossAttackRewardData data in rewardList)
            {
                //報酬テクスチャを取得
                texture = null;
                data.GetRewardTexture(null, (tex) =>
                {
                    texture = tex;
                });
                while (texture == null)
                    yield return null;

                dialog = RsGUIManager.ReqDialog<UIDialogAnimGetItem>("UIDialogAnimGetItem", true, null);

                //アプデ
                dialog.TopText = attackData.rareRaidData == null ? "目標討伐報酬" : "完全討伐報酬";
                dialog.UnderText = "※プレゼントボックスに送られました";
                dialog.ItemTexture = texture;
                dialog.CenterText = "[ffff00]" + data.GetRewardName() + "x" + data.AssetNum;
                // ItemId is set only for the ITEM category; other categories show just the texture
                // and text.
                if (data.AssetCategoryId == masterDataManager.eAssetCategory.ITEM)
                {
                    dialog.ItemId = data.AssetValue;
                }

                // Unity's equality operator treats a destroyed object as null, so this loop ends
                // when the dialog is closed and destroyed.
                while(dialog != null)
                {
                    yield return null;
                }
            }
            yield return null;

            RsSingleton<TutorialRaidBattleManager>.Instance._ExitRaidResultAfter();
        }
    }

    #endregion
}
