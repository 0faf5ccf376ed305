/*
 * Runs a gacha screen: it loads the marquee and server time, shows crystal balances and per-draw
 * prices, then plays a draw and walks the player through the result dialogs before rebuilding the
 * view. A button press stores playGachaThemeId and hands the draw count to the abstract OnClick.
 * DoGacha fills masterDataManager.AnimationGachaData and sends the play request bundle. On
 * success, UISupporter plays the animation and calls ShowResult when it ends. ShowResultCoroutine
 * fades back, shows the rare-result, avatar/orb and first-kira dialogs in turn, then AfterResult
 * restarts SetView. The shared isShowDialog flag makes the theme-expiry handler wait for any open
 * dialog, and button_called stops double taps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public abstract partial class UIScreenGachaBase : UIScreen
{
    //! 召喚ボタンの状態 (the button toggle's index: a 10-draw, or on to the next step)
    public enum GachaState { TENTIMES = 0, NEXT = 1 }

    /// <summary>
    /// Root of the screen's visible content. SetView activates it without a null check, so it must
    /// be assigned. HideObject deactivates it before a draw.
    /// </summary>
    [SerializeField]
    protected GameObject TopObject;
    /// <summary>
    /// Theme on display, read for price lookups, the menu and the result dialog. The m_ property
    /// reads and writes this same field.
    /// </summary>
    protected int gachaThemeId = 0;
    protected int m_gachaThemeId
    {
        get
        {
            return this.gachaThemeId;
        }
        set
        {
            this.gachaThemeId = value;
        }
    }

    /// <summary>
    /// Theme id taken when a draw button is pressed. The play request sends this value, while
    /// AnimationGachaData is filled from gachaThemeId.
    /// </summary>
    protected int playGachaThemeId = 0;
    protected int sceneId = 0;
    /// <summary>
    /// Draw count for the multi button. The multi price labels are the per-draw price times this
    /// count, and it is also passed to the menu dialog.
    /// </summary>
    protected int multiCount = 10;

    [SerializeField]
    protected UICanvasWidgetBase canvas = null;
    [SerializeField]
    protected AnimationTransformController AnimController = null;
    [SerializeField]
    protected AnimationTransformController AnimControllerSchedule = null;

    [SerializeField]
    protected UIPanel Panel_Footer = null;
    [SerializeField]
    protected UILabel labelRedCystalNum = null;
    [SerializeField]
    protected UILabel labelBlueCystalNum = null;


    protected int gachaTryNum = 0;
    protected int m_gachaTryNum
    {
        get
        {
            return this.gachaTryNum;
        }
        set
        {
            this.gachaTryNum = value;
        }
    }

    /// <summary>
    /// Blue per-draw price set by SetCommonGachaBtn. It is -1 when the blue price row is missing or
    /// has DeleteFlg set.
    /// </summary>
    protected int crystalFreeNum = 0;
    protected int m_CrystalFreeNum
    {
        get
        {
            return this.crystalFreeNum;
        }
        set
        {
            this.crystalFreeNum = value;
        }
    }

    /// <summary>
    /// Red per-draw price set by SetCommonGachaBtn. It is -1 when the red price row is missing or
    /// has DeleteFlg set.
    /// </summary>
    protected int crystalNum = 0;
    protected int m_CrystalNum
    {
        get
        {
            return this.crystalNum;
        }
        set
        {
            this.crystalNum = value;
        }
    }


    /// <summary>
    /// Set by IsCalledButton. It is cleared again by a dialog's close callback, or at once when the
    /// dialog could not be created.
    /// </summary>
    protected bool button_called = false;      // ボタン2度押し防止
    /// <summary>
    /// Set to true by CallbackSuccessApi and reset to false by SetInitScreen, so it shows whether
    /// the initial request batch has finished.
    /// </summary>
    protected bool isAPIFinish = false;         // API通信終了フラグ

    protected UIPartsPocoSystem pocoBtn = null;
    protected UIPartsCommonBack backBtn = null;

    [SerializeField]
    protected UIPartsGachaTimer stateTimer = null;
    [SerializeField]
    protected UICompositeToggle toggleTimer = null;

    [SerializeField]
    protected UIScrollStringFont marquee = null;
    /// <summary>
    /// StartMarquee feeds this list to the marquee only when the marquee has no text yet.
    /// </summary>
    protected List<string> marqueeTextList;
    protected APIRequestUserMarquee.CATEGORY marqueeId = APIRequestUserMarquee.CATEGORY.GACHA_RARE;
    /// <summary>
    /// The setter swaps in a new one-entry list. The getter returns that entry, or null when
    /// nothing has been set.
    /// </summary>
    protected string DefaultMarquee
    {
        get
        {
            if (this.marqueeTextList == null)
            {
                return null;
            }
            return this.marqueeTextList[0];
        }
        set
        {
            this.marqueeTextList = new List<string>();
            this.marqueeTextList.Add(value);
        }
    }

    /// <summary>
    /// Each entry counts as main or special according to DisplayData2 of its master theme row: 0
    /// means main, 1 means special.
    /// </summary>
    public List<APIResponseGachaTheme> gachaThemes;
    /// <summary>
    /// The setter and getter are not symmetric. Assigning appends to gachaThemes, but reading
    /// returns MainGachaTheme. If a special theme is assigned first and a main one second, reading
    /// gives back the main one.
    /// </summary>
    public APIResponseGachaTheme gachaTheme
    {
        get
        {
            return MainGachaTheme;
        }
        set
        {
            if (this.gachaThemes == null)
            {
                this.gachaThemes = new List<APIResponseGachaTheme>();
            }
            this.gachaThemes.Add(value);
        }
    }

    public APIResponseGachaTheme MainGachaTheme
    {
        get
        {
            if (this.gachaThemes == null || this.gachaThemes.Count == 0)
                return null;

            // Find returns the first theme whose master row has DisplayData2 == 0, or null when
            // none matches.
            return this.gachaThemes.Find(x =>
            {
                var gt = masterDataManager.Instance.GetGachaThemeData(x.gachaThemeId);
                return gt.DisplayData2 == 0;
            });
        }
    }

    public APIResponseGachaTheme SpecialGachaTheme
    {
        get
        {
            if (this.gachaThemes == null || this.gachaThemes.Count == 0)
                return null;

            // Same search as MainGachaTheme but for DisplayData2 == 1. It returns null when there
            // is no special theme.
            return this.gachaThemes.Find(x =>
            {
                var gt = masterDataManager.Instance.GetGachaThemeData(x.gachaThemeId);
                return gt.DisplayData2 == 1;
            });
        }
    }
    public int categorySubId = 0;


    /// <summary>
    /// Set by CheckSsrReview after a result and consumed by ShowSsrReview in the next
    /// SetViewCoroutine run.
    /// </summary>
    protected bool isShowDialogReview = false;
    /// <summary>
    /// True while the view is being set up or while a dialog, the shop or a draw is in progress.
    /// CoroutineExecEnd waits until it turns false before it shows the expiry message.
    /// </summary>
    protected bool isShowDialog = false;
    protected UIDialog showDialog = null;
    /// <summary>
    /// Set when the theme's end time fires. While it is set, DoGacha closes showDialog instead of
    /// drawing. It is cleared when the expiry message is confirmed.
    /// </summary>
    protected bool isExecEnd = false;
    /// <summary>
    /// Read once by ShowFirstWebView and then set to false, so the news view opens only the first
    /// time.
    /// </summary>
    public bool isFirst = false;

    [SerializeField]
    private Coroutine coroutineExecEnd = null;

    [SerializeField]
    protected UIWidget partsCommonBtn = null;
    [SerializeField]
    protected UICompositeToggle toggleCrystal = null;
    /// <summary>
    /// Repositioned by SetCommonGachaBtn when it hides the single or the multi button.
    /// </summary>
    [SerializeField]
    protected UITable tableBtn = null;                  // コンポーネント部品テーブル
    [SerializeField]
    protected UIWidget btnSingle = null;                // 単発ボタンコンポーネント部品
    [SerializeField]
    protected UILabel labelSingle_Red = null;
    [SerializeField]
    protected UILabel labelSingle_Blue = null;
    [SerializeField]
    protected UILabel labelSingle_RedOnly = null;

    [SerializeField]
    protected UIWidget btnMulti = null;                 // 複数ボタンコンポーネント部品 
    [SerializeField]
    protected UILabel labelMulti_Red = null;
    [SerializeField]
    protected UILabel labelMulti_Blue = null;
    [SerializeField]
    protected UILabel labelMulti_RedOnly = null;

    /// <summary>
    /// Gets the draw count: 1 from the single button, multiCount from the multi button.
    /// </summary>
    protected abstract void OnClick(int count);

    public bool existFirstWebView = false;    // ガチャWEB画面が拡張にあり、初回表示するか
    public bool existPlayBonus = false;        // プレイボーナスがあるか
    /// <summary>
    /// Rebuilt by SetPlayBonus after each result from the hitBonus entries flagged IsBonus.
    /// </summary>
    private List<int> playBonusExtendRewardIds = new List<int>();
    public bool existSsrReview = true;         // SSRの獲得で☆５以上の獲得でニーゴレビューお願いゲートを表示するか
    public bool existRainbowOrbOrGetAvatar = true;     // 虹オーブの獲得かアバター獲得したかの確認ダイアログがあるか
    public bool existFirstKira = true;         // ガチャ結果演出初回で「聖片取得ガイド」ダイアログがあるか

    protected override void OnReload()
    {
        // Restarts the animated view setup before the base reload runs.
        RsUtil.StartCoroutineSafe(this, SetView(true));
        base.OnReload();
    }

    // API通信の起動
    protected virtual Coroutine ApiAccess()
    {
        // Sends the CreateRequestList_Init batch. Success fills the marquee and sets isAPIFinish.
        // Failure leaves the screen through the back button. The Coroutine is returned so the
        // caller can yield on it.
        return APIAgent.Instance.Access<APIResponseUserMarquee>(CreateRequestList_Init(this.gachaThemeId), (APIResponseUserMarquee res) =>
        {
            CallbackSuccessApi();
        },
            (APIError e) =>
            {
                CallbackErrorForApi();
            }, false);
    }

    /// <summary>初期表示に必要なAPIリクエスト群を生成</summary>
    protected virtual List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
    {
        // The marquee request is always sent. The server time request is added only when a
        // stateTimer exists, because SetTimer reads UserTime. With no timer the batch holds one
        // request.
        var requestList = new List<APIRequestBase>();
        var request = new APIRequestUserMarquee();
        request.SetCategory(marqueeId);
        requestList.Add(request);

        if (this.stateTimer != null)
        {
            requestList.Add(new APIRequestSystemGetTime());
        }

        return requestList;
    }

    // API通信成功時のコールバック
    protected virtual void CallbackSuccessApi()
    {
        SetMarquee();
        isAPIFinish = true;
    }

    protected virtual void CallbackErrorForApi()
    {
        // An initial-load failure closes the screen rather than leaving it half set up.
        OnClick_BackButton();
    }

    // View設定
    protected virtual IEnumerator SetView(bool _anim = true)
    {
        this.TopObject.SetActive(true);
        // Raised here and lowered at the end of SetViewCoroutine, so an expiry that fires during
        // setup waits until the intro dialogs are done.
        isShowDialog = true;

        // The timer is registered before any animation, so an already expired theme starts
        // CoroutineExecEnd at once. That coroutine still waits on isShowDialog.
        this.SetTimer();

        if (_anim)
        {
            if (this.canvas != null)
            {
                canvas.CanvasIn();
                RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
            }

            if (this.AnimController != null)
            {
                AnimController.AnimationSequence();
            }
        }

        // Started without being yielded, so SetView itself ends at once. It always passes true,
        // whatever _anim was.
        RsUtil.StartCoroutineSafe(this, SetViewCoroutine(true));

        yield break;
    }

    protected virtual IEnumerator SetViewCoroutine(bool _anim = true)
    {
        if (_anim && this.AnimController != null)
        {
            bool wait = true;
            // Replaces any earlier Callback and blocks until the AnimationSequence started in
            // SetView reports that it has finished.
            AnimController.Callback = () => { wait = false; };

            while (wait)
            {
                yield return null;
            }
        }

        // The intro dialogs run one after another. Each is awaited before the next starts, and
        // only then is isShowDialog cleared.
        yield return RsUtil.StartCoroutineSafe(this, ShowFirstWebView());        // ガチャWEB画面が拡張にあり、初回表示するか
        yield return RsUtil.StartCoroutineSafe(this, ShowPlayBonus());           // プレイボーナスがあるか
        yield return RsUtil.StartCoroutineSafe(this, ShowSsrReview());           // ニーゴレビューダイアログ表示
        isShowDialog = false;
    }

    protected void ShowResult()
    {
        // Callback given to UISupporter.PlayGacha. The object comes back with panel alpha 0, so
        // the screen stays invisible until AfterResult sets it to 1.
        this.gameObject.SetActive(true);
        panel.alpha = 0;
        RsUtil.StartCoroutineSafe(this, ShowResultCoroutine());
    }

    protected virtual IEnumerator ShowResultCoroutine()
    {
        // UIScreenGachaAnimation終了後の処理
        yield return RsUtil.StartCoroutineSafe(this, BackToAnimation(AnimatorManager.TAKE_NAME.GACHA));

        yield return RsUtil.StartCoroutineSafe(this, ShowGachaRareResult());

        // Only decides whether the review dialog is due. The dialog itself appears later in
        // SetViewCoroutine, which AfterResult starts through SetView.
        CheckSsrReview();    // SSRレビューダイアログの判定
        yield return RsUtil.StartCoroutineSafe(this, ShowRainbowOrbOrGetAvatar());    // ダイアログと虹オーブ

        yield return RsUtil.StartCoroutineSafe(this, ShowFirstKira());               // ガチャ初回表示で煌片獲得ダイアログ表示

        // Runs after every result dialog has closed.
        masterDataManager.AnimationGachaData.ClearOutCardImages();

        yield return RsUtil.StartCoroutineSafe(this, AfterResult());
    }

    /// <summary>煌片判定</summary>
    public static bool IsExistKira()
    {
        // Checks every hit card, even after a match. It maps extendRewardId to a card through
        // ExtendRewardData.AssetValue, using 0 when there is no reward data, and returns true if
        // any card has KiraFlg set.
        bool isExistFlag = false;
        foreach (var elm in masterDataManager.Instance.GachaPlay.hitCard)
        {
            ExtendRewardData extendRewardData = UISupporter.GetExtendRewardGachaData(elm.extendRewardId);
            LogHelper.LogWarning("UIScreenGachaBase : elm.extendRewardId : " + elm.extendRewardId);
            int assetValue = 0;
            if (extendRewardData != null)
            {
                assetValue = extendRewardData.AssetValue;
            }
            var cardData = masterDataManager.Instance.GetCardData(assetValue);
            if (cardData != null && cardData.KiraFlg == true)
            {
                isExistFlag = true;
            }
        }
        return isExistFlag;
    }

    /// <summary>
    /// ガチャアニメーション終了後の処理
    /// </summary>
    /// <returns></returns>
    public static IEnumerator BackToAnimation(AnimatorManager.TAKE_NAME takeName)
    {
        // Fade-out runs only for multi draws (Times > 1): white when isWhiteFadeSkip is set,
        // otherwise black, over 0.3 s. Fade-in always runs with the same color choice. With Times
        // 10 and the flag false: black out 0.3 s, ExitStage, one frame, black in 0.3 s.
        float fadeOutTime = 0.3f;
        float fadeInTime = 0.3f;
        bool wait = true;
        if (masterDataManager.AnimationGachaData.Times > 1)
        {
            if (masterDataManager.AnimationGachaData.isWhiteFadeSkip)
            {
                RsGUIManager.CameraFadeWhiteOut(fadeOutTime, () => wait = false, false);
            }
            else
            {
                RsGUIManager.CameraFadeBlackOut(fadeOutTime, () => wait = false, false);
            }

            while (wait)
            {
                yield return null;
            }
        }

        AnimatorManager.ExitStage(takeName);
        // One frame passes after ExitStage before the fade-in begins.
        yield return null;

        // The flag is reset because the fade-out callback, or its absence for single draws, left
        // it in an unknown state.
        wait = true;
        if (masterDataManager.AnimationGachaData.isWhiteFadeSkip)
        {
            RsGUIManager.CameraFadeWhiteIn(fadeInTime, () => wait = false, false);
        }
        else
        {
            RsGUIManager.CameraFadeBlackIn(fadeInTime, () => wait = false, false);
        }

        while (wait)
        {
            yield return null;
        }
    }

    /// <summary>
    /// アバターを獲得したか調べる
    /// </summary>
    /// <returns></returns>
    protected bool CheckIsGetAvatar()
    {
        // Reads the first Times entries of IsOutCardNew and hitCard, so both need at least that
        // many. A card counts only if it is new and has BonusAvatarId > 0.
        for (int i = 0; i < masterDataManager.AnimationGachaData.Times; i++)
        {
            if (masterDataManager.AnimationGachaData.IsOutCardNew[i] && 0 < masterDataManager.Instance.GachaPlay.hitCard[i].BonusAvatarId)
            {
                return true;
            }
        }
        // Bonus hits count whether or not they are new.
        for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitBonus.Count; i++)
        {
            if (0 < masterDataManager.Instance.GachaPlay.hitBonus[i].BonusAvatarId)
            {
                return true;
            }
        }

        return false;
    }

    // 結果表示後処理
    protected virtual IEnumerator AfterResult()
    {
        // Makes the panel visible again, since ShowResult hid it.
        panel.alpha = 1;

        // プレイボーナス処理
        SetPlayBonus();

        // Rebuilding the view also shows a pending SSR review through SetViewCoroutine.
        RsUtil.StartCoroutineSafe(this, SetView(true));
        yield break;
    }

    // 決定ボタン関係

    // 単発ボタン
    public void OnClick_DoSingle()
    {
        // Takes the displayed theme before OnClick runs, so the play request uses the theme the
        // button was pressed on.
        playGachaThemeId = gachaThemeId;
        OnClick(1);
    }

    // 複数ボタン
    public virtual void OnClick_DoTen()
    {
        playGachaThemeId = gachaThemeId;
        OnClick(multiCount);
    }

    /// <summary>ガチャニュースボタン押した時の処理</summary>
    protected virtual void OnClick_News()
    {
    }

    /// <summary>プレイボーナスのボタン押した時の処理</summary>
    protected virtual void OnClick_PlayBonus()
    {
        // Does nothing when the feature is off or a press is already being handled.
        if (existPlayBonus == false)
        {
            return;
        }

        if (this.IsCalledButton())
        {
            return;
        }

        // The close callback releases the double-tap guard once the catalog closes.
        var dialog = RsGUIManager.ReqDialog<UIDialogGachaBonusCatalog>(
            "Gacha/UIDialogGachaBonusCatalog",
            true,
            (int x) => { button_called = false; });

        if (dialog == null)
        {
            // The dialog could not be created, so the guard is released at once. Otherwise the
            // button would stay locked.
            this.button_called = false;
        }
        else
        {
            // The special theme is preferred when one exists. If not, the catalog shows the main
            // theme.
            int gtId = (SpecialGachaTheme == null) ? MainGachaTheme.gachaThemeId : SpecialGachaTheme.gachaThemeId;
            dialog.gachaThemeId = gtId;
            dialog.title = masterDataManager.Instance.MessageForKey("GACHA_PLAYBONUS_LINEUP_TITLE");
            dialog.notice = masterDataManager.Instance.MessageForKey("GACHA_PLAYBONUS_LINEUP_NOTICE");
        }
    }

    // ボタン2ど押し防止処理
    protected bool IsCalledButton()
    {
        // The first call sets the flag and returns false. Later calls return true until something
        // resets button_called.
        if (button_called)
        {
            return true;
        }

        button_called = true;
        return false;
    }

    // ダイアログ表示
    public void OpenDialogDetail(string gachaTitle, string gachaName, int gachaThemeId)
    {
        // isShowDialog stays true until the web view's callback fires, so an expiry waits for it.
        // The page and theme id go into the query string.
        isShowDialog = true;
        var url = string.Format("simpleView/Index?page={0}&gachaThemeId={1}&isWebViewLaunch=1", gachaName, gachaThemeId);
        UIDialogWebView.ShowDialog(
            gachaTitle,
            url,
            UIDialog.CommandType.OK,
            (int x) => { isShowDialog = false; },
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
            false,
            false);
    }

    /// <summary>
    /// Static form of OpenDialogDetail. It has no close callback and leaves isShowDialog alone.
    /// </summary>
    public static void OpenDialogWebDetail(string gachaTitle, string gachaName, int gachaThemeId)
    {
        var url = string.Format("simpleView/Index?page={0}&gachaThemeId={1}&isWebViewLaunch=1", gachaName, gachaThemeId);
        UIDialogWebView.ShowDialog(
            gachaTitle,
            url,
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
            false,
            false);
    }

    protected void CloseDialogGacha()
    {
        isShowDialog = false;
    }

    // ガチャ決定
    protected virtual void DoGacha(int _playCount, int _assetValue = 1)
    {
        // After the theme has expired, a press closes the current dialog instead of starting a
        // draw.
        if (isExecEnd)
        {
            this.showDialog.OnClick_BackButton();
            return;
        }
        HideObject();
        // Reset here only by the error callback. On success it is raised again by SetView and
        // lowered at the end of SetViewCoroutine.
        isShowDialog = true;

        UIDialogLoadingConnect.SetIgnoreHide(true);
        var gachaType = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
        // The animation data is filled before the request is sent. loadedCounter starts at 0 and
        // isWaiting is true for the coming load.
        masterDataManager.AnimationGachaData.Times = _playCount;
        masterDataManager.AnimationGachaData.AssetValue = _assetValue;
        masterDataManager.AnimationGachaData.gachaThemeId = gachaThemeId;
        masterDataManager.AnimationGachaData.gachaCategoryId = gachaType.GachaCategory;
        masterDataManager.AnimationGachaData.loadedCounter = 0; // ロードをリセット
        masterDataManager.AnimationGachaData.isWaiting = true;

        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // The request bundle comes from CreateRequestList_DoGacha. Success goes on to StartGacha
        // and an error only clears isShowDialog.
        APIAgent.Instance.Access<uGachaPlay>(CreateRequestList_DoGacha(_playCount, _assetValue), (uGachaPlay res) =>
        {
            CallbackGachaPlaySuccess();
        },
            (APIError e) =>
            {
                CallbackGachaPlayError();
            }, false);
    }

    // APIリクエスト群を生成する
    protected virtual List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
    {
        // The play request is first, followed by the card list, item list and user status
        // refreshes and an optional constant lookup. priceType is always 2 here. The theme comes
        // from playGachaThemeId.
        var requestList = new List<APIRequestBase>();

        var request = new APIRequestGachaPlay();
        request.gachaThemeId = this.playGachaThemeId;
        request.priceType = 2;
        request.assetValue = _assetValue;
        request.playCount = _playCount;
        requestList.Add(request);

        requestList.Add(new APIRequestCardList());
        requestList.Add(new APIRequestItemList());

        // ステータスを取得
        requestList.Add(new APIRequestUserStatus());

        // ニーゴレビューダイアログ表示用のリクエスト設定
        this.SetRequestSsrReview(requestList);

        return requestList;
    }

    private void CallbackGachaPlaySuccess()
    {
        StartGacha();
    }

    private void CallbackGachaPlayError()
    {
        // Lets a pending expiry handler continue after a failed draw.
        isShowDialog = false;
    }

    protected virtual void StartGacha()
    {
        RsUtil.StartCoroutineSafe(this, StartGachaCoroutine());
    }

    protected virtual IEnumerator StartGachaCoroutine()
    {
        LogHelper.Log(" ############################## PlayGacha start ");
        // ShowResult is handed over as the callback for when the animation finishes. Then the hit
        // card and bonus lists from the response are passed on and awaited.
        RsSingleton<UISupporter>.Instance.PlayGacha(sceneId, false, this.gameObject, this.ShowResult);
        LogHelper.Log(" ####################### GachaPlay : " + masterDataManager.Instance.GachaPlay);
        yield return RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.SetPlayGacha(masterDataManager.Instance.GachaPlay.hitCard, masterDataManager.Instance.GachaPlay.hitBonus));
    }

    protected virtual void HideObject()
    {
        // Null-checked here, unlike in SetView.
        if (this.TopObject != null)
        {
            this.TopObject.SetActive(false);
        }
    }

    public virtual void OnClick_ToShop()
    {
        isShowDialog = true;
        // isShowDialog stays raised until CallBackToShop runs. CallBackToShop also refreshes the
        // crystal labels with any new balance.
        UISupporter.OnClick_ToShop(CallBackToShop);
    }

    protected virtual void CallBackToShop()
    {
        isShowDialog = false;
        SetViewCristal();
    }

    /// <summary>
    /// ガチャメニューへ
    /// </summary>
    public virtual void OnClick_GachaMenu()
    {
        // A DisplayData5 of "0" means no opening prefab. Any other value builds a path: "op01"
        // becomes "Prefab/Gacha/GachaOP/op01".
        var gachaType = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
        string pathOP = string.Empty;
        if (gachaType.DisplayData5 != "0")
        {
            pathOP = string.Format("Prefab/Gacha/GachaOP/{0}", gachaType.DisplayData5);
        }
        var dialog = RsGUIManager.ReqDialog<UIDialogGachaMenu>("Gacha/UIDialogGachaMenu");
        if (dialog != null)
        {
            SetGachaMenu(dialog);

            dialog.closeCallback = CloseDialogGacha;
            dialog.pathOP = pathOP;
        }

        // Lowered again by CloseDialogGacha through the dialog's closeCallback.
        isShowDialog = true;
    }

    protected virtual void SetGachaMenu(UIDialogGachaMenu dialog)
    {
        // The special theme id is passed only when such a theme exists.
        dialog.multiCount = this.multiCount;
        dialog.mainThemeId = this.MainGachaTheme.gachaThemeId;
        if (SpecialGachaTheme != null)
        {
            dialog.specialThemeId = this.SpecialGachaTheme.gachaThemeId;
        }
    }

    // ガチャトップへ
    public void OnClick_GachaTop()
    {
        RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true);
    }

    protected virtual void SetInitScreen(SoundManager.BGM_ID bgmId)
    {
        // Cross-fades the BGM over 1 s and clears isAPIFinish for the coming load. The footer
        // parts are created only once, so calling this again reuses them.
        SoundManager.BgmCrossFade(bgmId, 1f, true);
        this.isAPIFinish = false;

        if (this.pocoBtn == null)
        {
            this.pocoBtn = UIPartsPocoSystem.Create(this.Panel_Footer);
        }

        if (this.backBtn == null)
        {
            this.backBtn = UIPartsCommonBack.Create(this.Panel_Footer);
        }
    }

    protected void SetViewCristal()
    {
        // The red label shows crystal and the blue label shows crystalFree from the current user
        // status.
        labelRedCystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, true);
        labelBlueCystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, true);
    }

    protected void SetMarquee()
    {
        SetMarquee(masterDataManager.Instance.UserMarquee.MarqueeTextList);
    }
    protected void SetMarquee(List<string> list)
    {
        if (this.marquee == null)
            return;

        // While the marquee is scrolling, the new list goes through TextBuilder instead of being
        // applied. Otherwise the builder is cleared and the list is set at once.
        if (this.marquee.IsTweenRunning(this.marquee.gameObject))
        {
            this.marquee.TextBuilder = () => { return list; };
        }
        else
        {
            this.marquee.TextBuilder = null;
            this.marquee.SetTextList(list);
        }
    }
    protected void StartMarquee()
    {
        if (marquee == null)
            return;

        // The marqueeTextList default is used only when the marquee has no text, then the scroll
        // is restarted.
        if (marquee.text == null)
            marquee.SetTextList(marqueeTextList);

        marquee.ReStart();
    }

    protected void SetTimer()
    {
        // Registers the end time only once: it returns if "exec_end" is already tracked. The
        // theme's execEndTime is measured against server time.
        if (this.stateTimer == null)
            return;

        if (this.stateTimer.GetRemineTime("exec_end") != null)
            return;

        stateTimer.callback = CallBackTimer;

        var nowTime = masterDataManager.Instance.UserTime.dateTime;
        this.stateTimer.AddEndTime("exec_end", gachaTheme.execEndTime, nowTime);
        var remainTime = this.stateTimer.GetRemineTime("exec_end");
        LogHelper.Log(" ####################### SetTimer remine time : " + remainTime.remainTime);
        // An already passed end time triggers the handler right away. A remainTime of 0 leads to
        // CallBackTimer("exec_end") and then CoroutineExecEnd.
        if (remainTime.remainTime <= 0)
        {
            stateTimer.callback("exec_end");
        }
    }

    protected void CallBackTimer(string msg)
    {
        LogHelper.Log("############## CallBackTimer msg : " + msg);
        // Only "exec_end" is handled. Any other message is ignored.
        switch (msg)
        {
            case "exec_end":       // 実行終了
                RsUtil.StartCoroutineSafe(this, CoroutineExecEnd());
                break;
            default:
                break;
        }
    }

    protected virtual IEnumerator CoroutineExecEnd()
    {
        // The flag is set before waiting, so DoGacha refuses new draws while a dialog is still
        // open.
        isExecEnd = true;
        while (isShowDialog)
        {
            yield return null;
        }

        string gachaName = gachaTheme.name;

        // The theme name fills the message. Confirming clears the flag and moves to the gacha top
        // screen.
        UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", () =>
        {
            isExecEnd = false;
            RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true);
        }, null, gachaName);
    }

    /// <summary>
    /// タイマー切り替えトグル設定処理
    /// </summary>
    protected virtual void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
    {
        if (this.stateTimer == null)
        {
            return;
        }

        // viewType is applied even when there is no toggleTimer. The toggle index is set only when
        // the toggle exists.
        this.stateTimer.viewType = viewType;

        if (this.toggleTimer == null)
        {
            return;
        }

        this.toggleTimer.SetIndexValue(startIndex);
    }

    public static IEnumerator SetSkeleton(SkeletonAnimation skeletonCharacter, string path, string animationName)
    {
        // Once the asset loads, a copy is instantiated, the skeleton is reset and the animation
        // name is applied.
        yield return RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(path, (SkeletonDataAsset x) =>
        {
            skeletonCharacter.skeletonDataAsset = GameObject.Instantiate(x);
            skeletonCharacter.Reset();
            skeletonCharacter.AnimationName = animationName;
        });
    }

    /// <summary>
    /// The multiCount parameter, not the field, scales the multi price labels.
    /// </summary>
    protected virtual void SetCommonGachaBtn(int multiCount)
    {
        if (this.partsCommonBtn == null)
        {
            return;
        }

        // 消費量を取得
        var crystalData = masterDataManager.Instance.GetGachaThemePriceTypeData(this.gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);   // ガチャテーブルから取得(赤)
        var crystalFreeData = masterDataManager.Instance.GetGachaThemePriceTypeData(this.gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL); // ガチャテーブルから取得(青)

        // 決定ボタン表示設定
        var useRed = crystalData != null && (crystalData.DeleteFlg == 0);
        var useBlue = crystalFreeData != null && (crystalFreeData.DeleteFlg == 0);
        this.crystalNum = useRed ? crystalData.Price : -1;
        this.crystalFreeNum = useBlue ? crystalFreeData.Price : -1;

        // The toggle state shows whether a blue price is available. toggleCrystal is used without
        // a null check.
        this.toggleCrystal.SetBooleanValue(useBlue);

        bool buttonHidden = false;
        var gtData = masterDataManager.Instance.GetGachaThemeData(this.gachaThemeId);
        // With no theme data both buttons are hidden, and buttonHidden stays false, so the table
        // is not repositioned.
        if (gtData == null)
        {
            this.btnMulti.gameObject.SetActive(false);
            this.btnSingle.gameObject.SetActive(false);
        }
        else
        {
            // 単発(引けない表示)
            if (gtData.DisplayData7 == 1)
            {
                this.labelSingle_Red.text = this.labelSingle_RedOnly.text = NumberDisp.Instance.ConvNum(this.crystalNum, 3, false, false);
                this.labelSingle_Blue.text = NumberDisp.Instance.ConvNum(this.crystalFreeNum, 3, false, false);
                this.btnMulti.gameObject.SetActive(false);
                buttonHidden = true;
            }

            // 複数(引けない表示)
            else if (gtData.DisplayData7 == 2)
            {
                this.labelMulti_Red.text = this.labelMulti_RedOnly.text = NumberDisp.Instance.ConvNum(this.crystalNum * multiCount, 3, false, false);
                this.labelMulti_Blue.text = NumberDisp.Instance.ConvNum(this.crystalFreeNum * multiCount, 3, false, false);
                this.btnSingle.gameObject.SetActive(false);
                buttonHidden = true;
            }
            else
            {
                this.labelSingle_Red.text = this.labelSingle_RedOnly.text = NumberDisp.Instance.ConvNum(this.crystalNum, 3, false, false);
                this.labelSingle_Blue.text = NumberDisp.Instance.ConvNum(this.crystalFreeNum, 3, false, false);
                this.labelMulti_Red.text = this.labelMulti_RedOnly.text = NumberDisp.Instance.ConvNum(this.crystalNum * multiCount, 3, false, false);
                this.labelMulti_Blue.text = NumberDisp.Instance.ConvNum(this.crystalFreeNum * multiCount, 3, false, false);
            }
        }

        if (buttonHidden)
        {
            // The table is repositioned only when one button was hidden.
            this.tableBtn.repositionNow = buttonHidden;
        }
    }

    /// <summary>ニーゴレビューダイアログ表示用のリクエスト設定</summary>
    protected void SetRequestSsrReview(List<APIRequestBase> requestList)
    {
        if (existSsrReview == false)
        {
            return;
        }

        // Only when IS_AU is false is the constant looked up. ShowSsrReview later reads it from
        // DataBaseUnityConst.
        if (masterDataManager.Instance.IS_AU == false)
        {
            var requestDatabaseUnityConst = new APIRequestDatabaseUnityConst();
            requestDatabaseUnityConst.unityKey = "gachaSsrReviewBarrierAndroid";
            requestList.Add(requestDatabaseUnityConst);
        }
    }

    /// <summary>SSRレビューダイアログの判定</summary>
    protected void CheckSsrReview()
    {
        if (existSsrReview == false)
        {
            return;
        }

        // A local constant. Setting it to true would skip both the rarity check and the first-SSR
        // check.
        bool forceFlag = false;     // trueの時はフラグによらずSSR排出のチェックをする

        this.isShowDialogReview = false;
        // MaxCardRare, cast to int, must be at least 5, and the saved isFirstSSR must still be
        // false. MaxCardRare 5 with the flag false marks the dialog as due.
        if (5 <= (int)masterDataManager.AnimationGachaData.MaxCardRare || forceFlag)
        {
            if (RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR == false || forceFlag)
            {
                this.isShowDialogReview = true;
            }
        }
    }

    /// <summary>ニーゴレビューダイアログ表示</summary>
    protected IEnumerator ShowSsrReview()
    {
        if (existSsrReview == false)
        {
            yield break;
        }

        // The dialog is held back when the constant's value is anything other than "0". A missing
        // constant or data entry means no hold-back.
        if (this.isShowDialogReview && !masterDataManager.Instance.IS_AU)
        {
            bool barrier = false;
            if (masterDataManager.Instance.DataBaseUnityConst != null)
            {
                uDataBaseUnityConstData data = null;
                data = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
                if (data != null)
                {
                    string val = data.unityValue;
                    if (!val.Equals("0"))
                    {
                        barrier = true;
                    }
                }
            }

            if (!barrier)
            {
                bool wait = true;
                Action<int> action = (int x) => { wait = false; this.isShowDialogReview = false; };

                var dialog = RsGUIManager.ReqDialog<UIDialogReview>(
                    "Gacha/UIDialogReview",
                     true,
                     action);

                if (dialog == null)
                {
                    // If the dialog cannot be created, the pending flag is cleared without saving
                    // isFirstSSR, so the next qualifying draw tries again.
                    wait = false; this.isShowDialogReview = false;
                }
                else
                {
                    dialog.msg.text = masterDataManager.Instance.MessageForKey("DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE");

                    while (wait)
                    {
                        yield return null;
                    }

                    // Saved only after the dialog has closed, so the review prompt shows once per
                    // local save.
                    RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
                    RsSingleton<SaveDataManager>.Instance.Save();
                }
            }
        }
    }

    /// <summary>
    /// 結果画面
    /// </summary>
    /// <returns></returns>
    protected IEnumerator ShowGachaRareResult()
    {
        // Only multi draws get the rare-result summary. Single draws skip it.
        if (1 < masterDataManager.AnimationGachaData.Times)
        {
            bool wait = true;
            Action<int> action = (x) => wait = false;
            var dialog = RsGUIManager.ReqDialog<UIDialogGachaRareResult>(
                "Gacha/UIDialogGachaRareResult",
                true,
                action);
            if (dialog != null)
            {
                dialog.GachaThemeId = this.m_gachaThemeId;
                while (wait)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>ダイアログと虹オーブ</summary>
    protected IEnumerator ShowRainbowOrbOrGetAvatar()
    {
        if (existRainbowOrbOrGetAvatar == false)
        {
            yield break;
        }

        List<RaibowOrbCardData> _RainbowOrbCardlist = masterDataManager.AnimationGachaData.RainbowOrbCardDataList;
        // && binds tighter than ||, so a non-empty orb list is enough. CheckIsGetAvatar runs only
        // when the list is null or empty.
        if (_RainbowOrbCardlist != null && 0 < _RainbowOrbCardlist.Count || CheckIsGetAvatar())
        {
            bool wait = true;
            Action<int> action = (x) => wait = false;
            var dialog = RsGUIManager.ReqDialog<UIDialogGachaResultAvatar>(
                "Gacha/UIDialogGachaResultAvatar",
                true,
                action);

            if (dialog != null)
            {
                // The orb list is given to the dialog before SetView. It may be null when only an
                // avatar triggered the dialog.
                dialog.rainbowOrbCardDataList = _RainbowOrbCardlist;
                dialog.SetView();

                while (wait)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>ガチャ初回表示で煌片獲得ダイアログ表示</summary>
    protected IEnumerator ShowFirstKira()
    {
        if (existFirstKira == false)
        {
            yield break;
        }

        // 煌片獲得ガイドダイアログ表示
        if (IsExistKira() && RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstKira == false)
        {
            var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
            if (dialog != null)
            {
                var pathList = new List<string>()
                {
                    "Images/Help/ST_Gacha_KiraEquip_01",
                };
                bool isFinish = false;
                dialog.Boot(() => isFinish = true, pathList, UIDialogHelpImage.TOUCH_TYPE.NORMAL);
                while (!isFinish)
                {
                    yield return null;
                }

                // Marked as seen only after the help image closes. A failed dialog creation leaves
                // the guide due.
                RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstKira = true;
                RsSingleton<SaveDataManager>.Instance.Save();
            }
        }
    }

    /// <summary>ガチャWEB画面が拡張にあり、初回表示するか</summary>
    protected IEnumerator ShowFirstWebView()
    {
        if (existFirstWebView == false)
        {
            yield break;
        }

        // isFirst is cleared after the first call, so OnClick_News (empty in this class) runs once
        // per set flag.
        if (isFirst)
        {
            OnClick_News();
            isFirst = false;
        }
    }

    /// <summary>SetPlayBonusで引かれた情報をみてBonusリストに足していく</summary>
    protected void SetPlayBonus()
    {
        if (existPlayBonus == false)
        {
            return;
        }

        // The id list is cleared only when a play result with hitBonus exists. Otherwise the
        // earlier ids stay.
        if (masterDataManager.Instance.GachaPlay != null && masterDataManager.Instance.GachaPlay.hitBonus != null)
        {
            playBonusExtendRewardIds.Clear();
            foreach (var bonus in masterDataManager.Instance.GachaPlay.hitBonus)
            {
                if (!bonus.IsBonus)
                {
                    continue;
                }
                playBonusExtendRewardIds.Add(bonus.extendRewardId);
            }
        }
    }
}
