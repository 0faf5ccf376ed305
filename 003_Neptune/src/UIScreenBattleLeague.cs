/*
 * Drives the battle league screen. Init runs _Initialize, which waits for APIAccess to load the
 * user's league status, daily history, server time, detection flags, analysis, campaign and the
 * ranking-open constant. It then stores the current rank in m_CurrentRankData, fetches the marquee
 * texts and fills the widgets along one of three paths: beginner, Entaku or normal league. OnShown
 * goes through either the sub tutorial talk or CanvasInit, and both end in OnShownCoroutine. That
 * coroutine shows notices and any rank-up reward dialog, then calls EndEffects, whose show
 * animation sets m_isEndReward, the flag that gates the battle button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Screen state is shared across coroutines and callbacks. m_CurrentRankData, messageList and
/// AddAnim are written during _Initialize and read later, after the screen is shown.
/// </summary>
public class UIScreenBattleLeague : UIScreen
{
    #region UI

    /// <summary>
    /// Serializable group of widgets for the daily battle panel, filled by SetTodayBattle.
    /// </summary>
    [Serializable]
    public class TodayBattle
    {
        /// <summary>
        /// Number of daily battles the panel counts toward; SetTodayBattle caps the finished count
        /// at this value and shows the difference as battles left.
        /// </summary>
        public const int BATTLE_NUM = 5;
        public GameObject root;
        public UICompositeToggle toggleGotTodayReward;
        /// <summary>
        /// One toggle per battle slot; each gets a RESULTS value as its indexValue.
        /// </summary>
        public UICompositeToggle[] todayResults;
        public UIViewColosseumLeagueSummary View_League;
        public UILabel labelLeftBattleCnt;

        /// <summary>
        /// The integer values are what the slot toggles receive as indexValue, both for empty slots
        /// and for results cast from the server's battleResult.
        /// </summary>
        public enum RESULTS
        {
            NONE = 0,
            WIN = 1,
            LOSE = 2,
        }
    }

    /// <summary>
    /// The integer value of each member is used both as ToggleLeagueRank.indexValue and as the
    /// index into listViewPvpUserSummary, so the order must match those prefab lists.
    /// </summary>
    private enum TOGGLE_RANK
    {
        BEGINER_LEAGUE = 0,
        ENTAKU = 1,
        BATTLE_LEAGUE = 2,
    }

    #region エンタk戦
    [SerializeField]
    private List<UIButtonTween> buttonBattle;
    #endregion
    #region フェード切り替え用UIWidget
    [SerializeField]
    private UIWidget Widget_FadeObjects;
    #endregion
    #region スライドイン用UIWidget
    [SerializeField]
    private UIWidget Widget_SlideObjects;
    #endregion
    #region 頑岳肖像セル取得用Transform名
    [SerializeField]
    private NGUIForSpine avaterPosition;
    #endregion
    #region 円卓光テクスチャ
    [SerializeField]
    private UITexture Texture_EntakuLight;
    #endregion
    #region 円卓ボタン
    [SerializeField]
    private UIButtonTween buttonEntaku;
    #endregion
    #region マルキー
    [SerializeField]
    private UILabel Label_Marquee;
    [SerializeField]
    private UIScrollStringFont ScrollFont_Marquee;
    #endregion
    #region サブチュートリアル中か
    /// <summary>
    /// Cached from IsSubTutorial near the end of _Initialize; OnShown uses it to choose the
    /// tutorial path, and OnShownCoroutine uses it to skip the rank-up reward dialog.
    /// </summary>
    private bool isSubTutorial;
    #endregion
    #region 円卓テクスチャ
    [SerializeField]
    private UITexture Texture_EntakuBanner;
    #endregion

    #region PVP滞在ボーナスパーツ
    [SerializeField]
    private UIPartsPVPStayBonus partsStayBonus;
    #endregion

    #region ステイボーナス可否スプライト
    [SerializeField]
    private UICompositeToggle Toggle_StayBonusSprite;
    #endregion

    #region Pvpリーグヘッダタイトル
    [SerializeField]
    private UICompositeToggle Toggle_HeaderTitle;
    #endregion

    #region ルーキーリーグ
    [SerializeField]
    [Header("-----------ルーキーリーグ-----------")]
    private GameObject Obj_RookieRankupRoad;
    #endregion
    #region ルーキーリーグ昇格報酬テクスチャ
    [SerializeField]
    private UITexture Texture_OverRookieReward;
    #endregion
    #region 1勝ごとに〜
    [SerializeField]
    private UILabel Label_WinToGetCard;
    #endregion
    #region カレントステップ位置トランスフォーム
    [SerializeField]
    private Transform Transform_CurrentStep;
    #endregion
    #region ステップポジション連動
    /// <summary>
    /// Step positions of the beginner road; the step for rank R is element R - 1, so the list must
    /// hold at least Rank entries before AddAnim is built.
    /// </summary>
    [SerializeField]
    private List<Transform> List_StepTransforms;
    #endregion
    #region 報酬カード差分UI
    /// <summary>
    /// Element i is shown when i &lt; Rank - 1; for example, Rank 3 shows the icons at indices 0
    /// and 1.
    /// </summary>
    [SerializeField]
    private List<GameObject> List_GetIcon;
    #endregion
    #region 獲得カード
    [SerializeField]
    private List<UIViewAssetSummary> List_GetItem;
    #endregion
    #region 至るまでのバー
    [SerializeField]
    private UISprite Sprite_FillBar;
    #endregion

    #region 防衛回数(円卓の騎士)
    [SerializeField]
    [Header("-----------防衛回数(円卓の騎士)-----------")]
    private GameObject Obj_ContinuousDefense;

    [SerializeField]
    private TextMeshPro TM_ContinuousDefense;
    #endregion

    #region バトルボタン
    [SerializeField]
    [Header("-----------バトルボタン-----------")]
    private UICompositeToggle Toggle_BattleLabel;

    [SerializeField]
    [Header("通常時-----------")]

    private UILabel Label_BattleBP_Normal;
    [SerializeField]
    private UILabel Label_BattleBP_Normal_Glow;
    [SerializeField]
    private UILabel Label_FreeBattleNum_Normal;

    [SerializeField]
    private TextMeshPro TM_LeftBattleNum;

    /// <summary>
    /// Elements 0 and 1 are accessed directly in _Initialize, so the array needs at least two
    /// entries.
    /// </summary>
    [SerializeField]
    private TextMeshPro[] TM_LeftBattleNumEffect;

    [SerializeField]
    private List<TextMeshPro> TM_RestBattleNumTitle;

    [SerializeField]
    private UITable Table_BattleRecord;

    [SerializeField]
    private UILabel Label_BattleRecordWin;
    [SerializeField]
    private UILabel Label_BattleRecordLose;

    /// <summary>
    /// Indexed by the TOGGLE_RANK value; only the entry for the current league gets ApplyParam.
    /// </summary>
    [SerializeField]
    private List<UIViewPvpUserSummary> listViewPvpUserSummary;

    [SerializeField]
    private UITable Table_NormalButton;

    [SerializeField]
    [Header("昇格戦発生時-----------")]
    private UIPartsPVPPromoCountDown Parts_PromoCD;

    [SerializeField]
    private UILabel Label_BattleBP_Promo;
    [SerializeField]
    private UILabel Label_BattleBP_Promo_Glow;

    [SerializeField]
    private ParticleSystem ParticlePromoButton;


    #endregion

    #region エンブレムコイン欄
    [SerializeField]
    [Header("-----------獲得闘技Pt-----------")]
    private GameObject Obj_PVPPt;
    [SerializeField]
    private UILabel Label_TodayBattlePoint;
    /// <summary>
    /// Elements 0 and 1 both receive the month title in SetMonthBattlePt, so the array needs two
    /// entries.
    /// </summary>
    [SerializeField]
    private UILabel[] Label_MonthBattlePointTitle;
    [SerializeField]
    private UILabel Label_MonthBattlePoint;
    #endregion

    #region 現在の戦闘力
    [SerializeField]
    [Header("-----------戦闘力-----------")]
    private UIViewBattleStatusSummary View_BattleStatus;
    #endregion

    private const string AB_PATH_BG = "Prefab/UI/Effect_PVPBackground";

    /// <summary>
    /// BP price of a battle: shown on the cost labels when no free battle or promotion applies, and
    /// compared against the player's Bp in OnClick_BattleButton.
    /// </summary>
    private const int BP_COST_VALUE = 20;

    #region リーグランク帯トグル
    [SerializeField]
    [Header("-----------リーグランク-----------")]
    private UICompositeToggle ToggleLeagueRank;
    #endregion
    #region リーグランクトグルに次リーグのタブ有無
    [SerializeField]
    private List<UICompositeToggle> ToggleLeagueRankNoNextList;
    #endregion
    #region リーグランクトグルのアイコンテクスチャ
    [SerializeField]
    private List<UITexture> textureLeagueIconList;
    #endregion
    #region リーグランクトグルのリーグ名
    [SerializeField]
    private List<UILabel> labelLeagueNameList;
    #endregion
    #region リーグランクトグルの次リーグ名
    [SerializeField]
    private List<UILabel> labelLeagueNextNameList;
    #endregion
    #region ランキング更新処理用キー
    private const string KEY_FIRST_COLOSSEUM = "colosseum_tutorial";
    #endregion
    #region 昇格演出 AnimationTransformController
    [SerializeField]
    [Header("-----------昇格演出-----------")]
    private AnimationTransformController m_ResultRaiseChange;
    #endregion
    #region 昇格演出 TextMeshPro
    [SerializeField]
    private TextMeshPro m_LabelResultRaise;
    #endregion
    #region 昇格演出 UILabel
    [SerializeField]
    private UILabel m_LabelResultRaise2;
    #endregion
    #region 昇格演出 UITexture
    [SerializeField]
    private UITexture m_TextureResultRaise;
    [SerializeField]
    private UITexture m_TextureResultBeforeRaise;
    #endregion

    #region キャンペーン
    [SerializeField]
    [Header("-----------本日のキャンペーン-----------")]
    private GameObject goCampaign;
    [SerializeField]
    private UILabel labelCampaign;
    #endregion
    #region 左サイドUITable
    [SerializeField]
    private UITable m_leftSideTable;
    #endregion

    #region デイリー報酬
    [SerializeField]
    [Header("-----------デイリー報酬-----------")]
    TodayBattle todayBattle;
    #endregion

    #region ランキング
    [SerializeField]
    [Header("-----------ランキング-----------")]
    GameObject m_Obj_Ranking;
    [SerializeField]
    UILabel m_RankingNo;
    #endregion

    #region 最高到達称号
    [SerializeField]
    UILabel m_Label_MaxJob;
    #endregion

    #region 現在ランクポイント
    [SerializeField]
    UILabel m_Label_RankPoint;
    #endregion

    #region Downloader用CanvasWidget(メモリリーク対策)
    [SerializeField]
    UICanvasWidgetBase canvas;
    #endregion

    #region ドロワー
    [SerializeField]
    [Header("-----------スライドメニュー-----------")]
    private UIDragDrawer MainDrawer;
    [SerializeField]
    private UICompositeToggle ToggleTabMenu;
    [SerializeField]
    private UITable Table_SideMenu;
    [SerializeField]
    private GameObject[] Obj_SlideBtnsHideAtRookie;
    #endregion

    #region フッターBP
    [SerializeField]
    [Header("-----------フッター-----------")]
    private UIPartsBPBar BPBar;
    #endregion

    [SerializeField]
    private UIPanel footer;

    // フッター部分
    UIPartsCommonBack commonBack;

    /// <summary>
    /// Set by the screen that opens this one after a battle; OnShownCoroutine reads isRankUp,
    /// beforeRank and rewardRankUpList from it to decide on the promotion reward dialog.
    /// </summary>
    public uBattleTowerBattle BattleResultData { get; set; } // バトル後ページで受取

    // キャンペーン情報
    private uCampaignData m_campData = null;

    // 現在のランク情報
    BattleTowerRankData m_CurrentRankData;

    private float m_NextLeagueTextObjPosBuf;
    private float m_NextLeagueObjPosBuf;
    /// <summary>
    /// Set to true right after the league icon load is requested; it is one of the conditions for
    /// showing the rank-up reward dialog.
    /// </summary>
    private bool m_IsOrgLeague;
    /// <summary>
    /// Replaced by the marquee response; it stays null if that request fails, in which case
    /// MarqueeText substitutes an empty list.
    /// </summary>
    private List<string> messageList;
    /// <summary>
    /// True when the rankingOpenPvp constant parsed to 0; OnClick_RankingButtonUI then shows a
    /// message instead of the ranking.
    /// </summary>
    private bool m_isRankingClose;
    /// <summary>
    /// Reset to false at the start of _Initialize and set to true by either show-animation
    /// coroutine; until then OnClick_BattleButton ignores taps.
    /// </summary>
    private bool m_isEndReward;
    /// <summary>
    /// Step animation for the beginner road. It is built in _Initialize only for the beginner
    /// league when List_StepTransforms has enough entries, and invoked after the show animation's
    /// wait.
    /// </summary>
    private Action AddAnim;
    /// <summary>
    /// Cleared before the BP recovery dialog opens and set by LeagueBPRecovery once it completes.
    /// </summary>
    private bool Recovered;

    #region 昇格トリガー
    /// <summary>
    /// True only while a promotion term is active outside the Entaku league. It is set in Init,
    /// cleared by OnFinishPromoTimeout when the countdown ends, and passed to
    /// UIColosseum.IsPromoTimeout.
    /// </summary>
    bool isPromoTerm
    {
        get
        {
            return _isPromoTerm;
        }
        set
        {
            _isPromoTerm = value;
        }
    }
    bool _isPromoTerm = false;
    #endregion

    /// <summary>
    /// Footer handler: requests the colosseum top screen with an empty setup callback, so unlike
    /// OnClick_BackButton it neither shows the loading barrier nor sets IsLogoAnim.
    /// </summary>
    private void ReqPvpTop()
    {
        System.Action<UIScreenColosseumTop> setupScreen = (UIScreenColosseumTop screen) =>
        {
        };
        RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, setupScreen);
    }

    /// <summary>
    /// _Initialize must finish first, because the promotion check below reads m_CurrentRankData,
    /// which _Initialize assigns.
    /// </summary>
    protected override IEnumerator Init()
    {
        // 昇格トリガーをオフ
        isPromoTerm = false;

        // 君の為の処理
        yield return RsUtil.StartCoroutineSafe(this, _Initialize());

        // フッター
        commonBack = UIPartsCommonBack.Create(footer, false, null);
        // Replaces the handler of the footer button at slot 4 so that it returns to the colosseum
        // top screen.
        commonBack.ForceSetButtonFunc(this.ReqPvpTop, 4);

        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM018); // PVPだよ

        // Pools the two history item prefabs for the history dialogs; OnDestroy releases them
        // under the same names.
        RsGUIManager.PoolPrefabUI<UIPartsPVPPtHistoryItem>("UIPartsPVPPtHistoryItem");
        RsGUIManager.PoolPrefabUI<__UIPartsPVPHistoryItem>("UIPartsPVPHistoryItem");

        // アクティブ滞在状況
        uBattleTowerUserStatusData pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
        // The Entaku league keeps isPromoTerm false even if the status reports a promotion term.
        if (m_CurrentRankData.IsEntakuLeague)
        {
            // エンタク中は昇格トリガーをオフ
        }
        else if (pvpStatus.isPromotionTerm)
        {
            isPromoTerm = true;
        }

        canvas.CanvasIn();

        yield break;
    }

    /// <summary>
    /// Releases the prefab pools registered in Init, using the same keys.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        RsGUIManager.ReleasePrefabUI("UIPartsPVPPtHistoryItem");
        RsGUIManager.ReleasePrefabUI("UIPartsPVPHistoryItem");
    }

    // プロフィール、ディッキング、エクスカリバー、について取得する
    private IEnumerator _Initialize()
    {
        // The steps below rely on APIAccess having waited for its response or error. After an
        // error, the reads below use whatever masterDataManager already holds.
        LogHelper.Log("kumo_log _____ _Initialize");

        m_isEndReward = false;
        yield return RsUtil.StartCoroutineSafe(this, APIAccess());

        uBattleTowerUserStatusData pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
        uBattleTowerUserRankStatusData enJoyButStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerRankStatus;

        // 現在のパーソナルランク情報
        BattleTowerRankData currentRankData = masterDataManager.Instance.GetBattleTowerRankData(pvpStatus.rank);
        m_CurrentRankData = currentRankData;

        // 規制中か
        bool isRankingClose = false;
        // Ranking is closed only when the constant exists and its value parses to 0; for example,
        // "0" closes it, while "1", a missing constant or non-numeric text leave it open.
        uDataBaseUnityConstData rankOpen = masterDataManager.Instance.DataBaseUnityConst.rankingOpenPvp;
        if (rankOpen != null)
        {
            int openValue = 0;
            if (int.TryParse(rankOpen.unityValue, out openValue))
            {
                isRankingClose = (openValue == 0);
            }
        }
        // m_CurrentRankData is already set at this point, which APIAccessMarquee needs in order to
        // choose between the rookie and normal marquee categories.
        m_isRankingClose = isRankingClose;
        // エンタク中の円卓の騎士名
        yield return RsUtil.StartCoroutineSafe(this, APIAccessMarquee());

        // 今ゆけば上がれるランク情報
        LogHelper.LogWarning("currentRankData.Rank = " + currentRankData.Rank);
        LogHelper.LogWarning("currentRankData.RankName = " + currentRankData.RankName);
        LogHelper.LogWarning("currentRankData.NextRank = " + currentRankData.NextRank);
        LogHelper.LogWarning("currentRankData.ExistsNextLeague = " + currentRankData.ExistsNextLeague);
        BattleTowerRankData nextRankData = null;
        // nextRankData stays null when there is no next league; later steps use that to hide the
        // remaining-win counter and turn on the no-next-league toggles.
        if (currentRankData.ExistsNextLeague)
        {
            nextRankData = masterDataManager.Instance.GetBattleTowerRankData(currentRankData.NextRank);
        }

        // 頑岳肖像
        if (avaterPosition)
        {
            avaterPosition.AvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }

        // 円卓の光
        if (Texture_EntakuLight)
        {
            Texture_EntakuLight.gameObject.SetActive(currentRankData.IsEntakuLeague);
        }

        // 円卓ボタン
        if (buttonEntaku)
        {
            UISupporter.SetEnableButtonTween(buttonEntaku, currentRankData.IsEntakuLeague);
        }

        // マルキー

        ScrollFont_Marquee.SetTextList(MarqueeText());
        // The scroller was just given the fetched list, or an empty one if the request failed; it
        // is reset here and restarted by ReStart in the show-animation coroutines.
        ScrollFont_Marquee.ResetPosition();

        // バトルボタン
        if (pvpStatus.isPromotionTerm)
        {
            // 昇格演出中
            if (Label_FreeBattleNum_Normal)
            {
                // Promotion term: battles cost no BP, so the free-battle counter is hidden and
                // both cost labels read zero.
                Label_FreeBattleNum_Normal.gameObject.SetActive(false);
            }

            if (Label_BattleBP_Normal)
            {
                Label_BattleBP_Normal.text = "BP消費0";
            }

            if (Label_BattleBP_Promo)
            {
                Label_BattleBP_Promo.text = "BP消費0";
            }

            if (Table_NormalButton)
            {
                // Label contents and visibility changed, so the table is laid out again; the same
                // applies in the other two branches.
                Table_NormalButton.Reposition();
            }
        }
        else if (pvpStatus.freeBattleCnt > 0)
        {
            // 通常
            if (Label_FreeBattleNum_Normal)
            {
                // Free battles remain: the counter shows the count in yellow through NGUI color
                // tags, for example "(あと[ffff00]3[-]回 )" for three, and the cost labels read zero.
                Label_FreeBattleNum_Normal.text = string.Format("(あと[ffff00]{0}[-]回 )", pvpStatus.freeBattleCnt);
            }

            if (Label_BattleBP_Normal)
            {
                Label_BattleBP_Normal.text = "BP消費0";
            }

            if (Label_BattleBP_Promo)
            {
                Label_BattleBP_Promo.text = "BP消費0";
            }

            if (Table_NormalButton)
            {
                Table_NormalButton.Reposition();
            }
        }
        else
        {
            // 通常
            if (Label_FreeBattleNum_Normal)
            {
                // No promotion and no free battles: the counter is hidden and the labels show
                // BP_COST_VALUE, so "BP消費20".
                Label_FreeBattleNum_Normal.gameObject.SetActive(false);
            }

            if (Label_BattleBP_Normal)
            {
                Label_BattleBP_Normal.text = "BP消費" + BP_COST_VALUE;
            }

            if (Label_BattleBP_Promo)
            {
                Label_BattleBP_Promo.text = "BP消費" + BP_COST_VALUE;
            }

            if (Table_NormalButton)
            {
                Table_NormalButton.Reposition();
            }
        }

        if (Label_BattleBP_Normal_Glow)
        {
            // Glow labels copy their base labels after the three branches above have set the text,
            // so this must stay after them.
            Label_BattleBP_Normal_Glow.text = Label_BattleBP_Normal.text;
        }
        if (Label_BattleBP_Promo_Glow)
        {
            Label_BattleBP_Promo_Glow.text = Label_BattleBP_Promo.text;
        }

        // ルーキーリーグなら
        if (currentRankData.IsBeginnerLeague)
        {
            // Beginner league: header toggle on, and the stay bonus and battle-point panels
            // hidden, so the today and month point setters are not called.
            if (Toggle_HeaderTitle != null)
            {
                Toggle_HeaderTitle.booleanValue = true;
            }
            partsStayBonus.gameObject.SetActive(false);
            Obj_PVPPt.SetActive(false);
        }
        else
        {
            if (Toggle_HeaderTitle != null)
            {
                Toggle_HeaderTitle.booleanValue = false;
            }
            Obj_PVPPt.SetActive(true);
            // Only non-beginner leagues fill the today and month point labels.
            SetTodayBattlePt();
            SetMonthBattlePt();
        }

        // 本日の戦い
        SetTodayBattle();

        if (pvpStatus.isPromotionTerm)
        {
            // The promotion countdown calls OnFinishPromoTimeout when it expires, which clears
            // isPromoTerm; the promo button particles play only during the term.
            Toggle_BattleLabel.booleanValue = true;
            Parts_PromoCD.SetData(pvpStatus.PromoBattleLimitTime, OnFinishPromoTimeout);
            ParticlePromoButton.Play();
        }
        else
        {
            Toggle_BattleLabel.booleanValue = false;
            ParticlePromoButton.Stop();
        }

        if (currentRankData.IsBeginnerLeague)
        {
            // ルーキーリーグならば、ルーキーリーグ昇格報酬パーツを出す
            Obj_RookieRankupRoad.SetActive(true);

            // メモリリーク対策Tableを再描画
            Table_BattleRecord.Reposition();

            // 最終報酬カード
            yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsyncBySeriesId(359, x => Texture_OverRookieReward.mainTexture = x);

            // Once the final reward icon has loaded, the step animation is prepared only if the
            // step list has a position for the current rank.
            if (List_StepTransforms != null)
            {
                if (List_StepTransforms.Count >= currentRankData.Rank)
                {
                    // Deferred until after the show animation. It moves the marker to the rank's
                    // step height over 1 s, then nudges it 10 units right and back twice, at
                    // delays of 1.0, 1.3, 1.5 and 1.8 s. The base x is the local position read
                    // when the lambda runs.
                    AddAnim = () =>
                    {
                        // SE
                        if (1 < currentRankData.Rank)
                        {
                            // The rank-change sound plays only above the first step, since rank 1
                            // has not climbed yet.
                            SoundManager.SePlay(SoundManager.SE_ID._se_ui_max_ave_02); // SE昇格の変化
                        }

                        // ステップを動かす
                        iTween.MoveTo(Transform_CurrentStep.gameObject, iTween.Hash(
                            "y", List_StepTransforms[currentRankData.Rank - 1].position.y,
                            "delay", 0f, "time", 1f, "easetype", iTween.EaseType.easeInOutExpo
                            ));
                        // The x nudges use local coordinates while the first move uses world y,
                        // because the step positions are world positions.
                        iTween.MoveTo(Transform_CurrentStep.gameObject, iTween.Hash(
                            "x", Transform_CurrentStep.localPosition.x + 10f,
                            "islocal", true, "delay", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutExpo
                            ));
                        iTween.MoveTo(Transform_CurrentStep.gameObject, iTween.Hash(
                            "x", Transform_CurrentStep.localPosition.x,
                            "islocal", true, "delay", 1.3f, "time", 0.1f, "easetype", iTween.EaseType.easeOutExpo
                            ));
                        iTween.MoveTo(Transform_CurrentStep.gameObject, iTween.Hash(
                            "x", Transform_CurrentStep.localPosition.x + 10f,
                            "islocal", true, "delay", 1.5f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutExpo
                            ));
                        iTween.MoveTo(Transform_CurrentStep.gameObject, iTween.Hash(
                            "x", Transform_CurrentStep.localPosition.x,
                            "islocal", true, "delay", 1.8f, "time", 0.1f, "easetype", iTween.EaseType.easeOutExpo
                            ));
                    };
                }
            }

            // アクティブステップゲージ動かす
            Sprite_FillBar.fillAmount = ((currentRankData.Rank - 1) * 0.76f) / 4f;

            // 報酬カードリストを更新
            for (int i = 0; i < List_GetIcon.Count; ++i)
            {
                // The fill bar above is (Rank - 1) * 0.76 / 4, so Rank 1 gives 0 and Rank 3 gives
                // 0.38. Here the earned-card icons are shown for passed steps only.
                List_GetIcon[i].SetActive(i < currentRankData.Rank - 1);
            }

            // 報酬アイテム更新
            List<BattleTowerRankData> masterList = masterDataManager.Instance.MasterBattleRankList.FindAll(x => x.IsBeginnerLeague);
            // masterListHeadSix refers to the same list object as masterList. The loop stops at
            // the shorter of the view list and the beginner rank list.
            List<BattleTowerRankData> masterListHeadSix = masterList;
            for (int i = 0; i < List_GetItem.Count && i < masterListHeadSix.Count; ++i)
            {
                List<BattleTowerRankRewardData> res = masterDataManager.Instance.GetPvpRewardListForRank(masterListHeadSix[i].NextRank);
                // Only the first reward of each next rank is shown; a rank with no rewards leaves
                // its view unchanged.
                if (res != null && res.Count > 0)
                {
                    List_GetItem[i].AssetCategoryId = (int)res[0].AssetCategoryId;
                    List_GetItem[i].AssetValue = res[0].AssetValue;
                }
            }

            // (もういいや...)
            List<BattleTowerRankData> masterSumList = masterDataManager.Instance.MasterBattleRankList.FindAll(x => x.IsBeginnerLeague && x.Rank >= currentRankData.Rank);
            // Wins left to the final card: the sum of PromotionTerm over the current and later
            // beginner ranks, minus the current points. For example, terms 3, 3 and 3 with 1 point
            // give 8.
            int maxPoint = 0;
            foreach (BattleTowerRankData data in masterSumList)
            {
                maxPoint += data.PromotionTerm;
            }
            int leftPoint = maxPoint - pvpStatus.point;
            Label_WinToGetCard.text = leftPoint.ToString();

            // 残りバトル回数の表示を隠す
            TM_LeftBattleNum.gameObject.SetActive(false);
            // The beginner league shows the road instead of the remaining-win counter, so every
            // counter text is hidden.
            TM_LeftBattleNumEffect[0].gameObject.SetActive(false);
            TM_LeftBattleNumEffect[1].gameObject.SetActive(false);
            foreach (TextMeshPro TM_SmallText in TM_RestBattleNumTitle)
            {
                TM_SmallText.gameObject.SetActive(false);
            }
        }
        else if (currentRankData.IsEntakuLeague)
        {
            // ルーキー昇格報酬パーツを消す
            Obj_RookieRankupRoad.SetActive(false);

            // 円卓のブロンズ、シルバー、ゴールド3000Pで昇格
            TM_LeftBattleNum.gameObject.SetActive(false);
            // The Entaku league also hides the battle record table, besides the counters.
            TM_LeftBattleNumEffect[0].gameObject.SetActive(false);
            TM_LeftBattleNumEffect[1].gameObject.SetActive(false);
            Table_BattleRecord.gameObject.SetActive(false);
            foreach (TextMeshPro TM_SmallText in TM_RestBattleNumTitle)
            {
                TM_SmallText.gameObject.SetActive(false);
            }
        }
        else
        {
            // ルーキー昇格報酬パーツを消す
            Obj_RookieRankupRoad.SetActive(false);

            // バトルボタン更新
            Toggle_BattleLabel.booleanValue = pvpStatus.isPromotionTerm;

            // During a promotion term the counters keep their current state; outside it they are
            // either hidden or set below.
            if (!pvpStatus.isPromotionTerm)
            {
                // 最高ランクなのか次ランクの連勝数がないとき
                if (nextRankData == null)
                {
                    // Top rank, or no next league: nothing to count toward, so the counters are
                    // hidden.
                    TM_LeftBattleNum.gameObject.SetActive(false);
                    TM_LeftBattleNumEffect[0].gameObject.SetActive(false);
                    TM_LeftBattleNumEffect[1].gameObject.SetActive(false);
                    foreach (TextMeshPro TM_SmallText in TM_RestBattleNumTitle)
                    {
                        TM_SmallText.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Wins needed = PromotionTerm - points; for example, 5 - 2 = 3 is written to
                    // the main and both effect texts. At 0 or below, the texts and visibility are
                    // left as they are.
                    int leftWin = currentRankData.PromotionTerm - pvpStatus.point;
                    if (leftWin >= 1)
                    {
                        string leftWinNum = string.Format("{0}", leftWin);
                        TM_LeftBattleNumEffect[0].text = TM_LeftBattleNumEffect[1].text
                            = TM_LeftBattleNum.text
                            = leftWinNum;

                        foreach (TextMeshPro TM_SmallText in TM_RestBattleNumTitle)
                        {
                            // The title puts the number in the gap of the small-print line and
                            // appends the rank-up text for the current rank.
                            TM_SmallText.text = string.Format("<size=-10>あと    勝で</size>\n{0}", UIColosseum.RankUpString(m_CurrentRankData.Rank));
                        }
                    }
                }
            }

            Table_BattleRecord.Reposition();
        }

        if (m_leftSideTable)
        {
            // The left side table is laid out again after all the show and hide changes above.
            m_leftSideTable.Reposition();
        }

        // 連勝数〜円卓
        if (currentRankData.IsEntakuLeague && pvpStatus.continuousChallengedWin > 0)
        {
            // Shown only in the Entaku league with a positive defense streak; for example, 4
            // becomes "4<size=38>回".
            Obj_ContinuousDefense.gameObject.SetActive(true);
            TM_ContinuousDefense.text = string.Format("{0}<size=38>回", pvpStatus.continuousChallengedWin);
        }
        else
        {
            Obj_ContinuousDefense.gameObject.SetActive(false);
        }

        // リーグトグル更新
        if (ToggleLeagueRank)
        {
            // The Entaku league is checked before the beginner league, and the normal league is
            // the default.
            TOGGLE_RANK tmpRank = TOGGLE_RANK.BATTLE_LEAGUE;
            if (currentRankData.IsEntakuLeague)
            {
                tmpRank = TOGGLE_RANK.ENTAKU;
            }
            else if (currentRankData.IsBeginnerLeague)
            {
                tmpRank = TOGGLE_RANK.BEGINER_LEAGUE;
            }

            int toggleValue = (int)tmpRank;
            ToggleLeagueRank.indexValue = toggleValue;

            // The index guard keeps a short prefab list from throwing; the third ApplyParam
            // argument is passed as null.
            if (listViewPvpUserSummary.Count > toggleValue)
            {
                listViewPvpUserSummary[toggleValue].ApplyParam(pvpStatus, enJoyButStatus, null);
            }
        }

        // アイコンテクスチャ更新
        RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(currentRankData.Rank, x =>
        {
            // The icon load is not awaited, so this callback can run after _Initialize has
            // finished. Every league icon and the rank-up result texture get the same current-rank
            // icon.
            foreach (UITexture tex in textureLeagueIconList)
            {
                tex.mainTexture = x;
            }
            m_TextureResultRaise.mainTexture = x;
        });
        // Set as soon as the load is requested, not when the icon arrives.
        m_IsOrgLeague = true;

        // 現在のリーグ名ず
        foreach (UILabel label in labelLeagueNameList)
        {
            label.text = currentRankData.RankName;
        }

        Debug.LogWarning("@@@ nextRankData is null = " + (nextRankData == null));
        // 次のリーグ名ず
        if (nextRankData != null)
        {
            foreach (UILabel label in labelLeagueNextNameList)
            {
                label.text = nextRankData.RankName;
            }

            LogHelper.LogWarning("@@@ Next RankName : " + nextRankData.RankName);
        }

        // 次のリーグの有無
        foreach (UICompositeToggle toggle in ToggleLeagueRankNoNextList)
        {
            // Each toggle is true when there is no next league, which switches its view to the
            // no-next-tab variant.
            toggle.booleanValue = nextRankData == null;
        }

        // 戦闘力更新
        if (View_BattleStatus)
        {
            // The battle status view shows the colosseum deck with the colosseum job and avatar.
            View_BattleStatus.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
            View_BattleStatus.JobId = masterDataManager.Instance.UserJobColosseum.jobId;
            View_BattleStatus.AvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }

        // 昇格演出設定
        m_LabelResultRaise.text = currentRankData.RankName;
        // The rank-up effect labels show the rank held now; the previous rank's icon goes to
        // m_TextureResultBeforeRaise in OnShownCoroutine.
        m_LabelResultRaise2.text = currentRankData.RankName + "リーグ\nに昇格しました";

        // 所持称号とポイント
        m_Label_MaxJob.text = masterDataManager.Instance.GetBattleTowerRankData(masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.maxRank).RankName;

        // スライドメニュー更新
        if (m_CurrentRankData.IsBeginnerLeague)
        {
            // In the beginner league some slide menu buttons are hidden and the side table is laid
            // out again; null entries are skipped.
            if (Obj_SlideBtnsHideAtRookie != null)
            {
                foreach (GameObject slideButton in Obj_SlideBtnsHideAtRookie)
                {
                    if (slideButton)
                    {
                        slideButton.SetActive(false);
                    }
                }
            }
            Table_SideMenu.Reposition();
        }

        // チュートリアル再生
        isSubTutorial = IsSubTutorial;
        // The tutorial talk data is loaded here so that SubTutorialTalk can use it when OnShown
        // runs.
        if (isSubTutorial)
        {
            yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_tutorial_001", null));
        }

        LogHelper.Log("kumo_log _____ _Initialize End");
    }

    /// <summary>
    /// Sets the avatar to idle, waits 0.1 s, awaits the canvas fade-in and creates the Poco system.
    /// It then starts OnShownCoroutine without waiting for it.
    /// </summary>
    IEnumerator CanvasInit()
    {
        avaterPosition.SetMotion(NGUIForSpine.MOTION.IDLE);
        yield return new WaitForSeconds(0.1f);
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
        UIPartsPocoSystem.Create(this);
        RsUtil.StartCoroutineSafe(this, OnShownCoroutine());
    }

    #region サブチュートリアルかどうか
    /// <summary>
    /// True when the first-league sub tutorial should boot, or when the talk event status check
    /// passes and the normal-league sub tutorial should boot; SubTutorialTalk branches on the same
    /// two conditions.
    /// </summary>
    bool IsSubTutorial
    {
        get
        {
            return RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LEAGUE) ||
                (masterDataManager.Instance.GetTalkEventStatus(4) == 2 && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_NORMAL_LEAGUE));
        }
    }
    #endregion

    /// <summary>
    /// The tutorial path starts the show animation at once and leaves CanvasInit to
    /// SubTutorialTalk. The normal path goes through CanvasInit, which leads to OnShownCoroutine.
    /// </summary>
    protected override void OnShown()
    {
        if (isSubTutorial)
        {
            StartOnShownAnim();
            SubTutorialTalk();
        }
        else
        {
            RsUtil.StartCoroutineSafe(this, CanvasInit());
        }
    }

    #region 初期化完了時エフェクト走行終了コールバック
    private IEnumerator OnShownCoroutine()
    {
        // Polls each frame until the loading barrier has been visible for at least 0.2 s, then
        // hides it.
        while (!UIDialogLoadingBarrier.IsLimitShowTime(0.2f))
        {
            yield return null;
        }

        UIDialogLoadingBarrier.HideDialog();

        // Each notice coroutine is awaited in turn, so the timeout, promotion-loss and daily reset
        // notices appear one after another.
        if (UIColosseum.IsPromoTimeout(isPromoTerm))
        {
            yield return UIColosseum.NoticePromoTimeout(this);
        }
        if (APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.PROMO_LOSE))
        {
            yield return UIColosseum.NoticePromoLose(this);
        }
        yield return RsUtil.StartCoroutineSafe(this, UIColosseum.CheckDailyRewardReset());

        if (isSubTutorial)
        {
        }
        else
        {
            // コルセオリーグね
            if (BattleResultData != null && BattleResultData.isRankUp &&
                m_IsOrgLeague && BattleResultData != null &&
                BattleResultData.rewardRankUpList != null && 0 < BattleResultData.rewardRankUpList.Count)
            {
                // リーグ昇格の報酬ページ出る為
                LogHelper.Log("kumo_log _____ OnShownCoroutine");

                // The rank-up branch needs isRankUp and a non-empty reward list. The before-rank
                // icon is loaded without waiting, and closing the dialog runs WaitRankUpAnim_2.
                RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(BattleResultData.beforeRank, x =>
                {
                    m_TextureResultBeforeRaise.mainTexture = x;
                });

                UIDialogPVPPromoReward dialog = RsGUIManager.ReqDialog<UIDialogPVPPromoReward>
                (   "Colosseum/UIDialogPVPPromoReward", true,
                    (int x_button) =>
                    {
                        RsUtil.StartCoroutineSafe(this, WaitRankUpAnim_2());
                    }
                );

                dialog.BattleResultData = BattleResultData;
                StartOnShownAnim();
            }
        }

        // Runs on every path, the tutorial path included, and starts the immediate show animation.
        EndEffects(true);
    }

    /// <summary>
    /// Waits 0.3 s after the reward dialog closes, then runs EndEffects with _isFirst false, which
    /// uses the fading show animation.
    /// </summary>
    private IEnumerator WaitRankUpAnim_2()
    {
        LogHelper.Log("kumo_log _____ WaitRankUpAnim_2");
        yield return new WaitForSeconds(0.3f);
        EndEffects();
    }

    /// <summary>
    /// Checks the league change notice, then starts the show animation: the fading one when
    /// _isFirst is false, the immediate one when it is true.
    /// </summary>
    private void EndEffects(bool _isFirst = false)
    {
        LogHelper.Log("kumo_log _____ EndEffects - _isFirst : " + _isFirst);

        string savedDate = PlayerPrefs.GetString("TodayWinReward", string.Empty);

        bool isTodayWinReward = string.IsNullOrEmpty(savedDate);

        if (!string.IsNullOrEmpty(savedDate))
        {
            // A non-empty saved value must split on '/' into three integers for year, month and
            // day; otherwise int.Parse or the DateTime constructor throws.
            string[] strArrayDate = savedDate.Split('/');
            DateTime fixedDateTime = new DateTime(int.Parse(strArrayDate[0]), int.Parse(strArrayDate[1]), int.Parse(strArrayDate[2]));

            DateTime nowDateTime = DateTime.Now;
            nowDateTime.AddHours(-5);

            if (nowDateTime.Year != int.Parse(strArrayDate[0]) && nowDateTime.Month != int.Parse(strArrayDate[1]) && nowDateTime.Day != int.Parse(strArrayDate[2]))
            {
                isTodayWinReward = true;
            }
        }

        EndEffectsChangeRanks(0);
        StartOnShownAnim(_isFirst);
    }

    /// <summary>
    /// Requests the ChangeRank constant through a hidden API call. The callback reads the value
    /// cached in masterDataManager, not the response object, and the error callback does nothing.
    /// </summary>
    private void EndEffectsChangeRanks(int x)
    {
        // 情報取得 Start -------------------------------------------------------

        APIRequestDatabaseUnityConst api = new APIRequestDatabaseUnityConst();
        api.unityKey = "ChangeRank";

        APIAgent.Instance.AccessHidden<uDataBaseUnityConst>
        (api, (uDataBaseUnityConst res) =>
        {
            if (masterDataManager.Instance.DataBaseUnityConst != null
            && masterDataManager.Instance.DataBaseUnityConst.changeRank != null
            && !string.IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.changeRank.unityValue))
            {
                // The constant holds a JSON object; MiniJSON turns it into a dictionary, and
                // CreateInstanceMethod maps that onto ChangeData.
                System.Collections.Generic.Dictionary<string, object> dic
                    = MiniJSON.Json.Deserialize(masterDataManager.Instance.DataBaseUnityConst.changeRank.unityValue)
                    as Dictionary<string, object>;

                UIDialogPVPLeagueChange.ChangeData changeData
                    = APIResponseBase.CreateInstanceMethod<UIDialogPVPLeagueChange.ChangeData>(dic);

                // 情報取得した旨を保存
                PlayerPrefs.SetInt(changeData.changeTime, 1);

                // 始点期間の厳密判定
                string[] start = changeData.startTime.Split(new char[] { ' ' });
                // startTime and endTime must be "Y/M/D h:m:s", with one space between date and
                // time. Fewer parts or non-numeric text throw inside the callback.
                string[] startDate = start[0].Split(new char[] { '/' });
                string[] startTime = start[1].Split(new char[] { ':' });
                DateTime startDateTime
                    = new DateTime(int.Parse(startDate[0]), int.Parse(startDate[1]), int.Parse(startDate[2]), int.Parse(startTime[0]), int.Parse(startTime[1]), int.Parse(startTime[2]));

                // 終点期間の厳密判定
                string[] end = changeData.endTime.Split(new char[] { ' ' });
                string[] endDate = end[0].Split(new char[] { '/' });
                string[] endTime = end[1].Split(new char[] { ':' });
                DateTime endDateTime
                    = new DateTime(int.Parse(endDate[0]), int.Parse(endDate[1]), int.Parse(endDate[2]), int.Parse(endTime[0]), int.Parse(endTime[1]), int.Parse(endTime[2]));

                // 開始日付を過ぎていて
                if (startDateTime.Ticks < System.DateTime.Now.Ticks)
                {
                    // 終了日付を過ぎてなければ
                    if (System.DateTime.Now.Ticks < endDateTime.Ticks)
                    {
                        // The change dialog opens only when device local time is strictly between
                        // start and end.
                        UIDialogPVPLeagueChange dialog
                            = RsGUIManager.ReqDialog<UIDialogPVPLeagueChange>("Colosseum/UIDialogPVPLeagueChange");
                        dialog.SetData(changeData);
                    }
                }
            }
        },
        (APIError error) =>
        {
        });
    }

    /// <summary>
    /// Wrapper that starts the immediate show-animation coroutine.
    /// </summary>
    private void StartOnShownAnimFromTop()
    {
        LogHelper.Log(">@>@>@>@> StartOnShownAnimFromTop");
        RsUtil.StartCoroutineSafe(this, StartOnShownAnimFromTopCoroutine());
    }
    /// <summary>
    /// The fade group becomes fully visible at once. After a 0.8 s wait the marquee restarts and
    /// the beginner step animation runs, if one was built.
    /// </summary>
    private IEnumerator StartOnShownAnimFromTopCoroutine()
    {
        Widget_FadeObjects.alpha = 1.0f;

        // 報酬終わったよ
        m_isEndReward = true;

        yield return new WaitForSeconds(0.8f);
        ScrollFont_Marquee.ReStart();

        if (AddAnim != null)
        {
            AddAnim();
        }

        LogHelper.Log("kumo_log _____ StartOnShownAnimFromTopCoroutine");
    }

    /// <summary>
    /// _isFirst chooses between the fading coroutine (false) and the immediate one (true).
    /// </summary>
    private void StartOnShownAnim(bool _isFirst = false)
    {
        LogHelper.Log("kumo_log _____ StartOnShownAnim - _isFirst : " + _isFirst);
        if (!_isFirst)
        {
            RsUtil.StartCoroutineSafe(this, OnShownAnimCoroutine());
        }
        else
        {
            RsUtil.StartCoroutineSafe(this, StartOnShownAnimFromTopCoroutine());
        }
    }
    /// <summary>
    /// Waits 0.3 s, opens the battle button, then fades the group in over 0.8 s. The second 0.8 s
    /// wait makes the marquee restart and AddAnim run as the fade ends.
    /// </summary>
    private IEnumerator OnShownAnimCoroutine()
    {
        yield return new WaitForSeconds(0.3f);

        // 報酬終わったよ
        m_isEndReward = true;

        TweenAlpha tweenAlpha = TweenAlpha.Begin(Widget_FadeObjects.gameObject, 0.8f, 1.0f);

        yield return new WaitForSeconds(0.8f);
        ScrollFont_Marquee.ReStart();

        if (AddAnim != null)
        {
            AddAnim();
        }

        LogHelper.Log("kumo_log _____ OnShownAnimCoroutine");
    }
    #endregion

    /// <summary>
    /// Sends every request as one batch and waits until either callback sets isFinish, so
    /// _Initialize resumes after a failure too.
    /// </summary>
    private IEnumerator APIAccess()
    {
        bool isFinish = false;

        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestBattleTowerUserStatus());
        requestList.Add(new APIRequestBattleTowerDailyHistory());
        requestList.Add(new APIRequestSystemGetTime());
        requestList.Add(APIAgent.Instance.GetSystemDetectGet());
        requestList.Add(new APIRequestBattleTowerAnalysis());
        requestList.Add(new APIRequestCampaignColosseumReward());
        // 規制ランキング
        var tmp = new APIRequestDatabaseUnityConstList();
        tmp.unityKeyList = new List<string>();
        // The key must match DataBaseUnityConst.rankingOpenPvp, which _Initialize reads to decide
        // m_isRankingClose.
        tmp.unityKeyList.Add("rankingOpenPvp"); // 規制ランキング
        requestList.Add(tmp);

        APIAgent.Instance.Access<uBattleTowerUserStatus>(requestList
        , (uBattleTowerUserStatus _res) =>
        {
            // On success the ranking object is hidden and the campaign panel is filled with the
            // today-reward label.
            m_Obj_Ranking.SetActive(false);

            UIColosseum.SetCampaignReward(goCampaign, labelCampaign, "本日報酬");

            isFinish = true;
        }
        , (APIError error) =>
        {
            isFinish = true;
        }
        , false, false, false, false);

        // Yields one frame at a time until a callback runs.
        while (!isFinish)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Chooses the rookie or normal marquee category from m_CurrentRankData, so it must run after
    /// that field is set. On failure messageList keeps its previous value.
    /// </summary>
    private IEnumerator APIAccessMarquee()
    {
        bool isFinish = false;

        List<APIRequestBase> reqList = new List<APIRequestBase>();
        var request = new APIRequestUserMarquee();
        if (m_CurrentRankData.IsBeginnerLeague)
        {
            request.SetCategory(APIRequestUserMarquee.CATEGORY.COLOSSEUM_LEAGUE_TOP_ROOKIE);
        }
        else
        {
            request.SetCategory(APIRequestUserMarquee.CATEGORY.COLOSSEUM_LEAGUE_TOP);
        }
        reqList.Add(request);

        APIAgent.Instance.Access<APIResponseUserMarquee>(reqList
        , (APIResponseUserMarquee _maq) =>
        {
            messageList = _maq.MarqueeTextList;

            isFinish = true;
        }
        , (APIError error) =>
        {
            isFinish = true;
        });

        while (!isFinish)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Keeps the tab toggle in step with the drawer after a drag: false when open, true when
    /// closed.
    /// </summary>
    private void OnDragComplete_MainDrawer()
    {
        if (!MainDrawer)
        {
            return;
        }

        if (MainDrawer.Opened)
        {
            OnComplete_OpenTab();
        }
        else
        {
            OnComplete_CloseTab();
        }
    }

    /// <summary>
    /// Flips the drawer open or closed; the toggle is updated separately, by the drag-complete
    /// handler.
    /// </summary>
    private void OnClick_MainDrawer()
    {
        if (!MainDrawer)
        {
            return;
        }

        if (MainDrawer.Opened)
        {
            MainDrawer.Opened = false;
        }
        else
        {
            MainDrawer.Opened = true;
        }
    }

    private void OnComplete_OpenTab()
    {
        ToggleTabMenu.booleanValue = false;
    }

    private void OnComplete_CloseTab()
    {
        ToggleTabMenu.booleanValue = true;
    }

    #region サブチュートリアルトーク
    /// <summary>
    /// Resets any talk, binds the tutorial talk to this screen, and makes the talk's begin callback
    /// start CanvasInit.
    /// </summary>
    void SubTutorialTalk()
    {
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();
        RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001"); // ルーキーリーグ+遷移チュートリアル
        RsSingleton<TalkManager>.Instance.SetBeginCallback(() =>
        {
            RsUtil.StartCoroutineSafe(this, CanvasInit());
        });

        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LEAGUE))
        {
            // First-league tutorial: starts CanvasInit directly and shows a help image. When the
            // image closes, the access monitor wraps the request that ends this sub tutorial.
            RsUtil.StartCoroutineSafe(this, CanvasInit());
            List<string> assetPathList = new List<string>() { "images/Help/ST_Colosseum_02" };

            UIDialogHelpImage dialogImage = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage");
            dialogImage.Boot(() =>
            {
                UISupporter.AccessMonitor(101030, () =>
                {
                    RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LEAGUE, () => { }, false);
                });
            }, assetPathList, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
        }
        else if (masterDataManager.Instance.GetTalkEventStatus(4) == 2 && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_NORMAL_LEAGUE))
        {
            // Normal-league tutorial: plays the talk, and any button that closes it ends the sub
            // tutorial.
            RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_COLOSSEUM_NORMAL", (_btn) =>
            {
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_NORMAL_LEAGUE, () => { }, false);
            }, TalkCommand.POSITION.LOBBY);
        }
    }
    #endregion

    private void OnClick_DailyBonusDetail()
    {
        RsGUIManager.ReqDialog<UIDialogDailyBonusDetail>("Colosseum/UIDialogDailyBonusDetail");
    }

    /// <summary>
    /// Countdown callback: clears the promotion flag so that later timeout checks see the term as
    /// over.
    /// </summary>
    private void OnFinishPromoTimeout()
    {
        isPromoTerm = false;
    }

    #region マルキーテキスト
    /// <summary>
    /// Never returns null: a missing list is replaced by an empty one, and that empty list is
    /// stored.
    /// </summary>
    public List<string> MarqueeText()
    {
        if (messageList == null)
        {
            messageList = new List<string>();
        }
        return messageList;
    }
    #endregion

    #region 円卓ボタン
    private void OnClick_EntakuButton()
    {
        RsGUIManager.ReqDialog("Colosseum/UIDialogPVPEntakuList");
    }
    #endregion

    #region デッキ編成ボタン
    private void OnClick_Deck()
    {
        masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_COLOSSEUM;
        masterDataManager.statusWork.IsFromBattleLeague = true;

        RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus");
    }
    #endregion

    #region フォーカスイン時のバトルボタン活性戻し
    /// <summary>
    /// Re-enables every battle button when this screen regains focus, undoing the disabling done in
    /// OnClick_BattleButton.
    /// </summary>
    protected override void OnFocusIn()
    {
        base.OnFocusIn();

        foreach (UIButtonTween tweenAll in buttonBattle)
        {
            if (tweenAll)
            {
                UISupporter.SetEnableButtonTween(tweenAll, true);
            }
        }
    }
    #endregion

    #region バトルボタン
    /// <summary>
    /// Ignored until a show animation has set m_isEndReward. All battle buttons are disabled before
    /// any dialog opens.
    /// </summary>
    private void OnClick_BattleButton()
    {
        if (!m_isEndReward) return;

        LogHelper.Log("kumo_log _____ OnClick_BattleButton");

        foreach (UIButtonTween tweenAll in buttonBattle)
        {
            if (tweenAll)
            {
                UISupporter.SetEnableButtonTween(tweenAll, false);
            }
        }

        // BP要求の場合
        if (masterDataManager.Instance.UserStatus.playerInfo.Bp < BP_COST_VALUE
            && masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.freeBattleCnt == 0
            && !masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.isPromotionTerm)
        {
            // BPが足りない旨出して回復する
            Recovered = false;
            // BP recovery is needed only when Bp is under 20, no free battle remains and no
            // promotion term is active. Once recovery completes, this method runs again and
            // re-checks those conditions; if BP is still short, the recovery dialog opens again.
            UIDialogStatusRecovery seekbar = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
            seekbar.Boot(true, () => 
            {
                LeagueBPRecovery();
                // しょうがないね。再帰処理でバトル始める
                OnClick_BattleButton();
            }, false);
        }
        else
        {
            // Enough BP, a free battle or a promotion term: go on to the enemy list check.
            RsUtil.StartCoroutineSafe(this, ToEnemyListCoroutine());
        }

        // サブチュートリアル止める
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LEAGUE))
        {
            // Closes the first-league tutorial talk once the player taps battle.
            RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
        }
    }

    // 敵リストへ
    private IEnumerator ToEnemyListCoroutine()
    {
        // If the promotion has timed out, the notice is awaited and the screen returns to the
        // colosseum top instead of opening the enemy list.
        if (UIColosseum.IsPromoTimeout(isPromoTerm))
        {
            yield return UIColosseum.NoticePromoTimeout(this);
            OnClick_BackButton();
            yield break;
        }

        RsGUIManager.ReqDialog("Colosseum/Pvp/UIDialogPVPEnemyList");
        yield break;
    }

    // 敵リストから戻って
    private IEnumerator BackFromListCoroutine()
    {
        // Slides the slide group back to local x 0 while fading it in over 0.2 s, then fades the
        // other group in.
        iTween.MoveTo(Widget_SlideObjects.gameObject, iTween.Hash(
            "islocal", true, "x", 0f,
            "delay", 0f, "time", 0.2f, "easetype", iTween.EaseType.easeOutSine
            ));

        TweenAlpha tweenAlpha = TweenAlpha.Begin(Widget_SlideObjects.gameObject, 0.2f, 1.0f);

        yield return new WaitForSeconds(0.2f);
        TweenAlpha tweenAlpha2 = TweenAlpha.Begin(Widget_FadeObjects.gameObject, 0.2f, 1.0f);
    }
    #endregion

    #region 本日の闘技Pt
    /// <summary>
    /// Shows 0 when no daily history is loaded. "#,0" adds group separators, for example 12345
    /// becomes "12,345" in the current culture.
    /// </summary>
    private void SetTodayBattlePt()
    {
        int battlePoint = 0;
        if (masterDataManager.Instance.BattleTowerDailyHistory != null)
        {
            battlePoint = masterDataManager.Instance.BattleTowerDailyHistory.TodayPoint;
        }
        if (Label_TodayBattlePoint)
        {
            Label_TodayBattlePoint.text = string.Empty + battlePoint.ToString("#,0");
        }
    }
    #endregion

    #region 今月の闘技Pt
    /// <summary>
    /// The month is taken from server time shifted back 5 hours, so an early-morning time on the
    /// first of a month still counts as the previous month. DateTime.Parse throws on unparsable
    /// text.
    /// </summary>
    private void SetMonthBattlePt()
    {
        // 今月の闘技Pt設定
        int monthPoint = 0;
        int nowMonth;

        System.DateTime serverTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
        System.DateTime nowTime = serverTime.AddHours(-5);

        nowMonth = nowTime.Month;

        if (masterDataManager.Instance.BattleTowerDailyHistory != null)
        {
            monthPoint = masterDataManager.Instance.BattleTowerDailyHistory.MonthPoint;
        }

        if (Label_MonthBattlePointTitle != null && 0 < Label_MonthBattlePointTitle.Length && Label_MonthBattlePoint)
        {
            // Both title labels get the same text; the clamp keeps the month number within 1 to
            // 12.
            string title = string.Format("{0}月の獲得闘技Pt", Mathf.Clamp(nowMonth, 1, 12));
            Label_MonthBattlePointTitle[1].text = title;
            Label_MonthBattlePointTitle[0].text = title;
            Label_MonthBattlePoint.text = string.Empty + monthPoint.ToString("#,0");
        }
    }
    #endregion

    #region 本日の戦い
    /// <summary>
    /// Can also be run from the inspector context menu. The beginner league hides the whole panel.
    /// </summary>
    [ContextMenu("SetTodayBattle")]
    private void SetTodayBattle()
    {
        // ビギナー
        if (m_CurrentRankData.IsBeginnerLeague)
        {
            todayBattle.root.SetActive(false);
            return;
        }
        uBattleTowerUserStatusData battleTowerStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
        // 本日のリーグ
        todayBattle.View_League.Rank = battleTowerStatus.rank;

        // 本日の戦い
        List<APIResponseBattleTowerDailyHistoryItem> todayResults = null;
        if (masterDataManager.Instance.BattleTowerDailyHistory != null && masterDataManager.Instance.BattleTowerDailyHistory.TodayData != null)
        {
            todayResults = masterDataManager.Instance.BattleTowerDailyHistory.TodayData.result;
        }
        // Finished battles are capped at BATTLE_NUM; for example, 3 results give 2 left, and 7
        // results are counted as 5.
        int battlesDone = (todayResults == null) ? 0 : todayResults.Count;
        if (battlesDone > TodayBattle.BATTLE_NUM)
        {
            battlesDone = TodayBattle.BATTLE_NUM;
        }
        int leftBattleCnt = TodayBattle.BATTLE_NUM - battlesDone;
        bool allDone = (leftBattleCnt == 0);

        for (int j = 0; j < todayBattle.todayResults.Length; j++)
        {
            if (todayResults == null || j >= todayResults.Count)
            {
                // Slots past the number of results, or every slot when there is no history, show
                // NONE.
                todayBattle.todayResults[j].indexValue = (int)TodayBattle.RESULTS.NONE;
            }
            else
            {
                // The server's battleResult is cast directly, so its values must match RESULTS.
                todayBattle.todayResults[j].indexValue = (int)todayResults[j].battleResult;
            }
        }

        // When all battles are done the reward toggle turns on and the left-count label keeps its
        // previous text.
        if (allDone)
        {
            // 戦い済み
            todayBattle.toggleGotTodayReward.booleanValue = true;
        }
        else
        {
            // 戦い未終了
            todayBattle.toggleGotTodayReward.booleanValue = false;
            todayBattle.labelLeftBattleCnt.text = leftBattleCnt.ToString();
        }
    }
    #endregion

    #region 回復コールバック
    private void OnClick_CallbackRecovery()
    {
    }
    #endregion

    #region BP回復ボタン
    /// <summary>
    /// Opens BP recovery; on completion the battle button flow runs, with its usual checks.
    /// </summary>
    private void OnClick_RecoveryButton()
    {
        UIDialogStatusRecovery seekbar = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
        seekbar.Boot(true, OnClick_BattleButton, false);
    }
    #endregion

    #region リーグランクボタン
    private void OnClick_LeagueList()
    {
        RsGUIManager.ReqDialog("Colosseum/UIDialogPVPLeagueList");
    }
    #endregion

    #region 戦績ボタン
    private void OnClick_History()
    {
        RsGUIManager.ReqDialog<UIDialogPVPHistory>("Colosseum/Pvp/UIDialogPVPHistory");
    }
    #endregion

    #region ランキングボタン
    private void OnClick_PVPRanking()
    {
        RsGUIManager.ReqDialog("Colosseum/Pvp/UIDialogPVPRanking");
    }
    #endregion

    #region 闘技Pt獲得履歴ボタン
    /// <summary>
    /// Passes the loaded history list to the dialog, or null when no daily history exists, and
    /// dumps the history to the log.
    /// </summary>
    private void OnClick_PointHistory()
    {
        UIDialog dialog = RsGUIManager.ReqDialog("Colosseum/Pvp/UIDialogPVPPtHistory");
        UIDialogPVPPtHistory listDialog = dialog.GetComponent<UIDialogPVPPtHistory>();
        if (listDialog)
        {
            List<APIResponseBattleTowerDailyHistoryData> history = null;
            if (masterDataManager.Instance.BattleTowerDailyHistory != null)
            {
                history = masterDataManager.Instance.BattleTowerDailyHistory.battleHistory;
                // 中身を確認
                masterDataManager.Instance.BattleTowerDailyHistory.DumpLog();
            }
            listDialog.ListForTableView = history;
        }
    }
    #endregion

    #region エクスカリバー取得ボタン
    private void OnClick_Excalibur()
    {
        // ルーキーリーグ報酬獲得パネル表示
        UIDialogPVPRookieClearReward dialog = RsGUIManager.ReqDialog<UIDialogPVPRookieClearReward>("Colosseum/Pvp/UIDialogPVPRookieClearReward");
        // Passes the current league name label's text and the wins-left text, so
        // labelLeagueNameList needs at least one entry.
        dialog.SetData(labelLeagueNameList[0].text, Label_WinToGetCard.text);
    }
    #endregion

    #region キャンペーンボタン
    private void OnClick_Campaign()
    {
        RsGUIManager.ReqDialog("Colosseum/UIDialogPvpCampaign");
    }
    #endregion

    #region 獲得報酬一覧
    private void OnClick_RewardButton()
    {
        // Opens the reward help page in the web view, with an OK command and a close button.
        UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=PvpReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion

    #region ほげ回
    private void OnClick_WhatsButton()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=WhatsColosseum&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion

    #region ヘルプボタン
    private void OnClick_HelpButton()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=5&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion

    #region バトル攻略ボタン
    private void OnClick_HintButton()
    {
        RsGUIManager.ReqDialog("UIDialogPVPPopUpHint");
    }
    #endregion

    #region リーグBPのみの回復処理
    private void LeagueBPRecovery()
    {
        LogHelper.Log("UIScreenBattleLeague.LeagueBPRecovery()");
        if (BPBar)
        {
            // Refreshes the BP bar after recovery when the bar is assigned.
            BPBar.ReRead();
        }
        Recovered = true;
    }
    #endregion

    #region 戻るボタン
    /// <summary>
    /// Shows the loading barrier and requests the top screen without its logo animation.
    /// ToEnemyListCoroutine also calls this after a promotion timeout.
    /// </summary>
    public override void OnClick_BackButton()
    {
        UIDialogLoadingBarrier.ShowDialog();
        System.Action<UIScreenColosseumTop> setupScreen = (UIScreenColosseumTop _scr) =>
        {
            _scr.IsLogoAnim = false;
        };
        RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, setupScreen);
    }
    #endregion

    #region 下ボタン
    public void OnClick_NextLeagueButton()
    {
        UIDialogPVPRankListDialog dialog = RsGUIManager.ReqDialog<UIDialogPVPRankListDialog>("Colosseum/UIDialogPVPNextLeague");
        // Opens the next league dialog for the current rank.
        dialog.SetData(m_CurrentRankData.Rank, true);
    }
    #endregion

    #region 防具変更
    /// <summary>
    /// Switches the status screen to colosseum mode, marks that it was opened from the battle
    /// league, then opens it.
    /// </summary>
    public void OnClick_EquipButton()
    {
        masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_COLOSSEUM;
        masterDataManager.statusWork.IsFromBattleLeague = true;

        RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus");
    }
    #endregion

    #region 戦績ボタン
    public void OnClick_BattleHistoryButton()
    {
        RsGUIManager.ReqDialog<UIDialogPVPHistory>("Colosseum/Pvp/UIDialogPVPHistory");
    }
    #endregion

    #region 報酬一覧ボタン
    public void OnClick_RewardListyButton()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=PvpReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion

    #region リーグランク帯ボタン
    public void OnClick_LeaguteListButton()
    {
        RsGUIManager.ReqDialog("Colosseum/UIDialogPVPLeagueList");
    }
    #endregion

    #region ランキングボタン
    public void OnClick_RankingButtonUI()
    {
        // While the ranking is closed, a message keyed NOT_OPEN_COLOSSEUM_RANKING is shown instead
        // of the ranking.
        if (m_isRankingClose)
        {
            SimpleMessageData msg = masterDataManager.Instance.GetSimpleMessageForKey("NOT_OPEN_COLOSSEUM_RANKING");

            UIDialogMsg.ShowDialog(string.Empty, msg.Message, UIDialog.CommandType.OK, (x) =>
            {
            });
            return;
        }

        UIDialogCommonRanking ranking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
        // Otherwise the common ranking dialog opens with the PVP personal point ranking type.
        ranking.RankingType = UIDialogCommonRanking.eRankingType.PvpPersonalPt;
    }
    #endregion

    #region 闘技Ptヘルプボタン
    public void OnClick_PtHelpButton()
    {
        UIDialogWebView.ShowDialog("闘技Ptとは", "help/HelpView/?helpId=5&isWebViewLaunch=1&id=section09", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion

    #region バトル攻略ヒントボタン
    public void OnClick_KouryakuHintButton()
    {
        UIDialogWebView.ShowDialog("バトル攻略", "simpleView/Index?page=GuidanceBattle&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion

    #region 本日の最高pt
    bool m_IsDaylyBestWait = false;
    public void OnClick_DaylyBestPoint()
    {
        m_IsDaylyBestWait = true;
    }
    #endregion

    #region デイリー報酬詳細ボタン
    public void OnClick_DailyBonus()
    {
        // Opens the daily reward help in the web view, using the same page parameters as the
        // battle guide button.
        UIDialogWebView.ShowDialog("デイリー報酬", "simpleView/Index?page=GuidanceBattle&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
    #endregion
}
#endregion
