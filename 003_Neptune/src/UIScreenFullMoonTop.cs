/*
 * Drives the top screen of the full-moon event, switching its layout between a normal mode and an
 * extra mode and between the open period and the ended event. OnAwake starts the top API call, and
 * the Init coroutine waits for it before building the screen. Init sets up the period display,
 * effects, floor progress, rewards, banners and guild button, and loads the talk data. OnShow and
 * OnShown then enable the quest buttons and may auto-open the party help or switch to the
 * ended-event display. Click handlers mostly hand off to UIFullMoon, while a small set of
 * coroutines runs the navigator talk and the guild progress dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// フルムーンの画面
/// </summary>
public class UIScreenFullMoonTop : UIScreen
{
    /// <summary>
    /// Loaded only in normal (non-extra) mode and used as the clip texture of moonButtonPanel,
    /// whose clip offset then shows how far the floors have progressed.
    /// </summary>
    private const string MASK_TEX_PATH = "UIParts/FullMoon/FullMoon_Btn_NormalStageDefult_a";

    /// <summary>
    /// ポコシステムパーツ
    /// </summary>
    private UIPartsPocoSystem poco;

    /// <summary>
    /// 戻るパーツ
    /// </summary>
    private UIPartsCommonBack commonBack;

    /// <summary>
    /// 通常発動切り替え
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleMode;

    /// <summary>
    /// オープン期間中トグル
    /// </summary>
    [SerializeField]
    private UICompositeToggle openDayToggle;

    /// <summary>
    /// 開催中の場合、オープン期間パーツ
    /// </summary>
    [SerializeField]
    private UIPartsOpenDay openDay;

    /// <summary>
    /// 開催前の場合、オープン期間パーツ
    /// </summary>
    [SerializeField]
    private UIPartsOpenDay openDayCountDown;

    /// <summary>
    /// カウントダウンタイマー
    /// </summary>
    [SerializeField]
    private UIPartsCountDownTimer countDownTimer;

    /// <summary>
    /// トーク開始ボタンオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject talkButtonObj;

    /// <summary>
    /// フルムーンロゴテクスチャ
    /// </summary>
    [SerializeField]
    private UITexture textureLogo;

    /// <summary>
    /// 背景テクスチャ
    /// </summary>
    [SerializeField]
    private UITexture textureBG;

    /// <summary>
    /// ナビトーク画像
    /// </summary>
    [SerializeField]
    private UIPartsTalkCharaEx talkChara;

    /// <summary>
    /// クエスト切り替え
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleQuest;

    /// <summary>
    /// エクストラ／ノーマル切り替え
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleNowLevel;

    /// <summary>
    /// 現在階層表示ラベル
    /// </summary>
    [SerializeField]
    private UILabel labelFloorNum;

    /// <summary>
    /// 階層クリア報酬表示ラベル
    /// </summary>
    [SerializeField]
    private UILabel labelClearReward;

    /// <summary>
    /// 月ボタンパネル
    /// </summary>
    [SerializeField]
    private UIPanel moonButtonPanel;

    /// <summary>
    /// エクストラループ数表示ラベル
    /// </summary>
    [SerializeField]
    private UILabel labelExtraNum;

    /// <summary>
    /// アロイ発見数表示ラベル
    /// </summary>
    [SerializeField]
    private UILabel labelAlloyNum;

    /// <summary>
    /// 階層報酬の留め具合
    /// </summary>
    [SerializeField]
    private UIPartsFullMoonRewardStatus rewardItemList;

    /// <summary>
    /// ロゴキラ
    /// </summary>
    [SerializeField]
    private GameObject logoShine;

    /// <summary>
    /// ボタンキラ
    /// </summary>
    [SerializeField]
    private GameObject buttonShine;

    /// <summary>
    /// 通常パーティクル
    /// </summary>
    [SerializeField]
    private ParticleActivation normalEffect;

    /// <summary>
    /// エクストラパーティクル
    /// </summary>
    [SerializeField]
    private ParticleActivation extraEffect;

    /// <summary>
    /// ポコシステム用フッター
    /// </summary>
    [SerializeField]
    private UIPanel pocoFooter;

    /// <summary>
    /// ドラッグ有効トグル
    /// </summary>
    [SerializeField]
    private UICompositeToggle dragOnToggle;

    /// <summary>
    /// ドローワーコントロール
    /// </summary>
    [SerializeField]
    private UIDragDrawer dragDrawer;

    /// <summary>
    /// アニメーションコントロール
    /// </summary>
    [SerializeField]
    private AnimationTransformController animController;

    /// <summary>
    /// APバー
    /// </summary>
    [SerializeField]
    private UIPartsAPBar statusAP;

    /// <summary>
    /// ランクステータス
    /// </summary>
    [SerializeField]
    private UIPartsStatusRank statusRank;

    /// <summary>
    /// 盾バナー画像テクスチャ
    /// </summary>
    [SerializeField]
    private UITexture bannerTex;

    /// <summary>
    /// Table系のドラッグドロワーのボタン
    /// </summary>
    [SerializeField]
    private UITable tableDragDrawerBtn;

    /// <summary>
    /// Ed動画ボタンオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject objectEdMovieBtn;

    /// <summary>
    /// ボタンエフェクトリスト
    /// </summary>
    [SerializeField]
    private List<GameObject> objectButtonEffect;

    /// <summary>
    /// レイドバナー画像テクスチャ
    /// </summary>
    [SerializeField]
    private UITexture texture_RaidBanner;

    /// <summary>
    /// レイドバナーを操作するボタン
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleBannerButton;

    /// <summary>
    /// Set to isExtra in Init, so the background variant follows the extra/normal mode.
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleFullmoonBackground;

    /// <summary>
    /// コンテンツのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject Object_totalFullmoon;

    /// <summary>
    /// フルムーン推しのエフェクトオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject objectFullmoonEffect;

    /// <summary>
    /// ボタンリスト
    /// </summary>
    [SerializeField]
    private List<UIButtonTween> buttonQuestList;

    /// <summary>
    /// ギルドメンバー進捗一覧のオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject GuildMemberProgressObject;

    /// <summary>
    /// バナーリスト
    /// </summary>
    private List<APIResponseSystemBannerListData> m_bannerList;

    /// <summary>
    /// 入力した
    /// </summary>
    private bool m_isInput;

    /// <summary>
    /// エクストラ表示判定
    /// </summary>
    private bool isExtra;

    private bool isExtraAppear;

    /// <summary>
    /// Set in Init when the current time is inside the event window and the top-page help has not
    /// yet been shown for this banner. OnShown reads it to start the one-time auto display, and
    /// co_WaitUIAnimation clears it afterwards.
    /// </summary>
    private bool isDispWebview;

    /// <summary>
    /// OP動画ID
    /// </summary>
    private int opMovieId;

    /// <summary>
    /// 戦闘終了動画
    /// </summary>
    private int edMovieId;

    /// <summary>
    /// API取得完了したかどうか
    /// </summary>
    private bool m_isInitApi;

    /// <summary>
    /// API取得でエラーでた
    /// </summary>
    private bool m_isApiError;

    /// <summary>
    /// イベント終了
    /// </summary>
    private bool eventExecEnd;

    /// <summary>
    /// イベント終了後の表示終了
    /// </summary>
    private bool eventDisplayEnd;

    /// <summary>
    /// エンドムービー再生完了したかどうか
    /// </summary>
    private bool isEndMovie;

    //トークのオブジェクトを取得する為の宣言START↓
    [SerializeField]
    private GameObject TalkButton;

    /// <summary>
    /// Faded out while the navigator talk plays and faded back in by EndTalk.
    /// </summary>
    [SerializeField]
    private GameObject TalkHideObj;

    /// <summary>
    /// Passed to TalkManager as the skip button for talks started from the talk button.
    /// </summary>
    [SerializeField]
    private GameObject SkipButton;

    /// <summary>
    /// Registered with TalkManager under the key "NOAH" for both the button talk and the initial
    /// talk.
    /// </summary>
    [SerializeField]
    private UIPartsTalkCharaEx NaviChara;

    /// <summary>
    /// Moved to talkMoveX and scaled to 1.2 when a talk starts, then returned to x 0 and scale 1 by
    /// EndTalk.
    /// </summary>
    [SerializeField]
    private GameObject TalkStartObj;

    /// <summary>
    /// Local x that TalkStartObj tweens to when a talk starts.
    /// </summary>
    [SerializeField]
    private float talkMoveX;

    /// <summary>
    /// Tween duration for the talk start and end motion. StartTalk waits this plus 0.1 seconds,
    /// which is 0.4 seconds with the default.
    /// </summary>
    [SerializeField]
    private float talkMoveTime = 0.3f;
    //トークのオブジェクトを取得する為の宣言END↑

    protected override void OnAwake()
    {
        // The API call starts here so that Init can wait for it. The success and error callbacks
        // only set flags that Init polls.
        base.OnAwake();

        // Reset before the call so that Init cannot see a result left over from an earlier
        // request.
        m_isInitApi = false;
        m_isApiError = false;
        APIAgent.Instance.AccessFullMoonTop(
            (_res) =>
            {
                // Both callbacks mark the request as finished, so Init's wait loop ends whether
                // the call succeeds or fails.
                m_isInitApi = true;
                m_isApiError = false;
            },
            (_error) =>
            {
                m_isInitApi = true;
                m_isApiError = true;
            });
    }
    /// <summary>
    /// UIの初期化を行います
    /// </summary>
    protected override IEnumerator Init()
    {
        // Polls once per frame until one of the OnAwake callbacks has run. Nothing else sets this
        // flag, so Init relies on OnAwake having started the request.
        while (!m_isInitApi)
        {
            yield return null;
        }

        // On API failure the screen reports failed initialisation and builds nothing else.
        if (m_isApiError)
        {
            InitFailed();
            yield break;
        }

        if (this.toggleMode)
        {
            // Restores the saved background mode index from the simple-number store under
            // "FULLMOON_BG_MODE".
            this.toggleMode.indexValue = UISupporter.GetSimpleNumberInt("FULLMOON_BG_MODE");
        }

        // Falls back to the tapped banner when no full-moon banner is stored. Later steps read
        // BannerData_FullMoon.
        if(masterDataManager.eventWork.BannerData_FullMoon == null)
        {
            masterDataManager.eventWork.BannerData_FullMoon = masterDataManager.eventWork.TapBannerData;
        }

        // 自動再生
        if (RsSingleton<UISupporter>.Instance.CheckPlayEventMovie())
        {
            // When the event movie should auto-play, the opening is recorded as played for the
            // tapped banner, and initialisation ends. The fade to black keeps the screen from
            // looking frozen.
            RsSingleton<SaveDataManager>.Instance.SetAlreadyPlayOpeningFlag(masterDataManager.eventWork.TapBannerId, true);
            InitFailed();
            RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL);// 画面が止まったら怖いので、初期化していないのにフェードアウトです
            yield break;
        }

        // v2動画取得
        EventLocalMovieData localMovieData = null;

        if(masterDataManager.eventWork.BannerData_FullMoon != null)
        {
            // Looks up movie data whose id equals the banner's displayData1. When none is found,
            // the fixed ids below are used.
            localMovieData = masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.EventLocalMovieId == masterDataManager.eventWork.BannerData_FullMoon.displayData1);
        }

        if (localMovieData != null)
        {
            opMovieId = localMovieData.OpId1st;
            edMovieId = localMovieData.EdId;
        }
        else
        {
            // v2はあるはずだけど、v1の番号を入れておく
            opMovieId = 40001;
            edMovieId = 40002;
        }

        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM036, 1f,true,1);

        //ボタン押せない状態にしておく
        foreach(UIButtonTween btnTween in this.buttonQuestList)
        {
            // Quest buttons stay disabled until the show animation's callback set in OnShow turns
            // them back on. If animController is null, nothing in this file re-enables them.
            UISupporter.SetEnableButtonTween(btnTween, false);
        }

        // Cached here and read by the toggles, effects and SetEffect. OnClick_GetFullMoon asks
        // UIFullMoon again instead of using this cache.
        isExtra = UIFullMoon.IsExtraStage();
        isExtraAppear = UIFullMoon.IsExtraAppear();

        // The poco parts and the back parts are both created under pocoFooter.
        poco = UIPartsPocoSystem.Create(pocoFooter, true);
        commonBack = UIPartsCommonBack.Create(pocoFooter, false);
        // Presses the back button for "UIScreenLoginBonus" with value 1.
        commonBack.ForceSetButton("UIScreenLoginBonus", 1);

        // 終了時に遷移するパスは必ずホームに
        UISupporter.EventEndTimeOutCallback = null;

        // もし、まだ見たことがなくて、開催期間内なら自動で表示する
        isDispWebview = false;
        DateTime nowTime = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
        // The web-view help is queued only when the current time is inside the start–end window
        // and this banner's shown flag is still unset. co_WaitUIAnimation later sets the flag, so
        // the help appears once per banner.
        if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, UIFullMoon.GetStartDateStr(), UIFullMoon.GetEndDateStr())
            && !RsSingleton<SaveDataManager>.Instance.GetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_FullMoon.bannerId)
            )
        {
            isDispWebview = true;
        }

        // プレオープンはグレー、オープン中は開催期間、過ぎたらグレー＋終了
        DateTime startDate = UIFullMoon.GetStartDate();
        DateTime endDate = UIFullMoon.GetEndDate();

        var nowDate = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
        TimeSpan endSpan = endDate - nowDate;

        // Uses only the whole-day part of the remaining time span to choose between the countdown
        // layout and the plain period layout.
        bool isOpenDay = (endSpan.Days <= 0);

        // オープン期間かどうか
        this.openDayToggle.booleanValue = isOpenDay;

        if (isOpenDay)
        {
            // オープン期間表示
            this.openDayCountDown.SetData(startDate, endDate);

            if (this.countDownTimer)
            {
                this.countDownTimer.SetEndTime(endDate);
            }

            // When the countdown ends, OnFinishEventExec sets eventExecEnd. From then on quest
            // clicks and OnShown switch to the ended-event display.
            this.countDownTimer.CountdownFinishCallback = OnFinishEventExec;
        }
        else
        {
            // オープン期間以外はボタン制御のみかしら
            this.openDay.SetData(startDate, endDate);
        }

        // トークロード
        yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_fullmoon_fukidashi"));

        // Quest toggle index 1 is extra and 0 is normal. ShowUIEventEnd later sets it to 4 for the
        // ended state.
        this.toggleQuest.SetIndexValue(isExtra ? 1 : 0);

        this.toggleNowLevel.SetBooleanValue(isExtra);

        this.normalEffect.SetActivate(!isExtra);
        this.extraEffect.SetActivate(isExtra);

        UIFullMoon.SetReward(rewardItemList);
        this.statusAP.ReRead();
        this.statusRank.UpdateStatusRank();

        if (masterDataManager.Instance.UserRaidbossList != null && masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData != null)
        {
            // Loads the banner for the active rare raid boss asynchronously, so the material is
            // assigned whenever the load finishes. Without progress data the banner is hidden.
            RsSingleton<RsAssetManager>.Instance.LoadEventRaidBannerAsync(masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData.raidbossId, (x) =>
            {
                this.texture_RaidBanner.material = x;
            });
        }
        else
        {
            this.texture_RaidBanner.gameObject.SetActive(false);
        }

        // The raid banner button shows only in normal mode, and the alternate background shows
        // only in extra mode.
        this.toggleBannerButton.SetBooleanValue(!isExtra);
        this.toggleFullmoonBackground.SetBooleanValue(isExtra);

        yield return null;

        if (!isExtra)
        {
            // 背景用テクスチャロード
            yield return RsSingleton<RsAssetManager>.Instance.LoadAsync(MASK_TEX_PATH, (x) =>
            {
                // The Unity object bool test rejects both a failed cast and a null or destroyed
                // asset.
                if (x as Texture2D)
                {
                    this.moonButtonPanel.clipTexture = (x as Texture2D);
                }
            });

            yield return null;
        }

        // 月の現在値を更新
        int floor = UIFullMoon.FloorCount;
        // Fraction of floors cleared, mapped linearly to a clip x offset from 0 to -200. For
        // example, floor 5 of 10 gives 0.5 and an offset of -100. Mathf.Lerp clamps the fraction,
        // so a floor above the maximum stays at -200.
        float per = (float)floor / (float)(UIFullMoon.MaxFloor());
        this.moonButtonPanel.clipOffset = new Vector2(Mathf.Lerp(0, -200, per), 0);
        // Refresh applies the new clip offset to the panel.
        this.moonButtonPanel.Refresh();

        // 現在階層クリア時報酬を取得し表示
        ExtendRewardData reward = UIFullMoon.GetQuestClearReward();

        // The floor number is shown in both branches. Only the reward text differs: "なし" when
        // there is no reward, otherwise the title of the item found through the reward's
        // AssetValue.
        if (reward == null)
        {
            labelFloorNum.text = string.Empty + floor;
            labelClearReward.text = floor.ToString() + "階クリア報酬 なし";
        }
        else
        {
            var date = masterDataManager.Instance.GetItemData(reward.AssetValue);
            labelFloorNum.text = string.Empty + floor;
            labelClearReward.text = floor.ToString() + "階クリア報酬 " + date.ItemTitle;
        }

        // Hidden first and shown again only in extra mode, where the loop count and alloy count
        // labels are filled.
        this.Object_totalFullmoon.SetActive(false);

        if (isExtra)
        {
            labelExtraNum.text = string.Empty + UIFullMoon.ExtraLoopCount();
            labelAlloyNum.text = string.Empty + UIFullMoon.AlloyFindCount();
            Object_totalFullmoon.SetActive(true);
        }

        // The drawer button table is repositioned after the labels and objects above have changed.
        this.tableDragDrawerBtn.Reposition();

        if (masterDataManager.Instance.UserWorldQuestMovieList == null)
        {
            // Fetches the movie list only when none is cached. The error callback does nothing, so
            // the lookup below still guards against a null list.
            yield return APIAgent.Instance.Access<uWorldQuestMovieList>(
            new APIRequestFullMoonMovieList(),
            (_res) => 
            {
                masterDataManager.Instance.UserWorldQuestMovieList.DumpLog();
            },
            (_error) => 
            {
                // エラー
                // 起動ワードがあっていれば、ここに入ることはない
            });
        }

        // Looks up the entry with worldMovieId 10120. If it has been watched, the drawer table is
        // repositioned again.
        uWorldMovieListData worldSetData = masterDataManager.Instance.UserWorldQuestMovieList == null ? null : masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10120);

        if (worldSetData != null && worldSetData.watchedFlg)
        {
            tableDragDrawerBtn.Reposition();
        }

        // When the user has no team data, the guild progress button is drawn in grayscale and
        // disabled. co_GuildMemberProgress applies the same treatment if the team is still missing
        // after its refresh.
        if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
        {
            if (this.GuildMemberProgressObject != null)
            {
                UITexture texture = this.GuildMemberProgressObject.GetComponent<UITexture>();
                UIButtonTween btnTween = this.GuildMemberProgressObject.GetComponent<UIButtonTween>();

                if (texture != null)
                {
                    texture.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
                }

                if (btnTween != null)
                {
                    UISupporter.SetEnableButtonTween(btnTween, false);
                }
                
            }
        }

        // トークロード
        yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_smith_001"));
    }

    protected override void OnShow()
    {
        base.OnShow();

        if (animController != null)
        {
            // Starts the show animation. The callback set next re-enables the quest buttons that
            // Init disabled.
            animController.AnimationSequence();
            animController.Callback = () =>
            {
                foreach (var buttonTween in this.buttonQuestList)
                {
                    UISupporter.SetEnableButtonTween(buttonTween, true);
                }
            };
        }
    }

    protected override void OnShown()
    {
        base.OnShown();

        // eventExecEnd is only set by the countdown callback. When it is set, the screen goes
        // straight to the ended-event display.
        if (!eventExecEnd)
        {
            // オープン期間以降
            if (isDispWebview)
            {
                // Auto play runs while co_WaitUIAnimation waits. The coroutine ends it after
                // opening the party help.
                RsSingleton<UISupporter>.Instance.StartAutoPlay();
                RsUtil.StartCoroutineSafe(this, "co_WaitUIAnimation");
            }

            // エンド画面を見ていない
            if (RsSingleton<SaveDataManager>.Instance.localSaveData.isFullMoonEnd)
            {
                RsSingleton<SaveDataManager>.Instance.localSaveData.isFullMoonEnd = false;
                RsSingleton<SaveDataManager>.Instance.Save();
            }
        }
        else
        {
            ShowUIEventEnd();
        }
    }

    private IEnumerator co_WaitUIAnimation()
    {
        // Waits a fixed 2 seconds before opening the help. The shown flag is then stored for the
        // current banner and saved, so the help does not open again for it.
        yield return new WaitForSeconds(2);
        OnClick_FullMoonPartyHelp();
        RsSingleton<SaveDataManager>.Instance.SetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_FullMoon.bannerId, true);
        RsSingleton<SaveDataManager>.Instance.Save();
        isDispWebview = false;
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
    
    /// <summary>
    /// Hides the talk button, raid banner button, reward list, full-moon effect, button shine and
    /// raid banner. It then switches the period toggle off and the quest toggle to index 4, and
    /// shows the plain period.
    /// </summary>
    private void ShowUIEventEnd()
    {
        this.talkButtonObj.gameObject.SetActive(false);
        this.toggleBannerButton.gameObject.SetActive(false);
        this.rewardItemList.gameObject.SetActive(false);
        this.objectFullmoonEffect.SetActive(false);
        this.buttonShine.SetActive(false);
        this.texture_RaidBanner.gameObject.SetActive(false);

        this.openDayToggle.SetBooleanValue(false);
        toggleQuest.indexValue = 4;

        DateTime startDate = UIFullMoon.GetStartDate();
        DateTime endDate = UIFullMoon.GetEndDate();

        this.openDay.SetData(startDate, endDate);
    }

    /// <summary>
    /// ロゴの周りのキラキラエフェクトのオンオフ<br />
    /// ボタンエフェクトとパーティクルもオンオフいたす
    /// </summary>
    public void SetEffect(bool flg)
    {
        // When turned on, the shine and particles follow the cached mode: the button shine and
        // normal particles in normal mode, and the extra particles in extra mode. When turned off,
        // all of them are hidden. The help and reward dialogs call this around their display.
        if (flg)
        {
            this.logoShine.SetActive(true);
            this.buttonShine.SetActive(!isExtra);

            this.normalEffect.SetActivate(!isExtra);
            this.extraEffect.SetActivate(isExtra);
        }
        else
        {
            this.logoShine.SetActive(false);
            this.buttonShine.SetActive(false);

            this.normalEffect.SetActivate(false);
            this.extraEffect.SetActivate(false);
        }
    }

    /// <summary>
    /// イベントが終了になった時の走る処理
    /// </summary>
    private void OnFinishEventExec()
    {
        // Only sets the flag. The screen changes later, when OnShown or OnClick_Quest reads it.
        if (!this.eventExecEnd)
        {
            this.eventExecEnd = true;
        }
    }

    /// <summary>
    /// イベント終了になって、その後、表示民演出を再生する
    /// </summary>
    private void OnFinishEventDisplay()
    {
        if (!eventDisplayEnd)
        {
            this.eventDisplayEnd = true;
        }
    }

    /// <summary>
    /// フルムーンのギルドメンバー進捗一覧を取得し表示する
    /// APIでチーム情報と进捗状況を取得する
    /// </summary>
    private IEnumerator co_GuildMemberProgress()
    {
        // Refreshes team info with empty callbacks, then re-checks masterDataManager for team
        // data. When there is no team, the button is grayed and left disabled, a dialog is shown,
        // and the coroutine ends.
        APIRequestTeamInfo _req = new APIRequestTeamInfo();
        yield return APIAgent.Instance.Access<uTeamInfo>(_req, (res) => { return; }, (_error) => { }, null, false, false, false, false, -1, -1, 0f, false);
        if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
        {
            if (this.GuildMemberProgressObject != null)
            {
                UITexture texture = this.GuildMemberProgressObject.GetComponent<UITexture>();
                UIButtonTween btnTween = this.GuildMemberProgressObject.GetComponent<UIButtonTween>();

                if (texture != null)
                {
                    texture.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
                }

                if (btnTween != null)
                {
                    UISupporter.SetEnableButtonTween(btnTween, false);
                }
            }

            UIDialogMsg.ShowDialog(string.Empty, "ギルドに所属していません", UIDialog.CommandType.OK, (_idx) => { return; });
            yield break;
        }

        APIRequestTeamEventProgressList request = new APIRequestTeamEventProgressList();
        // Requests progress for the first world in FullMoonQuestList. OnClick_GuildMemberProgress
        // checks beforehand that this list has at least one entry.
        request.worldId = masterDataManager.Instance.FullMoonQuestList.worldList[0].worldId;
        yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request, (res) =>
        {
            // On success, opens the guild member status dialog for the full-moon quest type and
            // re-enables the button. The error callback is empty, so after a failure the button
            // stays disabled.
            UIDialogEventGuildMemberStatus _dialog = RsGUIManager.ReqDialog<UIDialogEventGuildMemberStatus>("UIDialogEventGuildMemberStatus");
            _dialog.SetView(BattleManager.QUEST_TYPE.FULLMOON);

            UIButtonTween btnTween = this.GuildMemberProgressObject.GetComponent<UIButtonTween>();

            if (btnTween != null)
            {
                UISupporter.SetEnableButtonTween(btnTween, true);
            }
        },
            (_error) =>
            {
        });
    }

    /// <summary>
    /// フルムーンのヘルプ表示<br />
    /// </summary>
    private void OnClick_Help()
    {
        // Effects are turned off while the help dialog is open and turned back on by its hide
        // event.
        this.SetEffect(false);

        UIDialog dialog = UIFullMoon.OnClick_Help();

        dialog.OnHideE += () => {
            this.SetEffect(true);
        };
    }

    /// <summary>
    /// クエスト遷移ボタンクリック時の処理
    /// </summary>
    private void OnClick_Quest()
    {
        // Before the event ends, this opens the quest screen. Afterwards it shows an ended dialog,
        // whose OK sets isEndMovie, and switches the screen to the ended layout.
        if (!eventExecEnd)
        {
            RsGUIManager.ReqScreen<UIScreenFullMoonQuest>("Fullmoon/UIScreenFullMoonQuest", true, false, false, null);
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。",
            UIDialog.CommandType.OK,
            (int x) =>
            {
                if (!isEndMovie)
                {
                    isEndMovie = true;
                }
            });

            ShowUIEventEnd();
        }
    }

    /// <summary>
    /// 通常発動用クエスト遷移ボタンクリック時の処理
    /// </summary>
    private void OnClick_NormalQuest()
    {
        // Opens the world select dialog. When the dialog is created, the animator's EndTakeName is
        // cleared.
        RsGUIManager.ShowBarrier(false);
        var dialog = RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect");
        if (dialog != null)
        {
            RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
        }
    }

    /// <summary>
    /// 戻るボタンを押した時の挙動を制御
    /// </summary>
    public override void OnClick_BackButton()
    {
        // Goes to the my page screen rather than to the previous screen.
        UISupporter.ReqScreenMyPage();
    }

    /// <summary>
    /// レアレイドバナーボタンクリック
    /// </summary>
    public void OnClick_RaidBanner()
    {
        //ヘルプ（Webview表示）
        UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=RareRaidbossTop&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    /// <summary>
    /// ギルドメンバー進捗状況ボタンクリック
    /// </summary>
    public void OnClick_GuildMemberProgress()
    {
        // Returns without doing anything when there is no quest list, when the world list is
        // empty, or when there is no team data. These checks protect the worldList[0] access in
        // the coroutine.
        if (masterDataManager.Instance.FullMoonQuestList == null)
        {
            return;
        }
        if (masterDataManager.Instance.FullMoonQuestList.worldList == null || masterDataManager.Instance.FullMoonQuestList.worldList.Count <= 0)
        {
            return;
        }

        if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
        {
            return;
        }

        UIButtonTween btnTween = this.GuildMemberProgressObject.GetComponent<UIButtonTween>();

        if (btnTween != null)
        {
            // Disables the button before starting the coroutine, so repeated taps cannot start a
            // second request while one is running.
            UISupporter.SetEnableButtonTween(btnTween, false);
        }

        RsUtil.StartCoroutineSafe(this, co_GuildMemberProgress());
    }

    /// <summary>
    /// 下へドラッグを有効にするボタンを押した時の挙動
    /// </summary>
    private void OnClick_EnableDrag()
    {
        this.dragDrawer.Opened = true;
    }

    /// <summary>
    /// ドラッグが終わった時の挙動
    /// </summary>
    private void OnCompleteDrag()
    {
        // Flips the drag toggle each time a drag completes, so the toggle alternates between the
        // open and closed drawer buttons.
        this.dragOnToggle.booleanValue = !this.dragOnToggle.booleanValue;
    }

    /// <summary>
    /// 上へドラッグを有効にするボタンを押した時の挙動
    /// </summary>
    private void OnClick_DisableDrag()
    {
        this.dragDrawer.Opened = false;
    }

    /// <summary>
    /// フルムーンのクリア報酬で何かダイアログ出す
    /// </summary>
    private void OnClick_GetFullMoon()
    {
        // Asks UIFullMoon for the current mode at click time. In extra mode it opens the total
        // reward, otherwise the clear reward list.
        if (UIFullMoon.IsExtraStage())
        {
            UIFullMoon.OnClick_FullMoonTotalGet();
        }
        else
        {
            UIFullMoon.OnClick_ClearRewardList();
        }
    }

    /// <summary>
    /// 報酬確認ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_ClearRewardList()
    {
        // Same effect handling as OnClick_Help: effects stay off until the reward dialog is
        // hidden.
        this.SetEffect(false);

        UIDialog dialog = UIFullMoon.OnClick_ClearRewardList();
        dialog.OnHideE += () => {
            this.SetEffect(true);
        };
    }

    /// <summary>
    /// パーティー編成説明ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_FullMoonPartyHelp()
    {
        UIFullMoon.OnClick_FullMoonPartyHelp();
    }

    /// <summary>
    /// エクストラステージの説明ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_ExtraStageHelp()
    {
        UIFullMoon.OnClick_ExtraStageHelp();
    }

    /// <summary>
    /// エクストラステージの累計報酬ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_FullMoonTotalGet()
    {
        UIFullMoon.OnClick_FullMoonTotalGet();
    }

    /// <summary>
    /// アロイマイン説明ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_AlloyMineHelp()
    {
        UIFullMoon.OnClick_AlloyMineHelp();
    }

    /// <summary>
    /// アロイマインの累計報酬ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_AlloyMineTotalGet()
    {
        UIFullMoon.OnClick_AlloyMineTotalGet();
    }

    /// <summary>
    /// 通常階層のクリア報酬ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_NormalClearReward()
    {
        UIFullMoon.OnClick_NormalClearReward();
    }

    /// <summary>
    /// スタート動画ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_OPMovie()
    {
        // Uses the movie ids chosen in Init, which are either from the local movie data or the
        // fixed fallback values.
        UIFullMoon.OnClick_OPMovie(opMovieId);
    }

    /// <summary>
    /// エンド動画ボタンを押した場合の挙動
    /// </summary>
    private void OnClick_EDMovie()
    {
        UIFullMoon.OnClick_EDMovie(edMovieId);
    }

    /// <summary>
    /// バナーボタンクリック時
    /// </summary>
    private void OnClick_BannerButton(int _val, string webViewPath)
    {
        // A redirect id of 0 is replaced with 1491 before the transition.
        if (_val == 0)
        {
            _val = 1491;
        }

        // m_isInput is set on the first click and never cleared in this class, so any later banner
        // click on this screen is ignored.
        if (m_isInput)
        {
            return;
        }

        this.m_isInput = true;

        TimelineManager.ReqTransitionFromIdOrWebViewPath(_val, null, webViewPath);
    }

    /// <summary>
    /// API成功
    /// </summary>
    private void cbSuccessForAPI()
    {
        // Goes through the system banner list and picks the first banner whose display window
        // contains DateTime.Now, the device's local time. DateTime.Parse throws if a time string
        // cannot be parsed.
        APIResponseSystemBannerList _res = masterDataManager.Instance.SystemBannerList;
        this.m_bannerList = _res.bannerList;
        foreach (APIResponseSystemBannerListData _banner in m_bannerList)
        {
            DateTime startDateTime = DateTime.Parse(_banner.displayStartTime);
            DateTime endDateTime = DateTime.Parse(_banner.displayEndTime);

            if (startDateTime <= DateTime.Now && endDateTime > DateTime.Now)
            {
                this.bannerTex.gameObject.SetActive(true);
                // The event id is zero-padded to three digits for the image lookup, so 7 becomes
                // "007". The material is assigned when the load completes.
                RsSingleton<RsAssetManager>.Instance.LoadQuestEventBannerImageMatAsync(string.Format("{0:D3}", _banner.eventId), (_m) =>
                {
                    this.bannerTex.material = _m;
                });

                // バナーリンクを追加
                UIButtonTween btn = this.bannerTex.GetComponent<UIButtonTween>();
                // Adds a click delegate by method name that passes the banner's redirect id and
                // web-view path to OnClick_BannerButton. The break limits this to one banner.
                btn.CallbackOnClick.Add(new EventDelegate(this, "OnClick_BannerButton", _banner.redirectId, _banner.webViewPath));
                break;
            }
        }
        LogHelper.Log(">@>@>@>@> total : " + m_bannerList.Count);
    }

    //ナビトーク用メソッドSTART　↓
    /// <summary>
    /// トーク開始時の演出を開始する
    /// </summary>
    private void OnClick_Talk()
    {
        // The talk key "START" is used only after the start tween in StartTalk has finished.
        RsUtil.StartCoroutineSafe(this, StartTalk(() => {
            StartTalkInitEnd("START");
        }));
    }
    /// <summary>
    /// トーク開始時の演出
    /// <para>Callback→トーク開始演出終了時に呼び出すメソッド</para>
    /// </summary>
    private IEnumerator StartTalk(System.Action Callback)
    {
        // Blocks footer input and closes any open talk before the start tween begins. EndTalk
        // later lifts the block.
        UIFaceFooter.Instance.SetGuardCollider(true);
        RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
        RsSingleton<TalkManager>.Instance.CloseTalk();
        if (TalkHideObj != null) { TweenAlpha.Begin(TalkHideObj, 0.2f, 0f); }
        iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCirc));
        iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCirc));
        // Waits for the tween duration plus 0.1 seconds, so the talk opens only after TalkStartObj
        // has stopped moving.
        yield return new WaitForSeconds(talkMoveTime + 0.1f);
        if (Callback != null) { Callback(); }
    }
    /// <summary>
    /// トーク開始時の演出終了→トーク開始
    /// </summary>
    private void StartTalkInitEnd(string TalkKey)
    {
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();
        // Uses the same talk master name that Init loaded. The end callback runs EndTalk to undo
        // the start motion.
        RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_fullmoon_fukidashi");
        RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
        RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);
        RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (Action<int>)((x) => { EndTalk(); }), TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET);
    }
    private void EndTalk()
    {
        // Mirrors StartTalk: fades TalkHideObj back in, returns TalkStartObj to x 0 and scale 1,
        // and releases the footer guard.
        if (TalkHideObj != null) { TweenAlpha.Begin(TalkHideObj, 0.2f, 1f); }
        float moveX = 0f;
        iTween.MoveTo(TalkStartObj, iTween.Hash("x", moveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCirc));
        iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutCirc));
        UIFaceFooter.Instance.SetGuardCollider(false);
    }



    /// <summary>
    /// 初期化用トークが起動するか判定<br />
    /// 現在起動予定なしの為、処理も未記入
    /// </summary>
    private bool CheckBootEventTalk(bool Boot = false)
    {
        bool isLogin = false;

        return isLogin;
    }

    /// <summary>
    /// 初期化用トークを起きます
    /// </summary>
    private void InitTalk()
    {
        if (!isBacked)
        {//戻ってきたときに起動させない
            // Random.Range with integer bounds returns 0 to 3, so the key is one of INIT_1 to
            // INIT_4.
            int rnd = UnityEngine.Random.Range(0, 4);
            string TalkKey = "INIT_" + (rnd + 1);

            RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
            RsSingleton<TalkManager>.Instance.CloseTalk();
            RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_fullmoon_fukidashi");
            RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
            RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
            RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
            // TalkButton stays hidden until the talk's end callback shows it again.
            TalkButton.SetActive(false);    //パララックス対策としてトーク開く時にボタンを押せないようにする
            RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, delegate (int x) { TalkButton.SetActive(true); }, TalkCommand.POSITION.SMITH, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true);
            //ユーザートーク終了後、ボタンタップ時だけトーク再度出現させたいので全コライダー無効化
            RsSingleton<TalkManager>.Instance.DisableAllColisiton();
        }
        else { LogHelper.Log("========isBacked:"); }
    }
    //ナビトーク用メソッドEND　↑


}
