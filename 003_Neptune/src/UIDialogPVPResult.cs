/*
 * Shows the result of a colosseum PVP battle and drives the screens that follow it. SetData hands
 * in the battle result, and the Init coroutine polls until that result arrives. Init then fills
 * labels, toggles and avatars from the result and from masterDataManager, fades the result canvas
 * in, and starts the sequence animation. The animation callback sets m_isEndAnim and enables the
 * OK button. OK runs ChackJobLvUp, which first runs CheckAfterAnimation to pick one follow-up: a
 * daily reward dialog, the league-up or rookie-clear canvas, a losing tutorial talk, or a plain
 * fade. m_isEndAnim works as a shared gate: each follow-up clears it and sets it again when it
 * finishes, and ChackJobLvUp waits for it before it opens the job level-up dialog or goes back to
 * the top screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// PVP結果ダイアログ.
/// </summary>
public class UIDialogPVPResult : UIDialog
{
    /// <summary>
    /// CanvasIn in Init and faded in before the animation starts; CanvasOut is called before the
    /// league-up, rookie-clear or job level-up views take over, so only one of them is visible.
    /// </summary>
    [SerializeField] private UICanvasWidgetBase canvasResultBase;  // ランク紹介アニメの直接操作用

    /// <summary>
    /// Its GameObject is deactivated while the screen is black, on the way into league-up, rookie
    /// clear or the plain win fade.
    /// </summary>
    [SerializeField] private UIWidget canvasResultWidget;
    /// <summary>
    /// Hidden in Init; CheckAfterAnimation sets NewRank and ShowUnderSeat before
    /// OnClick_PVPLeagueUp shows it, and OnClick_ClosePVPLeagueUp fades it out again.
    /// </summary>
    [SerializeField] private UICanvasPVPLeagueUp canvasPVPLeagueUp;
    /// <summary>
    /// Shown only when IsClearRookieStage is true; closing waits for IsFinishAnim before it fades
    /// out.
    /// </summary>
    [SerializeField] private UICanvasPVPRookieStageClearEffect canvasPVPRookieClear;

    // バトル結果
    private uBattleTowerBattle _battleResultData;

    /// <summary>
    /// Reset to false on every Init and set to true only in the promotion-term branch of the footer
    /// logic.
    /// </summary>
    [SerializeField]
    private UICompositeToggle PromoNextToggle;

    /// <summary>
    /// Mirrors UIColosseum.IsPromotionBattle as it was before Init clears that flag.
    /// </summary>
    [SerializeField]
    private UICompositeToggle PromoNowToggle;

    #region Normal
    /// <summary>
    /// Widgets of the standard result layout, grouped in the serializable Normal struct so they can
    /// be assigned in the inspector.
    /// </summary>
    [SerializeField, Header("Normal")]
    private Normal normal;
    #endregion

    // 共通
    [SerializeField, Header("Common")]
    UICompositeToggle Toggle_WinOrLose;
    /// <summary>
    /// True when the rank held before this battle belongs to the beginner league.
    /// </summary>
    [SerializeField]
    UICompositeToggle Toggle_CurrentLeagueIsRookie;

    /// <summary> 自分のアバター </summary>
    [SerializeField]
    private NGUIForSpine Spine_MyAvatar;
    /// <summary> 相手のアバタ </summary>
    [SerializeField]
    private NGUIForSpine Spine_VsAvatar;

    [SerializeField]
    UICompositeToggle toggleGotoSmithButton;

    /// <summary> 挑戦権キャンペーン</summary>
    [SerializeField] GameObject goCampaign;
    /// <summary> キャンペーン名</summary>
    [SerializeField] UILabel labelCampaign;
    /// <summary> OKボタン </summary>
    [SerializeField] UIButtonTween okButton;
    /// <summary> 攻め結果表示</summary>
    [SerializeField] UICompositeToggle toggleAttackWin;
    /// <summary> 受け結果表示</summary>
    [SerializeField] UICompositeToggle toggleDefenseWin;
    /// <summary> 次リーグのアイコン </summary>
    [SerializeField] UITexture textureNextLeagueIcon;
    /// <summary> アニメーションパーティクル </summary>
    [SerializeField] GameObject[] Obj_AnimationPartcle;

    /// <summary> Animation end flag </summary>
    private bool m_isEndAnim = false;
    /// <summary> ladeイベントダイアログ表示を中断するためのフラグ </summary>
    private bool m_isLoseTalk = false;
    private UIDialogPVPRookieStageClearEffect m_rookieClearDialog;

    /// <summary>
    /// 戦闘結果設定
    /// </summary>
    /// <param name="_result">戦闘結果</param>
    public void SetData(uBattleTowerBattle _result)
    {
        // Init polls this field every frame, so the dialog can be opened before the data is handed
        // in; the fill-in only runs after this call.
        _battleResultData = _result;
    }

    /// <summary>
    /// アニメーション初期化
    /// </summary>
    private void InitAnimation()
    {
        // Particles stay hidden through the fade-in and are switched back on only by
        // StartAnimation.
        foreach (GameObject obj in Obj_AnimationPartcle)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// ダイアログ開始時アニメーション
    /// </summary>
    private void StartAnimation()
    {
        LogHelper.Log("dev_log @@@@@ StartAnimation");

        foreach (GameObject obj in Obj_AnimationPartcle)
        {
            obj.SetActive(true);
        }

        // Cleared before the sequence starts so StartInitAnim and ChackJobLvUp keep waiting until
        // the callback below runs.
        m_isEndAnim = false;

        AnimationTransformController animCtrl = normal.uiAnimation;

        animCtrl.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
        // Runs when the sequence finishes: it releases the m_isEndAnim gate and turns the OK
        // button back on, because Init disabled it so the result cannot be dismissed
        // mid-animation.
        animCtrl.Callback = () =>
        {
            m_isEndAnim = true;

            if (okButton)
            {
                UISupporter.SetEnableButtonTween(okButton, true);
            }
            return;
        };

        animCtrl.AnimationSequence();
    }

    #region Interface UIDialog
    /// <summary>
    /// Coroutine that waits for SetData and then fills the whole result layout. The order matters:
    /// data first, canvas switches next, then the fade-in, and the animation only after the fade
    /// completes.
    /// </summary>
    protected override IEnumerator Init()
    {
        InitAnimation();

        if (okButton)
        {
            // Disabled until the StartAnimation callback enables it again.
            UISupporter.SetEnableButtonTween(okButton, false);
        }


        UIColosseum.SetCampaignReward(goCampaign, labelCampaign, "デイリー報酬");

        // Yields one frame at a time until SetData has stored the result.
        while (_battleResultData == null)
        {
            yield return null;
        }

        // イベントのトークイの再生に時間がかかる場合があるので、前もって読み込んでおく
        {
            // 負けて、それがチュートリアルバトルの時だけ読み込む
            if (_battleResultData.result.total == uBattleTowerBattleResult.eResult.Lose && _battleResultData.IsPromoBattle == false)
            {
                // These are the same conditions SubTutorialTalkLose checks later (a loss outside a
                // promotion battle, with the first-lose or second-lose sub tutorial pending). The
                // talk data is loaded here so the talk can start without a delay.
                if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LOSE)
                    || RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_SECOND_LOSE))
                {
                    LogHelper.Log("dev_log >>>>> load");
                    yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_tutorial_001"));
                }
            }
        }

        // Set to true only by SubTutorialTalkLose; ChackJobLvUp reads it to choose how the job
        // level-up dialog opens.
        m_isLoseTalk = false;

        uJobListData jobUser = masterDataManager.Instance.UserJobColosseum;
        JobAvatarData jobAvatar = masterDataManager.Instance.GetJobAvatarData(jobUser.jobAvatarId);
        if (normal.toggleSprite)
        {
            // The job avatar type of the colosseum job selects the sprite variant.
            normal.toggleSprite.indexValue = jobAvatar.JobAvatarType;
        }

        // キャンペーン確認
        int nCampaignPer = 100;
        // Uses the highest of the gvg, pvp and raid percentages for the colosseum job. It stays at
        // 100 when there is no campaign data or the job has no entry.
        if (masterDataManager.Instance.CampaignJExp != null && masterDataManager.Instance.CampaignJExp.jobPerList != null && masterDataManager.Instance.CampaignJExp.jobPerList.Count > 0)
        {
            JobPerData jobPer = masterDataManager.Instance.CampaignJExp.jobPerList.Find(x => x.jobId == masterDataManager.Instance.UserJobColosseum.jobId);
            if (jobPer != null)
            {
                nCampaignPer = jobPer.gvgPer;
                if (nCampaignPer < jobPer.pvpPer)
                {
                    nCampaignPer = jobPer.pvpPer;
                }
                if (nCampaignPer < jobPer.raidPer)
                {
                    nCampaignPer = jobPer.raidPer;
                }
            }
        }
        // 100 means no bonus, so only a larger value counts as a campaign.
        bool isCampaign = (nCampaignPer > 100);

        if (normal.Obj_CampaignIcon != null)
        {
            if (isCampaign)
            {
                normal.Obj_CampaignIcon.SetActive(true);
                if (normal.Label_Campaign != null)
                {
                    // Integer division drops the remainder: 250 shows as 2 and 150 shows as 1.
                    normal.Label_Campaign.text = string.Format("JExp{0:#,0}倍", nCampaignPer / 100);
                }
            }
            else
            {
                normal.Obj_CampaignIcon.SetActive(false);
            }
        }

        // Ranks stored by UIColosseum before the battle; OnDestroy resets both to 0.
        int myBeforeRank = UIColosseum.beforeMyRank;
        int vsBeforeRank = UIColosseum.beforeVsRank;

        BattleTowerRankData beforeRankData = masterDataManager.Instance.GetBattleTowerRankData(myBeforeRank);
        BattleTowerRankData vsBeforeRankData = masterDataManager.Instance.GetBattleTowerRankData(vsBeforeRank);
        if (beforeRankData != null)
        {
            if (normal.oldMyLeagueIcon)
            {
                // The icon arrives asynchronously and the callback assigns the texture later. When
                // no rank data is found the name is cleared and the icon is left unchanged.
                RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(myBeforeRank, x => { normal.oldMyLeagueIcon.mainTexture = x; });
            }
            if (normal.oldMyLeagueName)
            {
                normal.oldMyLeagueName.text = beforeRankData.RankName;
            }
        }
        else if (normal.oldMyLeagueName)
        {
            normal.oldMyLeagueName.text = string.Empty;
        }

        if (vsBeforeRankData != null)
        {
            if (normal.oldVsLeagueIcon)
            {
                RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(vsBeforeRank, x => { normal.oldVsLeagueIcon.mainTexture = x; });
            }
            if (normal.oldVsLeagueName)
            {
                normal.oldVsLeagueName.text = vsBeforeRankData.RankName;
            }
        }
        else if (normal.oldVsLeagueName)
        {
            normal.oldVsLeagueName.text = string.Empty;
        }

        // This rank is treated as the pre-battle rank, while _battleResultData.userStatus.rank is
        // the new one. It is kept in _oldRank for the detail dialog.
        uBattleTowerUserStatusData currentTowerStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
        int oldRank = currentTowerStatus.rank;
        _oldRank = oldRank;
        BattleTowerRankData oldRankData = masterDataManager.Instance.GetBattleTowerRankData(oldRank);

        int newRank = _battleResultData.userStatus.rank;
        BattleTowerRankData newRankData = masterDataManager.Instance.GetBattleTowerRankData(newRank);
        BattleTowerRankData nextRankData = masterDataManager.Instance.GetBattleTowerRankData(newRankData.NextRank);
        bool isAppearPromotionBattle = _battleResultData.IsPromoBattle;
        bool isWin = _battleResultData.result.total == uBattleTowerBattleResult.eResult.Win;
        _isWin = isWin;
        bool isOldRankTop = oldRankData.Rank == masterDataManager.Instance.CurrentTopPvpLeague.Rank;

        if (toggleAttackWin)
        {
            // Attack and defense have separate outcomes, independent of result.total.
            toggleAttackWin.booleanValue = (_battleResultData.result.attack == uBattleTowerBattleResult.eResult.Win);
        }
        if (toggleDefenseWin)
        {
            toggleDefenseWin.booleanValue = (_battleResultData.result.defense == uBattleTowerBattleResult.eResult.Win);
        }

        PromoNextToggle.booleanValue = false;

        #region Battle Txk set

        // Sums the master-data cost of each card in the player's attack deck; cards missing from
        // master data add nothing. Costs 3, 5 and 7 give 15.
        int battleTicketWin = 0;
        foreach (uBattleDeckData battleDeck in _battleResultData.userDeck.attackDeck)
        {
            int cardId = battleDeck.cardId;
            var cardData = masterDataManager.Instance.GetCardData(cardId);
            if (cardData != null)
            {
                battleTicketWin += cardData.Cost;
            }
        }
        if (normal.labelCostOwnAttack) normal.labelCostOwnAttack.text = battleTicketWin.ToString();

        // Same sum over the opponent's defense deck.
        int battleTicketLose = 0;
        foreach (uBattleDeckData battleDeck in _battleResultData.vsUserDeck.defenseDeck)
        {
            int cardId = battleDeck.cardId;
            var cardData = masterDataManager.Instance.GetCardData(cardId);
            if (cardData != null)
            {
                battleTicketLose += cardData.Cost;
            }
        }
        if (normal.labelCostEnemyDefense) normal.labelCostEnemyDefense.text = battleTicketLose.ToString();
        #endregion

        #region Footer Txk set
        // Only the normal branch below assigns footer text; null means the footer labels keep
        // their current text.
        string txtFooter = null;
        if (PromoNowToggle)
        {
            PromoNowToggle.booleanValue = UIColosseum.IsPromotionBattle;
        }
        bool wasPromotionBattle = UIColosseum.IsPromotionBattle;
        bool isLose5Win = false;
        if (UIColosseum.IsPromotionBattle)
        {
            // A lost promotion battle sets isLose5Win, which selects the reset message below. It
            // also posts the PROMO_LOSE detect bit, with empty success and error handlers.
            _battleResultData.DumpLog();
            if (!isWin)
            {
                isLose5Win = true;

                APIAgent.Instance.AccessSystemDetectAdd(
                    APIDetect.CATEGORY.COLOSSEUM,
                    APIDetectBit.Colosseum.PROMO_LOSE,
                    r => { },
                    e => { });
            }
        }
        // Cleared here so the next result does not treat its battle as a promotion battle.
        UIColosseum.IsPromotionBattle = false;

        // The branches are tested in order (direct rank-up, rank-up, promotion term, beginner
        // league, normal) and only the first match applies. Both rank-up branches hide the bottom
        // message.
        bool isEnableNormalResultLayout = true;
        if (_battleResultData.isDirectRankUp)
        {
            LogHelper.Log("PVP Result : DirectRankUp");
            // 昇格
            normal.Toggle_ResultMessage.indexValue = 0;
            normal.Label_RankUp.text = string.Format("{0}に昇格しました!", newRankData.RankName);
            isEnableNormalResultLayout = false;
        }
        else if (_battleResultData.isRankUp)
        {
            // The icon comes from newRankData, the league just reached. This branch leaves
            // Toggle_ResultMessage at its previous index.
            LogHelper.Log("PVP Result : RankUp");
            // 次リーグのアイコンを読み込む
            if (textureNextLeagueIcon)
            {
                var nextData = newRankData;
                if (nextData != null)
                {
                    RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(nextData.Rank, x => { textureNextLeagueIcon.mainTexture = x; });
                }
            }

            if (normal.Label_RankUpPromo)
            {
                normal.Label_RankUpPromo.text = string.Format("{0}に昇格しました！", newRankData.RankName);
            }

            isEnableNormalResultLayout = false;
        }
        else if (_battleResultData.isPromotionTerm && _battleResultData.isDirectRankUp == false)
        {
            // Uses the same message index 3 as the normal branch. It sends one hidden batch with a
            // PROMO_START detect add followed by a detect get, and both callbacks are empty.
            LogHelper.Log("PVP Result : Appear Promotion Battle");
            // 昇格戦発生
            this.PromoNextToggle.booleanValue = true;
            normal.Toggle_ResultMessage.indexValue = 3;
            normal.Label_LeagueName.text = string.Format("{0}リーグ", oldRankData.RankName);
            List<APIRequestBase> apiRequestSystemDetectAdd = new List<APIRequestBase>();
            APIRequestSystemDetectAdd detectAdd = new APIRequestSystemDetectAdd();
            detectAdd.categoryId = APIDetect.CATEGORY.COLOSSEUM;
            detectAdd.detectBits = new List<int>();
            detectAdd.detectBits.Add(APIDetectBit.Colosseum.PROMO_START);
            apiRequestSystemDetectAdd.Add(detectAdd);
            apiRequestSystemDetectAdd.Add(APIAgent.Instance.GetSystemDetectGet());

            APIAgent.Instance.AccessHidden<APIResponseBase>(apiRequestSystemDetectAdd, res => { }, e => { });
        }
        else if (oldRankData.IsBeginnerLeague)
        {
            // Index 2 is the rookie layout. Remaining wins are PromotionTerm minus current points,
            // so a term of 10 with 7 points shows 3.
            LogHelper.Log("PVP Result : Rookie League");
            // ルーキーリーグ
            normal.Toggle_ResultMessage.indexValue = 2;
            normal.Label_WinToRankupDirect.text = (newRankData.PromotionTerm - _battleResultData.userStatus.point).ToString();
        }
        else
        {
            // The footer has three cases: when the old league has no next league it shows the
            // top-league notice; when the battle was a lost promotion battle it shows the
            // record-reset notice; otherwise it shows the remaining wins followed by
            // UIColosseum.RankUpString for the new rank.
            LogHelper.Log("PVP Result : Normal.  & IsTopLeague ? " + !oldRankData.ExistsNextLeague);
            // 通常
            normal.Toggle_ResultMessage.indexValue = 3;
            normal.Label_LeagueName.text = string.Format("{0}リーグ", oldRankData.RankName);
            normal.Label_LeagueWin.text = _battleResultData.userRankStatus.win.ToString();
            normal.Label_LeagueLose.text = _battleResultData.userRankStatus.lose.ToString();
            normal.Label_WinToRankupDirect2.text = (newRankData.PromotionTerm - _battleResultData.userStatus.point).ToString();
            if (!oldRankData.ExistsNextLeague)
            {
                txtFooter = "現在の最上位リーグに到達したため[ffcc00]昇格戦は発生しません[-]";
            }
            else if (isLose5Win)
            {
                txtFooter = "リーグ戦績がリセットされました";
            }
            else
            {
                txtFooter = string.Concat("あと", (newRankData.PromotionTerm - _battleResultData.userStatus.point), "勝で",
                                          UIColosseum.RankUpString(_battleResultData.userStatus.rank));
            }
            // Both tables are repositioned after their labels change, so the layout fits the new
            // text widths.
            normal.Table_LeagueWinLose.Reposition();
            normal.Table_LeagueWinLoseVirtical.Reposition();
        }

        // The bottom message stays visible only outside the rank-up branches. When there is no
        // footer text it is also hidden unless this is a promotion term without a direct rank-up,
        // so the rookie branch outside a promotion term ends up hidden.
        normal.objectMessageBottom.SetActive(isEnableNormalResultLayout);
        if (txtFooter != null)
        {
            foreach (UILabel label in normal.labelMessageBottomList)
            {
                if (label != null)
                {
                    label.text = txtFooter;
                }
            }
        }
        else if (!_battleResultData.isPromotionTerm || _battleResultData.isDirectRankUp)
        {
            normal.objectMessageBottom.SetActive(false);
        }

        if (normal.Toggle_IsTopLeague)
        {
            // Compares the pre-battle rank with the current top PVP league.
            normal.Toggle_IsTopLeague.booleanValue = oldRankData.Rank == masterDataManager.Instance.CurrentTopPvpLeague.Rank;
            normal.Label_IsTopLeague.text = "現在の最上位リーグに到達したため[ffcc00]昇格戦は発生しません[-]";
        }

        #endregion

        // Header set
        foreach (TMPro.TextMeshPro tmpLabel in normal.TMPro_MyAttackPower)
        {
            // "#,0" adds thousands separators, so 12345 becomes "12,345".
            tmpLabel.text = _battleResultData.userDeck.attackFix.ToString("#,0");
        }
        if (normal.TMPro_MyDefensePower) normal.TMPro_MyDefensePower.text = _battleResultData.userDeck.defenseFix.ToString("#,0");
        if (normal.TMPro_VsDeffence)
        {
            // 相手の防衛力は、現在のリーグが"ルーキーリーグ"のときのみ表示.（コロシアムの仕様から）
            normal.TMPro_VsDeffence.text = "??,???";
            // Looks up the same pre-battle rank again to choose between the masked text and the
            // real total.
            BattleTowerRankData currentRankData = masterDataManager.Instance.GetBattleTowerRankData(oldRank);
            if (currentRankData.IsBeginnerLeague)
            {
                normal.TMPro_VsDeffence.text = _battleResultData.vsUserDeck.defenseValues.total.ToString("#,0");
            }
        }

        // JobExp set
        if (normal.jobExp)
        {
            // The job experience part reads what it needs directly from the whole result.
            normal.jobExp.ApplyParam(_battleResultData);
        }

        // Battle Rank
        if ((normal.labelMyRank) && (_battleResultData.userRankStatus != null))
        {
            int myRanking = 0;
            if (myRanking > 0)
            {
                normal.ToggleMyRanking.booleanValue = false;
                normal.labelMyRank.text = myRanking.ToString();
            }
            else
            {
                normal.ToggleMyRanking.booleanValue = true;
            }
        }

        if ((normal.labelVsRank) && (_battleResultData.vsRankStatus != null))
        {
            // The opponent's ranking number comes from BattleTowerUserRanking and is 0 when that
            // data is missing. A positive number is shown, otherwise the toggle switches to its
            // no-ranking state.
            int vsRanking = masterDataManager.Instance.BattleTowerUserRanking == null ? 0 : masterDataManager.Instance.BattleTowerUserRanking.rankingNum;
            if (vsRanking > 0)
            {
                normal.ToggleVsRanking.booleanValue = false;
                normal.labelVsRank.text = vsRanking.ToString();
            }
            else
            {
                normal.ToggleVsRanking.booleanValue = true;
            }
        }

        // Summary View set
        foreach (UIViewPvpUserSummary viewSummaryMy in normal.View_MySummaryList)
        {
            if (viewSummaryMy != null)
            {
                // The player's summaries combine the result's new status with the rank status held
                // in master data.
                viewSummaryMy.ApplyParam(_battleResultData.userStatus, masterDataManager.Instance.BattleTowerUserStatus.battleTowerRankStatus);
            }
        }
        Debug.LogWarning("@@@@@@@@@", false);
        // Copies the opponent's pre-battle challenge counters into vsUserStatus so the summaries
        // below show them. This changes the result object itself, which is later passed to the
        // detail dialog and stored in UIColosseum.BattleTowerBattle.
        _battleResultData.vsUserStatus.challengedDraw = _battleResultData.beforeTargetRankStatus.challengedDraw;
        _battleResultData.vsUserStatus.challengedLose = _battleResultData.beforeTargetRankStatus.challengedLose;
        _battleResultData.vsUserStatus.challengedWin = _battleResultData.beforeTargetRankStatus.challengedWin;
        _battleResultData.vsUserStatus.challengingDraw = _battleResultData.beforeTargetRankStatus.challengingDraw;
        _battleResultData.vsUserStatus.challengingLose = _battleResultData.beforeTargetRankStatus.challengingLose;
        _battleResultData.vsUserStatus.challengingWin = _battleResultData.beforeTargetRankStatus.challengingWin;
        _battleResultData.vsUserStatus.continuousChallengedWin = _battleResultData.beforeTargetRankStatus.continuousChallengedWin;
        _battleResultData.vsUserStatus.continuousWin = _battleResultData.beforeTargetRankStatus.continuousWin;

        Debug.LogWarning("@@@ _battleResultData.vsUserStatus = " + _battleResultData.vsUserStatus.userData.nickname, false);
        Debug.LogWarning("@@@@@@@@@", false);

        // Each non-null opponent summary is filled from the status patched above.
        foreach (UIViewPvpUserSummary viewSummaryVs in normal.View_VsSummaryList)
        {
            if (viewSummaryVs != null)
            {
                viewSummaryVs.ApplyParam(_battleResultData.vsUserStatus);
            }
        }

        // Notes set
        if (oldRankData.IsBeginnerLeague)
        {
            // The beginner league has no daily record, so the today view is switched off and the
            // rookie notes text is used.
            normal.toggleToday.booleanValue = false;

            SimpleMessageData simpleMessageData = masterDataManager.Instance.GetSimpleMessageForKey("NOTES_PVP_RESULT_ROOKIE");
            if (simpleMessageData != null)
            {
                normal.labelNotesRoolie.text = simpleMessageData.Message;
            }
        }
        else
        {
            // todayData stays null when there is no daily history; the today index and point are
            // then hidden.
            APIResponseBattleTowerDailyHistoryData todayData = null;
            if (masterDataManager.Instance.BattleTowerDailyHistory != null)
            {
                todayData = masterDataManager.Instance.BattleTowerDailyHistory.TodayData;
            }

            // The daily point view is built from the pre-battle rank, today's history and the
            // battle's overall outcome.
            normal.toggleToday.booleanValue = true;
            normal.todayPt.SetData(oldRankData.Rank, todayData, _battleResultData.result.total);

            // 今日のバトル回数も回数
            int todayBattleCount = UIColosseum.beforeTodayBattleNum;
            // The index and point are shown only when history exists and its result count differs
            // from the battle count recorded before the fight, that is, once the history reflects
            // a new battle.
            bool isEnableTexToday = (todayData != null && todayBattleCount != todayData.result.Count);
            normal.toggleTodayIndex.gameObject.SetActive(isEnableTexToday);
            normal.toggleTodayPt.gameObject.SetActive(isEnableTexToday);
            if (isEnableTexToday)
            {
                // Wraps the count around the number of toggle entries: 7 battles with 5 entries
                // selects index 2.
                normal.toggleTodayIndex.indexValue = (todayBattleCount % normal.toggleTodayIndex.toggleList.Count);
            }

            SimpleMessageData simpleMessageData = masterDataManager.Instance.GetSimpleMessageForKey("NOTES_PVP_RESULT_NORMAL");
            if (simpleMessageData != null)
            {
                if (normal.labelNotesDaily)
                {
                    normal.labelNotesDaily.text = simpleMessageData.Message;
                }
            }
        }

        // SetAvatar.

        Toggle_WinOrLose.booleanValue = isWin;
        if (Toggle_CurrentLeagueIsRookie)
        {
            Toggle_CurrentLeagueIsRookie.booleanValue = oldRankData.IsBeginnerLeague;
        }

        // The PVP avatar is used when set (non-zero), otherwise the job avatar; the opponent
        // always uses its job avatar.
        int myAvator = _battleResultData.userStatus.userData.jobData.pvpAvatarId == 0 ? _battleResultData.userStatus.userData.jobData.jobAvatarId : _battleResultData.userStatus.userData.jobData.pvpAvatarId;
        Spine_MyAvatar.SetAvatarId(myAvator,
            () =>
            {
                // Motion and tint are applied in the load callback, once the avatar exists. The
                // winner idles in white and the loser plays LOSE_LP tinted gray.
                Spine_MyAvatar.SetMotion(isWin ? NGUIForSpine.MOTION.IDLE : NGUIForSpine.MOTION.LOSE_LP);
                Spine_MyAvatar.color = isWin ? Color.white : Color.gray;
            });
        Spine_VsAvatar.SetAvatarId(_battleResultData.vsUserStatus.userData.jobData.jobAvatarId,
            () =>
            {
                Spine_VsAvatar.SetMotion(isWin ? NGUIForSpine.MOTION.LOSE_LP : NGUIForSpine.MOTION.IDLE);
                Spine_VsAvatar.color = isWin ? Color.gray : Color.white;
            });

        // Only the result canvas is shown at first; the league-up and rookie-clear canvases stay
        // out until CheckAfterAnimation calls for them.
        canvasResultBase.CanvasIn();
        canvasPVPLeagueUp.CanvasOut();
        canvasPVPRookieClear.CanvasOut();

        if (normal.Table_LayoutSetup)
        {
            normal.Table_LayoutSetup.Reposition();
        }

        // ダイアログ画面全体のフェード.
        yield return RsUtil.StartCoroutineSafe(this, canvasResultBase.FadeIn(false));

        // Starts only after the fade-in coroutine above has completed.
        StartAnimation();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the shared pre-battle ranks so a later dialog does not read them stale.
        UIColosseum.beforeMyRank = 0;
        UIColosseum.beforeVsRank = 0;
    }

    protected override void OnShown()
    {
        // Runs in parallel with Init and waits on the same m_isEndAnim gate.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    /// <summary>
    /// Waits for the opening animation to set m_isEndAnim, then exits all animator stages.
    /// </summary>
    private IEnumerator StartInitAnim()
    {
        // 昇級・昇格アニメの場合は、アニメ全体が終わるまで待機.
        while (!m_isEndAnim)
        {
            yield return null;
        }

        AnimatorManager.ExitAllStage();

        yield break;
    }

    /// <summary>
    /// 新ランクがルーキーの最終ランクかの判定.
    /// </summary>
    private bool IsClearRookieStage(BattleTowerRankData newRankData)
    {
        // Looks up the rank just below the new one. It counts as clearing the rookie stage only
        // when RankGroup goes from 1 to 2, for example from a group 1 rank to the first group 2
        // rank.
        int oldRank = newRankData.PreviousRank;
        BattleTowerRankData oldRankData = masterDataManager.Instance.GetBattleTowerRankData(oldRank);

        if (oldRankData.RankGroup == 1 &&
           newRankData.RankGroup == 2)
        {
            return true;
        }
        return false;
    }

    private IEnumerator CheckAfterAnimation()
    {
        // Waits one frame, then raises the forefront barrier to block input while the follow-up is
        // chosen.
        yield return null;

        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

        int showScreenCount = 0; // 画面フェード用のカウンタ.

        // デイリー報酬表示.
        if (masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank >= 6)
        {
            // Daily rewards are considered only when the player's rank in master data is at least
            // 6 and the result has a non-empty daily reward list.
            if (_battleResultData != null)
            {
                if (!RsUtil.IsNullOrEmpty(_battleResultData.rewardDailyList))
                {
                    // showScreenCount is still 0 at this point, so the 2.2 second wait applies.
                    yield return new WaitForSeconds((showScreenCount == 0) ? 2.2f : 0.5f);

                    ++showScreenCount;

                    foreach (uBattleTowerBattleRewardData now in _battleResultData.rewardDailyList)
                    {
                        LogHelper.Log("!!!!!!!!!!   this.BattleResultData.rewardWinTodayList.Count = " + _battleResultData.rewardDailyList.Count);
                        LogHelper.Log("!!!!!!!!!!   battleTowerWinCountRewardId = " + _battleResultData.rewardDailyList[0].battleTowerWinCountRewardId);
                        LogHelper.Log("!!!!!!!!!!   winCount = " + _battleResultData.rewardDailyList[0].winCount);
                        LogHelper.Log("!!!!!!!!!!   assetCategoryId = " + _battleResultData.rewardDailyList[0].assetCategoryId);
                        LogHelper.Log("!!!!!!!!!!   assetValue = " + _battleResultData.rewardDailyList[0].assetValue);
                        LogHelper.Log("!!!!!!!!!!   assetNum = " + _battleResultData.rewardDailyList[0].assetNum);

                    }

                    if (_battleResultData.rewardDailyList != null && _battleResultData.rewardDailyList.Count > 0)
                    {
                        // The barrier is lowered so the reward dialog can take input. Each reward
                        // becomes a uRewardListData, with its category id cast to eAssetCategory.
                        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
                        List<uRewardListData> rewardWinTodayList = new List<uRewardListData>();

                        foreach (uBattleTowerBattleRewardData now in _battleResultData.rewardDailyList)
                        {
                            uRewardListData target = APIResponseBase.CreateInstanceMethod<uRewardListData>(null);
                            target.AssetCategoryId = (masterDataManager.eAssetCategory)now.assetCategoryId;
                            target.AssetValue = now.assetValue;
                            target.AssetNum = now.assetNum;
                            rewardWinTodayList.Add(target);
                        }
                        // Get asset
                        UIDialogPVPDailyReward dlgDaily = RsGUIManager.ReqDialog<UIDialogPVPDailyReward>("UIDialogPVPDailyReward");
                        dlgDaily.SetRewardData(rewardWinTodayList);

                        if (masterDataManager.Instance.BattleTowerDailyHistory != null)
                        {
                            dlgDaily.PvpDailyResults = masterDataManager.Instance.BattleTowerDailyHistory.TodayData.result;
                            dlgDaily.PvpDailyPt = masterDataManager.Instance.BattleTowerDailyHistory.TodayPoint;
                        }

                        // Polls until the dialog reference compares equal to null; with Unity
                        // objects this happens once the dialog has been destroyed.
                        while (dlgDaily != null)
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        // A rank-up shows either the rookie-clear canvas or the league-up canvas. The victory sub
        // tutorial talk plays only on a rookie clear reached by direct rank-up while the rank is
        // below 6. The league-up path exits early because the barrier is already down.
        if (_battleResultData.isRankUp || _battleResultData.isDirectRankUp)
        {
            LogHelper.Log("dev_log >>>>> isRankUp?");
            ++showScreenCount; // 画面フェード用
            RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

            var newRankData = masterDataManager.Instance.GetBattleTowerRankData(_battleResultData.userStatus.rank);

            // ルーキーがクリアかリーグへの昇格か？
            if (IsClearRookieStage(newRankData))
            {
                OnClick_RookieLeagueClear();
                // 最終勝利前は、勝利時のサブチュートリアルをしない
                if (masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank < 6 && !_battleResultData.isRankUp)
                {
                    SubTutorialTalk();
                }
            }
            else
            {
                canvasPVPLeagueUp.NewRank = _battleResultData.userStatus.rank;
                // ShowUnderSeat is set only for a direct rank-up into a rank whose FixedNumber is
                // positive.
                canvasPVPLeagueUp.ShowUnderSeat = _battleResultData.isDirectRankUp && newRankData.FixedNumber > 0;

                OnClick_PVPLeagueUp();
                yield break;
            }
        }
        else if (_battleResultData.result.total == uBattleTowerBattleResult.eResult.Lose)
        {
            // A loss outside a promotion battle may start a tutorial talk that holds m_isEndAnim
            // false until the talk ends.
            if (_battleResultData.IsPromoBattle == false)
            {
                SubTutorialTalkLose();
            }
        }
        else
        {
            // Any other outcome without a rank-up gets a short transition: the gate is released,
            // the screen fades to black over 0.3 s, the result widget is hidden, and then the
            // screen fades back over 0.1 s. Each step waits on the local flag.
            this.m_isEndAnim = true;

            bool flag = false; // フェード後の再表示及び画面暗転状態解除を待つフラグ

            Action onCompleteFadeOutNode = () =>
            {
                this.canvasResultWidget.gameObject.SetActive(false);

                flag = true; // フェード終了.
            };
            UISupporter.FadeBlackOut(0.3f, onCompleteFadeOutNode);

            // フェード終了を待つ
            while (!flag)
            {
                yield return null;
            }

            // The same flag is reused for the second fade, so it must be cleared first.
            flag = false;

            UISupporter.FadeBlackIn(0.1f, () => { flag = true; });
            // フェード終了を待つ
            while (!flag)
            {
                yield return null;
            }

        }
        // Lowers the barrier for every path that reaches this point.
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

        yield break;
    }

    /// <summary>
    /// 詳細ボタン.
    /// </summary>
    private void OnClick_DetailButton()
    {
        var dlg = RsGUIManager.ReqDialog<UIDialogPVPResultDetail>("Colosseum/Pvp/UIDialogPVPResultDetail");
        // The detail dialog gets the result along with the rank recorded in Init as the pre-battle
        // rank.
        dlg.SetData(this._battleResultData, this._oldRank);
    }

    private void BackToTop()
    {
        // Stores the result in UIColosseum.BattleTowerBattle so the next screen can read it.
        AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE); // バトル解除を行っておく
        // トップへ.
        UIColosseum.BattleTowerBattle = _battleResultData;

        var rankData = masterDataManager.Instance.GetBattleTowerRankData(_battleResultData.afterRank);
        // When the WATCHED_EXCALIBUR_MOVIE detect bit is not set and the post-battle rank is
        // outside the beginner league, the colosseum top screen opens. Its callback writes the
        // first rank-up reward into local save data and saves it. In every other case the battle
        // league screen opens.
        if (!APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE) && !rankData.IsBeginnerLeague)
        {
            Action<UIScreenColosseumTop> gotoPvpTop = screen =>
            {
                screen.BattleResultData = this._battleResultData;


                uBattleTowerBattleRewardData reward = screen.BattleResultData.rewardRankUpList[0];

                // 記録する
                RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryID = reward.assetCategoryId;
                RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetValue = reward.assetValue;
                RsSingleton<SaveDataManager>.Instance.localSaveData.rookieLastRewardCatrgoryAssetNum = reward.assetNum;
                RsSingleton<SaveDataManager>.Instance.Save();
            };

            RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, gotoPvpTop);
            return;
        }

        Action<UIScreenBattleLeague> gotoBattleLeague = (UIScreenBattleLeague screen) =>
        {
            if (screen != null)
            {
                // Reads back the result stored at the start of BackToTop.
                screen.BattleResultData = UIColosseum.BattleTowerBattle;
            }
        };
        RsGUIManager.ReqScreen<UIScreenBattleLeague>("Colosseum/Pvp/UIScreenBattleLeague", true, false, false, gotoBattleLeague);
    }

    private void OnClick_SmithButton()
    {
        RsGUIManager.ReqScreen("UIScreenSmithTop");
    }

    /// <summary>
    /// 勝利した時のコロシアムサブチュートリアル
    /// </summary>

    private void SubTutorialTalk()
    {
        // Remaining wins are PromotionTerm minus the current points, so a term of 5 with 3 points
        // gives 2, which is passed as the PROMO_COUNT macro. No talk plays when nothing remains.
        LogHelper.Log("dev_log >>>>> SubTutorialTalk : " + _battleResultData.result.total);
        int nCurrentRank = _battleResultData.userStatus.rank;
        BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(nCurrentRank);
        int nTime = rankData.PromotionTerm - _battleResultData.userStatus.point;
        if (nTime > 0)
        {
            RsSingleton<TalkManager>.Instance.ResetCloseTalk();
            RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
            RsSingleton<TalkManager>.Instance.AddMacro("PROMO_COUNT", nTime.ToString());
            RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_COLOSSEUM_WIN", ((nRet) =>
            {
            }), TalkCommand.POSITION.CENTER_BOTTOM);
        }
    }

    /// <summary>
    /// 負けた時の呼び出す
    /// </summary>
    private void SubTutorialTalkLose()
    {
        // The first-lose check runs before the second-lose check, so at most one of the two talks
        // plays. Each one clears m_isEndAnim until its callback ends the sub tutorial.
        // m_isLoseTalk tells ChackJobLvUp to skip the black fade.
        LogHelper.Log("dev_log >>>>> SubTutorialTalkLose : " + _battleResultData.result.total);
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();
        RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LOSE))
        {
            m_isEndAnim = false;
            m_isLoseTalk = true;
            LogHelper.Log("dev_log >>>>> COLOSSEUM_FIRST_LOSE");
            RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_COLOSSEUM_FIRST_LOSE", ((nRet) =>
            {
                TutorialManager.SUB_TUTORIAL_ID tutoId = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LOSE;
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutoId, () => { });
                m_isEndAnim = true;
            }), TalkCommand.POSITION.LOBBY);
        }
        else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_SECOND_LOSE))
        {
            m_isEndAnim = false;
            m_isLoseTalk = true;
            LogHelper.Log("dev_log >>>>> COLOSSEUM_SECOND_LOSE");
            RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_COLOSSEUM_SECOUND_LOSE", ((nRet) =>
            {
                TutorialManager.SUB_TUTORIAL_ID tutoId = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_SECOND_LOSE;
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutoId, () => { });
                this.m_isEndAnim = true;
            }), TalkCommand.POSITION.LOBBY);
        }
    }


    /// <summary>
    /// OKボタン
    /// </summary>
    private void OnClick_OkButton()
    {
        // Starts the chain of follow-ups; the OK button is enabled only after the opening
        // animation has ended.
        RsUtil.StartCoroutineSafe(this, (ChackJobLvUp()));
    }

    /// <summary>
    /// jobレベル表示を開くかを判定する
    /// </summary>
    private IEnumerator ChackJobLvUp()
    {
        // Runs CheckAfterAnimation to completion, then waits for whatever follow-up it started to
        // set m_isEndAnim again.
        yield return RsUtil.StartCoroutineSafe(this, CheckAfterAnimation());
        while (m_isEndAnim == false)
        {
            yield return null;
        }

        // A job level gain opens the level-up dialog, which calls BackToTop when it closes. After
        // a losing tutorial talk the dialog opens directly without the black fade; with no gain
        // the flow goes straight back to the top screen.
        if (_battleResultData.afterJobLevel > _battleResultData.beforeJobLevel)
        {
            if (m_isLoseTalk == true)
            {
                RsUtil.StartCoroutineSafe(this, co_FadeToJobLvUp());
            }
            else
            {
                RsUtil.StartCoroutineSafe(this, FadeToJobLvUp());
            }
        }
        else
        {
            BackToTop();
        }
        yield break;
    }

    // フェードレベルアップ.
    private IEnumerator FadeToJobLvUp()
    {
        // Fades to black and back over 0.3 s each, then starts the dialog coroutine from the
        // fade-in callback. The coroutine itself only yields one frame.
        Action onCompleteFadeOut = () =>
        {
            Action onCompleteFadeIn = StartFadeToJobLvUp;

            UISupporter.FadeBlackIn(0.3f, onCompleteFadeIn);
        };

        UISupporter.FadeBlackOut(0.3f, onCompleteFadeOut);

        yield return null;
    }

    // フェードレベルアップ.
    private void StartFadeToJobLvUp()
    {
        RsUtil.StartCoroutineSafe(this, (co_FadeToJobLvUp()));
    }

    // コルーチン.
    private IEnumerator co_FadeToJobLvUp()
    {
        // Hides the result canvas and requests the level-up dialog with the before and after job
        // levels; the dialog's close callback leads to BackToTop.
        canvasResultBase.CanvasOut();

        UIDialogJobLvUp dlg = RsGUIManager.ReqDialog<UIDialogJobLvUp>("Job/UIDialogJobLvUp", false, (x) => { BackToTop(); });
        uJobListData uJob = _battleResultData.userStatus.userData.jobData;
        dlg.Initialize(uJob.jobId, uJob.jobAvatarId, _battleResultData.beforeJobLevel, _battleResultData.afterJobLevel);

        yield return null;
    }

    // フェードリーグアップ.
    private void OnClick_PVPLeagueUp()
    {
        // Holds ChackJobLvUp until FadeFromPVPLeagueUp sets the flag again.
        m_isEndAnim = false;

        RsUtil.StartCoroutineSafe(this, FadeToPVPLeagueUp());
    }

    private IEnumerator FadeToPVPLeagueUp()
    {
        // The result widget is hidden while the screen is black, so the fade-in reveals the
        // league-up canvas started from the inner callback.
        Action onCompleteFadeOut = () =>
        {
            canvasResultWidget.gameObject.SetActive(false);

            Action onCompleteFadeIn = () =>
            {
                RsUtil.StartCoroutineSafe(this, co_FadeToPVPLeagueUp());
            };

            UISupporter.FadeBlackIn(0.3f, onCompleteFadeIn);
        };

        UISupporter.FadeBlackOut(0.3f, onCompleteFadeOut);

        yield return null;
    }

    // コルーチン.
    private IEnumerator co_FadeToPVPLeagueUp()
    {
        canvasResultBase.CanvasOut();
        canvasPVPLeagueUp.CanvasIn();
        // Waits for the league-up canvas's own after-animation.
        yield return RsUtil.StartCoroutineSafe(this, canvasPVPLeagueUp.AfterAnim());
    }

    // フェードリーグアップ.
    private void OnClick_RookieLeagueClear()
    {
        // Holds ChackJobLvUp until FadeFromRookieLeagueClear sets the flag again.
        m_isEndAnim = false;

        RsUtil.StartCoroutineSafe(this, FadeToRookieLeagueClear());
    }

    private IEnumerator FadeToRookieLeagueClear()
    {
        // Same black-out, hide and fade-in sequence as the league-up path, but it ends on the
        // rookie-clear canvas and starts the coroutine with StartCoroutine.
        Action onCompleteFadeOut = () =>
        {
            canvasResultWidget.gameObject.SetActive(false);

            Action onCompleteFadeIn = () =>
            {
                StartCoroutine(co_FadeToRookieLeagueClear());
            };

            UISupporter.FadeBlackIn(0.3f, onCompleteFadeIn);
        };

        UISupporter.FadeBlackOut(0.3f, onCompleteFadeOut);

        yield return null;
    }

    // コルーチン.
    private IEnumerator co_FadeToRookieLeagueClear()
    {
        canvasResultBase.CanvasOut();
        canvasPVPRookieClear.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvasPVPRookieClear.InitAnim());
    }


    /// <summary>
    /// When the COLOSSEUM_LEAGUE sub tutorial is pending, its talk plays first and its callback
    /// does the fade-out; otherwise the canvas fades out at once.
    /// </summary>
    private void OnClick_ClosePVPLeagueUp()
    {
        // 閉じる前に、サブチュートリアルのセリフが有効であれば再生.
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_LEAGUE))
        {
            PVPLeagueUp_SubTutorialTalk();
        }
        else
        {
            RsUtil.StartCoroutineSafe(this, FadeFromPVPLeagueUp());
        }
    }

    /// <summary>
    /// Fades the league-up canvas out, hides it, then releases the m_isEndAnim gate so ChackJobLvUp
    /// can continue.
    /// </summary>
    private IEnumerator FadeFromPVPLeagueUp()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasPVPLeagueUp.FadeOut());

        canvasPVPLeagueUp.CanvasOut();
        m_isEndAnim = true;
    }

    /// <summary>
    /// 昇級結果でのサブチュートリアルのセリフを再生.
    /// </summary>
    private void PVPLeagueUp_SubTutorialTalk()
    {
        // After the LEAGUE_UP talk the colosseum sub tutorial flag is cleared before the canvas
        // fades out.
        RsSingleton<TutorialManager>.Instance.SubTutorialTalkColosseum("LEAGUE_UP",
            this.gameObject,
            () =>
            {
                RsSingleton<TutorialManager>.Instance.ClrSubTutorialColosseumFlag();
                RsUtil.StartCoroutineSafe(this, FadeFromPVPLeagueUp());
            },
            string.Empty);
    }

    private void OnClick_CloseRookieLeagueClear()
    {
        RsUtil.StartCoroutineSafe(this, FadeFromRookieLeagueClear());
    }

    /// <summary>
    /// A close pressed during the rookie-clear animation is deferred until IsFinishAnim is true;
    /// the fade-out then releases the m_isEndAnim gate.
    /// </summary>
    private IEnumerator FadeFromRookieLeagueClear()
    {
        while (canvasPVPRookieClear.IsFinishAnim == false)
        {
            yield return null;
        }

        yield return RsUtil.StartCoroutineSafe(this, canvasPVPRookieClear.FadeOut());

        canvasPVPRookieClear.CanvasOut();
        m_isEndAnim = true;
    }
    #endregion

    /// <summary>
    /// 直前のランク.
    /// </summary>
    private int _oldRank;

    /// <summary>
    /// 勝敗(昇格戦時の背景切り替え時に使用).
    /// </summary>
    private bool _isWin;

    #region serialize variables

    /// <summary>
    /// Serializable so the inspector can assign these widgets under the Normal header of the
    /// dialog.
    /// </summary>
    [System.Serializable]
    private struct Normal
    {
        public List<UIViewPvpUserSummary> View_MySummaryList;               // PVP勝敗実装に伴い、リストで情報を持つ仕様に変更.
        public List<UIViewPvpUserSummary> View_VsSummaryList;

        public UILabel oldMyLeagueName;
        public UITexture oldMyLeagueIcon;
        public UILabel oldVsLeagueName;
        public UITexture oldVsLeagueIcon;
        public List<TMPro.TextMeshPro> TMPro_MyAttackPower;
        public TMPro.TextMeshPro TMPro_MyDefensePower;
        public TMPro.TextMeshPro TMPro_VsDeffence;

        public UICompositeToggle ToggleMyRanking;
        public UICompositeToggle ToggleVsRanking;
        public UILabel labelMyRank;                         // 自分のランキング.
        public UILabel labelVsRank;                         // 相手のランキング.

        public UIPartsPVPResultJobExp jobExp;

        public UICompositeToggle toggleToday;                           // 日付切り替え用トグル.
        /// <summary>
        /// Its index comes from the pre-battle daily battle count modulo its number of entries.
        /// </summary>
        public UICompositeToggle toggleTodayIndex;
        public UIPartsPVPPtHistoryItem todayPt;                         // 当日ptパーツ.
        public UICompositeToggle toggleTodayPt;

        public UILabel labelCostOwnAttack;
        public UILabel labelCostEnemyDefense;

        // 昇格メッセージ表示に伴い.
        public List<UILabel> labelMessageBottomList;
        public GameObject objectMessageBottom;
        /// <summary>
        /// Index 0 is used for a direct promotion, 2 for the rookie league, and 3 for the promotion
        /// term and the normal result.
        /// </summary>
        public UICompositeToggle Toggle_ResultMessage;
        public UITable Table_LeagueWinLoseVirtical;
        public UITable Table_LeagueWinLose;
        public UITable Table_WinToRankUp;
        public UILabel Label_LeagueName;
        public UILabel Label_LeagueWin;
        public UILabel Label_LeagueLose;
        public UILabel Label_RankUp;
        public UILabel Label_RankUpPromo;
        public UILabel Label_WinToPromoBattle;
        /// <summary>
        /// Remaining wins shown in the rookie layout.
        /// </summary>
        public UILabel Label_WinToRankupDirect;
        /// <summary>
        /// Remaining wins shown in the normal layout.
        /// </summary>
        public UILabel Label_WinToRankupDirect2;
        public UICompositeToggle Toggle_IsTopLeague;
        public UILabel Label_IsTopLeague;

        public UILabel labelNotesDaily;
        public UILabel labelNotesRoolie;

        /// <summary>
        /// Its sequence is started by StartAnimation, and its callback releases m_isEndAnim.
        /// </summary>
        public AnimationTransformController uiAnimation;

        /// <summary>
        /// Its index is set to the job avatar type of the colosseum job.
        /// </summary>
        public UICompositeToggle toggleSprite;

        /// <summary> 挑戦権キャンペーン</summary>
        public GameObject Obj_CampaignIcon;
        /// <summary> キャンペーン名</summary>
        public UILabel Label_Campaign;

        /// <summary>
        /// Repositioned once at the end of the fill-in, just before the fade-in.
        /// </summary>
        public UITable Table_LayoutSetup;
    }

    #endregion
}
