/*
 * Drives the Joker House top screen. OnAwake requests the quest and movie lists, and Init waits
 * for their callbacks before requesting marquee text, quest, reward, raid, user, time and constant
 * data. Init then reads the four area clear flags, picks either the normal intro or a room-clear
 * animation on UIAnimationJokerHouseTop, and classifies the event period. OnShown starts the
 * chosen animation. m_isInput serves as a shared input lock: each click handler that checks it
 * returns early while it is set and then sets it, and dialog or animation callbacks release it.
 * After the period ends, or once all four areas are cleared, the card panel is replaced by an end
 * view built by ShowUIEventEnd or OnFinishEventExec.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// ジョーカーハウストップ画面
/// </summary>
public class UIScreenJokerHouseTop : UIScreen
{
    #region JokerAreaIndex
    /// <summary>
    /// ジョーカーハウスエリアインデックス
    /// </summary>
    public enum JokerAreaIndex
    {
        /// <summary>ダイヤ</summary>
        Diamond = 0,
        /// <summary>クローバー</summary>
        Clover,
        /// <summary>スペード</summary>
        Spade,
        /// <summary>ハート</summary>
        Heart,
    }
    #endregion

    #region SerializeFields
    /// <summary>開催状態トグル</summary>
    [SerializeField]
    UICompositeToggle toggleDay;
    // 開催中期間表示
    [SerializeField]
    UIPartsOpenDay openDay;
    // 開催終了カウントダウン表示
    [SerializeField]
    UIPartsOpenDay openDayCountDown;
    /// <summary>レイド目録遷移ボタン</summary>
    [SerializeField]
    GameObject buttonRaidList;
    // メッセージ系
    [SerializeField]
    UIScrollStringFont marquee;
    [SerializeField]
    UILabel labelmsgMarquee;
    /// <summary>
    /// Hidden by ShowUIEventEnd together with the card panel.
    /// </summary>
    [SerializeField]
    UIWidget marqueeWidget;
    // APAmount
    [SerializeField]
    UIPartsStatusAP statusAP;
    // RankPoint
    [SerializeField]
    UIPartsStatusRank statusRank;
    // ドラッグ
    [SerializeField]
    UIDragDrawer dragDrawer;
    // エフェクト
    [SerializeField]
    GameObject objectEffect;
    // アニメーション用トグル
    [SerializeField]
    UICompositeToggle toggleOver;
	// ボックスコライダ
	[SerializeField]
	GameObject objectCardPanel;
	// カードクリックのエフェクト（チュートリアル用のパス表記）
	[SerializeField]
    List<GameObject> objectCardEffects;
    /// <summary>メニューボタン</summary>
    [SerializeField]
    UICompositeToggle toggleMenu;
    /// <summary>メニューリスト</summary>
    [SerializeField]
    GameObject slideMenuObj;
    /// <summary>エリアカードトグル</summary>
    [SerializeField]
	List<UICompositeToggle> toggleAreaCards;
    /// <summary>各エリアに移動するボタン</summary>
    [SerializeField]
    List<UIButtonTween> roomSelectButtons;
	/// <summary>グレーエリアに移動するボタン</summary>
	[SerializeField]
    List<UIButtonTween> roomSelectGrayButtons;
    // footer
    [SerializeField]
    UIPanel footer;
    ////////////////////////////
    // 集計イベント達成後から画面遷移まで表示
    /// <summary>開催状態表示ウィジェット</summary>
    [SerializeField]
    UIWidget eventOpenTimeWidget;
    /// <summary>イベント終了後画面案内文章ウィジェット</summary>
    [SerializeField]
    UIWidget eventCloseInfomationWidget;
    /// <summary>イベント終了後画面テクスチャ</summary>
    [SerializeField]
    UITexture eventCloseTexture;
    /// <summary>イベント終了後画面集計達成</summary>
    [SerializeField]
    UICompositeToggle toggleEventEndSpr;
    /// <summary>特殊報酬カードボタン</summary>
    [SerializeField]
    UIButtonTween showSpecialRewardsBtn;
    /// <summary>特別アイテム(ジョーカー)テクスチャ</summary>
    [SerializeField]
    UITexture jokerTexture;
    /// <summary>特別報酬カードグレー用オブジェクト</summary>
    [SerializeField]
    GameObject grayRewardCardObj;
    /// <summary>取得チェックマーク用オブジェクト</summary>
    [SerializeField]
    GameObject alreadyGetIconObj;
    #endregion

    #region Variables
    // コンポーネント
    UIPartsPocoSystem m_poco = null;
    /// <summary>
    /// Created on the footer panel in Init and activated once the top page animation finishes.
    /// </summary>
    UIPartsCommonBack m_back = null;
    /// <summary>イベントミッション完了フラグ集計</summary>
    private List<bool> m_isMissionClear = new List<bool>();

    /// <summary>
    /// True means input is locked. Init sets it before any animation runs, and the intro, clear and
    /// dialog-close callbacks clear it.
    /// </summary>
    bool   m_isInput = false;
    /// <summary>
    /// Taken from this GameObject in Init; it is handed the poco part and the area clear flags.
    /// </summary>
    UIAnimationJokerHouseTop m_animTop = null;
    //背景データ
    bool m_isClearDiamond = false;                          //ダイヤクリアフラグ
    bool m_isClearHeart = false;                            //ハートクリアフラグ
    bool m_isClearSpade = false;                            //スペードクリアフラグ
    bool m_isClearClover = false;                           //クローバークリアフラグ
    /// <summary>
    /// Index into toggleAreaCards for the area just cleared, using JokerAreaIndex numbering:
    /// Diamond 0, Clover 1, Spade 2, Heart 3.
    /// </summary>
    int m_clearRoomId = 0;                                  //クリアエリアID
    // お知楚らせ
    List<string> messageList = new List<string>();
    /// <summary>ServerAPIとの通信完了フラグ</summary>
    public bool isAPIConnected = false;
    /// <summary>イベント状態</summary>
    EventState eventState = EventState.OPEN;
    /// <summary>集計イベントクリア後処理</summary>
    [SerializeField]
    UIWidget clearAnimation = null;
    /// <summary>全エリアクリア判定</summary>
    bool allCleared = false;
    //WebView表示OK判定
    bool isDispWebview = false;
    /// <summary>オープニング動画ID</summary>
    int opMovieId = 0; 
    /// <summary>エンディング動画ID</summary>
    int edMovieId = 0; 
    /// <summary>API初期化完了判定フラグ</summary>
    bool m_isInitApi = false;
    /// <summary>API初期化エラー</summary>
    bool m_isApiError = false;
    /// <summary>集計イベント終了後処理実行済みフラグ</summary>
    bool eventExecEnd = false;
    /// <summary>集計イベント終了表示済みフラグ</summary>
    bool eventDisplayEnd = false;
    #endregion

    #region Methods
    // 初期化
    protected override void OnAwake()
    {
        base.OnAwake();
        m_isInitApi = false;
        m_isApiError = false;
        // The list requests start at wake so that Init can go on as soon as they return. Both
        // callbacks set m_isInitApi; only the failure callback sets m_isApiError.
        List<APIRequestBase> req = new List<APIRequestBase>();
        req.Add(new APIRequestJokerQuestList());
        req.Add(new APIRequestJokerQuestMovieList());
        APIAgent.Instance.Access<uJokerQuestList>(
            req,
            /* 成功 */ (x) => { m_isInitApi = true; m_isApiError = false; },
            /* 失敗 */ (e) => { m_isInitApi = true; m_isApiError = true; });
    }
    /// <summary>初期化</summary>
    protected override IEnumerator Init()
    {
        // API初期化待ち
        while (!m_isInitApi)
        {
            // Polls once per frame until either OnAwake callback has run.
            yield return null;
        }
        // API初期化失敗
        if (m_isApiError)
        {
            InitFailed();
            yield break;
        }

        // Falls back to the last tapped banner when no Joker House banner is stored. Its
        // displayData1 and bannerId are read further down.
        if (masterDataManager.eventWork.BannerData_JokerHouse == null) masterDataManager.eventWork.BannerData_JokerHouse = masterDataManager.eventWork.TapBannerData;

        // If CheckPlayEventMovie returns true, setup stops here and the camera is faded to black
        // with zero duration.
        if (UISupporter.Instance.CheckPlayEventMovie())
        {
            InitFailed();
            RsGUIManager.CameraFadeBlackOut(0f);
            yield break;
        }

        EventLocalMovieData eventLocalMovieData = null;
        if (masterDataManager.eventWork.BannerData_JokerHouse != null)
        {
            // Matches the banner's displayData1 against movie ids; Find yields null when nothing
            // matches, which sends control to the fallback branch below.
            eventLocalMovieData = masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.EventLocalMovieId == masterDataManager.eventWork.BannerData_JokerHouse.displayData1);
        }
        if (eventLocalMovieData != null)
        {
            opMovieId = eventLocalMovieData.OpId1st;
            edMovieId = eventLocalMovieData.EdId;
        }
        else
        {
            //設定がないイベントは通常の動画を出す
            opMovieId = 80001;
            // Zero ending id in the fallback case.
            edMovieId = 0;
        }

        // Hides the shared header and footer while this screen is shown.
        showBaseHeaderFooter = SHOW_BASE_HEADER_HOOTER.None;
        UISupporter.EventEndTimeOutCallback = null;
        // Crossfades the BGM over one second.
        SoundManager.BgmCrossFadeByName("omega_bgm_54_b", 1f);

        // 監視コンポーネント初期化
        m_poco = UIPartsPocoSystem.Create(this);
        m_back = UIPartsCommonBack.Create(footer);
        m_back.ForceSetButton("UIScreenLoginBonus", 1);
        // 入力制限
        m_isInput = true;
        eventExecEnd = false;
        grayRewardCardObj.SetActive(false);
        alreadyGetIconObj.SetActive(false);

        // The bulk request runs only while the public isAPIConnected flag is still false. If the
        // flag is already true, the request is skipped and the wait below passes at once.
        if (!isAPIConnected)
        {
            List<APIRequestBase> requestList = new List<APIRequestBase>();

            APIRequestUserMarquee request = new APIRequestUserMarquee();
            request.SetCategory(APIRequestUserMarquee.CATEGORY.JOKER_TOP);
            requestList.Add(request);
            requestList.Add(new APIRequestJokerQuestList());
            requestList.Add(new APIRequestJokerRewardStatus());
            requestList.Add(new APIRequestRaidbossOccurrence());
            requestList.Add(new APIRequestUserStatus());
            requestList.Add(new APIRequestSystemGetTime());
            // Requests only the jokerCardPatternConst key from the Unity constant list.
            APIRequestDatabaseUnityConstList constReq = new APIRequestDatabaseUnityConstList();
            constReq.unityKeyList = new List<string>();
            constReq.unityKeyList.Add("jokerCardPatternConst");
            requestList.Add(constReq);
            // API入力待ち
            APIAgent.Instance.Access<APIResponseUserMarquee>(
                requestList,
                (res) =>
                {
                    // Replaces the marquee messages with the response text;
                    // OnSuccess_JokerHouseTop then sets isAPIConnected to end the wait below.
                    messageList = res.MarqueeTextList;
                    OnSuccess_JokerHouseTop();
                },
                (e) =>
                {
                    // On failure the error flag ends the wait below and setup stops.
                    OnError_JokerHouseTop(e);
                    m_isApiError = true;
                }
            );
        }
        // Ends on either success or failure; only failure stops setup.
        while (!isAPIConnected && !m_isApiError)
        {
            yield return null;
        }
        if (m_isApiError)
        {
            InitFailed();
            yield break;
        }

        // Counts cleared areas from the server flags before the adjustment below, so it can reach
        // 4 even when the freshly cleared area's flag is then turned off for the animation.
        int _clearCnt = 0;
        uJokerQuestList tapData = masterDataManager.Instance.JokerQuestList;
        // areaList is indexed by JokerAreaIndex, so it needs at least four entries in Diamond,
        // Clover, Spade, Heart order.
        List<uAreaListData> areaList = tapData.worldList[0].areaList;   // 現在は１ワールドのみ
        uAreaListData areaDiamond = areaList[(int)JokerAreaIndex.Diamond];
        uAreaListData areaClover = areaList[(int)JokerAreaIndex.Clover];
        uAreaListData areaSpade = areaList[(int)JokerAreaIndex.Spade];
        uAreaListData areaHeart = areaList[(int)JokerAreaIndex.Heart];

        m_isClearDiamond = areaDiamond.achievementFlg;
        m_isClearClover = areaClover.achievementFlg;
        m_isClearSpade = areaSpade.achievementFlg;
        m_isClearHeart = areaHeart.achievementFlg;
        if (m_isClearDiamond) _clearCnt++;
        if (m_isClearSpade) _clearCnt++;
        if (m_isClearHeart) _clearCnt++;
        if (m_isClearClover) _clearCnt++;
        // アニメーション遷移チェック
        if (masterDataManager.questWork.IsJokerRoomClear == true)
        {
            // On return from a cleared room, the selected area is shown as uncleared until its
            // clear animation plays, and m_clearRoomId records which card toggle to flip
            // afterwards. For example, with Spade selected, m_clearRoomId becomes 2 and
            // m_isClearSpade becomes false.
            if (masterDataManager.questWork.SelectedJokerAreaIndex == JokerAreaIndex.Spade)
            {
                m_clearRoomId = 2;
                m_isClearSpade = false;
            }
            else if (masterDataManager.questWork.SelectedJokerAreaIndex == JokerAreaIndex.Heart)
            {
                m_clearRoomId = 3;
                m_isClearHeart = false;
            }
            else if (masterDataManager.questWork.SelectedJokerAreaIndex == JokerAreaIndex.Diamond)
            {
                m_clearRoomId = 0;
                m_isClearDiamond = false;
            }
            else if (masterDataManager.questWork.SelectedJokerAreaIndex == JokerAreaIndex.Clover)
            {
                m_clearRoomId = 1;
                m_isClearClover = false;
            }
        }
        // Added in JokerAreaIndex order, which is the order SetRoomStatus receives them.
        m_isMissionClear.Add(m_isClearDiamond);
        m_isMissionClear.Add(m_isClearClover);
        m_isMissionClear.Add(m_isClearSpade);
        m_isMissionClear.Add(m_isClearHeart);

        m_animTop = gameObject.GetComponent<UIAnimationJokerHouseTop>();
        while (m_animTop == null)
        {
            yield return null;
        }
        // Shares the poco part so the animation component can drive it.
        m_animTop.poco = m_poco;

        if (masterDataManager.questWork.IsJokerRoomClear == true)
        {
            bool _isAllClear = false;
            // All four areas cleared, counting the one just finished, means this clear completes
            // the event.
            if (_clearCnt == 4)
            {
                _isAllClear = true;
            }
            allCleared = _isAllClear;

			ExtendRewardData grandReward = null;
			if (_isAllClear)
			{
				uJokerQuestList jokerQuestList = masterDataManager.Instance.JokerQuestList;

				if (jokerQuestList != null)
				{
					// The grand reward is looked up only for the first world, and only when the
					// list is present and not empty.
					if (jokerQuestList.worldList != null && !jokerQuestList.worldList.IsNullOrEmpty<uWorldListData>())
					{
						grandReward = UISupporter.GetJokerGrandReward(jokerQuestList.worldList[0].worldId);
					}
				}
			}
			// With no grand reward, the id, count and category fall back to 0 and the name to
			// empty.
			int itemId = grandReward == null ? 0 : grandReward.AssetValue;
			int itemNum = grandReward == null ? 0 : grandReward.AssetNum;
			masterDataManager.eAssetCategory category = (masterDataManager.eAssetCategory)(grandReward == null ? 0 : grandReward.AssetCategoryId);
			string itemName = grandReward == null ? string.Empty : grandReward.ConvartRewardData().GetRewardName();
            // The count is appended only when there is more than one item and the name is known. A
            // reward with AssetNum 3 shows its name followed by ×3, while AssetNum 1 shows the
            // name alone.
            if (itemNum > 1 && !itemName.Equals(string.Empty))
			{
                itemName = itemName + "×" + itemNum;
			}
            // Prepares the room-clear animation; OnShown starts it through co_StartClearAnim.
            m_animTop.InitializeClearAnimation(itemId, category, itemName, _isAllClear);
        }
        else
        {
            // No fresh clear, so the normal top page animation is set up instead.
            m_animTop.Start();
        }
        m_animTop.SetRoomStatus(m_isMissionClear);

        // Waits one frame before the time checks below.
        yield return null;

        //WebView表示チェック
        isDispWebview = false;
        // The how-to-play WebView opens automatically only when now lies between the display start
        // and exec end times and the saved flag for this banner is still false. co_WaitUIAnimation
        // sets that flag afterwards, so it opens once per banner.
        DateTime nowTime = AccessTimeManager.Instance.GetNowTime();
        if (UISupporter.IsIncludeBetweenStartEndTime(nowTime,
                                    BattleManager.Instance.GetJokerDisplayStartDateStr(),
                                    BattleManager.Instance.GetJokerExecEndDateStr()) &&
            SaveDataManager.Instance.GetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_JokerHouse.bannerId) == false)
        {
            isDispWebview = true;
        }

        // 集計イベントチェック
        DateTime startTime = BattleManager.Instance.GetJokerExecStartDate();
        DateTime endTime = BattleManager.Instance.GetJokerExecEndDate();
        var now = AccessTimeManager.Instance.GetNowTime();

        // span.Days counts whole days and truncates, so more than 24 hours left gives OPEN. Less
        // than a full day with the end not yet passed gives LAST_DAY, and a passed end gives
        // EVENT_END. For example, 1 day 3 hours left gives Days 1 and OPEN, while 20 hours left
        // gives Days 0 and LAST_DAY.
        var span = endTime - now;
        if (0 < span.Days)
        {
            eventState = EventState.OPEN;
        }
        else if (0 <= endTime.CompareTo(now))
        {
            eventState = EventState.LAST_DAY;
        }
        else
        {
            eventState = EventState.EVENT_END;
        }

        if (eventState == EventState.EVENT_END)
        {
            // After the end, the end view is shown and setup stops, unless the player has just
            // cleared the fourth area; in that case setup continues so the all-clear animation can
            // play.
            if (masterDataManager.questWork.IsJokerRoomClear == false || 
           (masterDataManager.questWork.IsJokerRoomClear == true && _clearCnt != 4))
            {
                // Switches the animation component to its cleared layout before the end view is
                // built.
                m_animTop.isAllClear = true;
                ShowUIEventEnd();
                yield break;
            }
        }

        // All four areas were already cleared and nothing was just cleared, so the screen goes
        // straight to the cleared layout.
        if (_clearCnt == 4 && masterDataManager.questWork.IsJokerRoomClear == false)
        {
            SetClearedTop();
        }

        // The toggle index follows the EventState values: OPEN 0, LAST_DAY 1.
        toggleDay.indexValue = (int)eventState;
        // 開催期間表示
        if (eventState == EventState.OPEN)
        {
            // 開催中
            openDay.SetData(startTime, endTime);
        }
        else if (eventState == EventState.LAST_DAY)
        {
            // 開催終了カウントダウン表示
            openDayCountDown.SetData(startTime, endTime, now);
        }

        // Waits one more frame before refreshing the AP and rank displays.
        yield return null;

        //ステータス類アップデート
        if (statusAP != null) statusAP.UpdateStatusAP();
        if (statusRank != null) statusRank.UpdateStatusRank();
    }

    protected override void OnShown()
    {
        base.OnShown();
        // Without a fresh clear, input unlocks only when the top page animation finishes, and the
        // poco and back parts are shown at that point.
        if (masterDataManager.questWork.IsJokerRoomClear == false)
        {
            m_animTop.StartTopPageAnimation(delegate ()
            {
                //入力可能とする
                m_isInput = false;
                m_poco.gameObject.SetActive(true);
                m_back.gameObject.SetActive(true);

                if (isDispWebview == true)
                {
                    // キャンペーン中はTAP動画が終わった時に自動でWEBviewを表示する
                    UISupporter.Instance.StartAutoPlay();

                    // Started by name, so the coroutine keeps its exact method name.
                    RsUtil.StartCoroutineSafe(this, "co_WaitUIAnimation", null);
                }
            });

            marquee.SetTextList(messageList);
            marquee.ReStart();
        }
        else
        {
            marquee.SetTextList(messageList);
            marquee.ReStart();

            // Makes the joker texture fully visible for the clear sequence.
            jokerTexture.alpha = 1f;

            // Starts the room-clear sequence instead of the normal intro.
            RsUtil.StartCoroutineSafe(this, "co_StartClearAnim", null);
        }
    }
    /// <summary>
    /// UIアニメーション待機処理
    /// </summary>
    private IEnumerator co_WaitUIAnimation()
    {
        // Waits 2 seconds before opening the dialog. OnClick_Info returns without showing anything
        // if m_isInput is set at that moment, but the saved flag below is written either way.
        yield return new WaitForSeconds(2.0f);

        OnClick_Info();

        SaveDataManager.Instance.SetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_JokerHouse.bannerId, true);
        SaveDataManager.Instance.Save();

        isDispWebview = false;

        UISupporter.Instance.FinishAutoPlay();
    }
    /// <summary>
    /// ジョーカーエリア達成演出開始処理
    /// </summary>
    private IEnumerator co_StartClearAnim()
    {
        // Waits one frame before starting the clear animation.
        yield return null;
        // After the final clear, every room button, normal and gray, is disabled so that no room
        // can be entered.
        if (allCleared)
        {
            foreach (UIButtonTween button in roomSelectButtons)
            {
                UISupporter.SetEnableButtonTween(button, false);
            }
            foreach (UIButtonTween buttonGray in roomSelectGrayButtons)
            {
                UISupporter.SetEnableButtonTween(buttonGray, false);
            }
        }
        // When the animation ends, input unlocks, the cleared area's card toggle is turned on, and
        // IsJokerRoomClear is reset so that the next visit plays the normal intro.
        m_animTop.StartRoomClearAnimation(m_clearRoomId, delegate()
        {
            m_isInput = false;
            toggleAreaCards[m_clearRoomId].SetBooleanValue(true);
            masterDataManager.questWork.IsJokerRoomClear = false;
        });
    }
    // 全エリアクリア時トップ画面表示
    void SetClearedTop()
    {
        // Builds the cleared layout once, guarded by eventExecEnd.
        OnFinishEventExec();
        //画面内容をクリア用に変更
        m_animTop.isAllClear = true;
    }

    /// <summary>
    /// ジョーカー集計イベント終了画面の表示
    /// </summary>
    private void ShowUIEventEnd()
    {
        // Hides the card effects, area cards, period display, card panel and marquee, and shows
        // the closed-event texture. The special reward button and its collider are disabled, and
        // the reward card is grayed out without the got-it check mark.
        foreach (GameObject effect in objectCardEffects)
        {
            effect.SetActive(false);
        }
        foreach (UICompositeToggle toggle in toggleAreaCards)
        {
            toggle.gameObject.SetActive(false);
        }
        eventOpenTimeWidget.gameObject.SetActive(false);
        objectCardPanel.SetActive(false);
        marqueeWidget.gameObject.SetActive(false);
        // ジョーカーハウス後に集計Bナイトメアが控えているのでこちらのUIは無い。
        if (eventCloseInfomationWidget != null)
        {
            // Shown only when this widget is assigned.
            eventCloseInfomationWidget.gameObject.SetActive(true);
        }
        eventCloseTexture.gameObject.SetActive(true);
        toggleOver.booleanValue = false;
        toggleEventEndSpr.booleanValue = true;
        showSpecialRewardsBtn.enabled = false;
        BoxCollider col = showSpecialRewardsBtn.gameObject.GetComponent<BoxCollider>();
        // The collider is turned off as well so the button no longer receives taps.
        if (col != null) col.enabled = false;
        grayRewardCardObj.SetActive(true);
        alreadyGetIconObj.SetActive(false);

        //ステータス類アップデート
        if (statusAP != null) statusAP.UpdateStatusAP();
        if (statusRank != null) statusRank.UpdateStatusRank();
    }
    /// <summary>
    /// 遊び方を表示
    /// </summary>
    private void OnClick_Info()
    {
        // Shared lock pattern: returns while locked, otherwise locks until the dialog closes.
        if (m_isInput) return;
        m_isInput = true;
        // The close callback unlocks input.
        UIDialogWebView.ShowDialog("遊び方",
                                    "simpleView/Index?page=JokerHouseInfo&isWebViewLaunch=1",
                                    UIDialog.CommandType.OK,
                                    (x) => { m_isInput = false; },
                                    UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
                                    false,
                                    false);
    }

    /// <summary>
    /// 報酬リストを表示
    /// </summary>
    private void OnClick_RewardList()
    {
        // Same lock pattern as OnClick_Info, using the reward page instead.
        if (m_isInput) return;
        m_isInput = true;
        UIDialogWebView.ShowDialog("報酬",
                                    "simpleView/Index?page=JokerHouseReward&isWebViewLaunch=1",
                                    UIDialog.CommandType.OK,
                                    (x) => { m_isInput = false; },
                                    UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
                                    false,
                                    false);
    }
    /// <summary>
    /// オープニング再生
    /// </summary>
    private void OnClick_OP()
    {
        if (m_isInput) return;
        m_isInput = true;

        // Hides this screen's panel and leaves input locked. PlayOp receives this screen's path
        // and a one-element list holding opMovieId.
        var panel = gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = 0.0f;
        }

        UISupporter.Instance.PlayOp(
            new List<int>() { opMovieId },
            "Jokerhouse/UIScreenJokerHouseTop",
            // 決定
            null);
    }
    /// <summary>
    /// 集計イベント終了表示
    /// </summary>
    private void OnFinishEventExec()
    {
        // Runs once per screen instance. Unlike ShowUIEventEnd, it shows the got-it check mark and
        // does not touch the reward button, period display or marquee.
        if (!eventExecEnd)
        {
            eventExecEnd = true;        // エンドフラグを立てる
            toggleOver.booleanValue = false;
            objectCardPanel.SetActive(false);
            for (int i = 0; i < objectCardEffects.Count; i++)
            {
                objectCardEffects[i].SetActive(false);
            }
            foreach (UICompositeToggle compositeToggle in toggleAreaCards)
            {
                compositeToggle.gameObject.SetActive(false);
            }
            grayRewardCardObj.SetActive(true);
            alreadyGetIconObj.SetActive(true);
            eventCloseTexture.gameObject.SetActive(true);
            toggleEventEndSpr.booleanValue = true;
        }
    }
    /// <summary>
    /// イベント終了表示済みフラグを立てる
    /// </summary>
    private void OnFinishEventDisplay()
    {
        // Sets the flag at most once.
        if (!eventDisplayEnd)
        {
            eventDisplayEnd = true; // 表示済みフラグを立てる
        }
    }
    /// <summary>
    /// レイド目録遷移
    /// </summary>
    void OnClick_RaidList()
    {
        if (m_isInput) return;
        m_isInput = true;

        // Input unlocks when the raid list dialog closes, or right away if the boss list request
        // fails.
        APIRequestRaidbossList apiReqRaidbossList = new APIRequestRaidbossList();
        APIAgent.Instance.Access<uUserRaidbossList>(
            apiReqRaidbossList,
            (res) =>
            {
                var dialog = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", false, (x) => { m_isInput = false; });
            },
            (e) =>
            {
                // エラー
                m_isInput = false;
            });
    }
    /// <summary>
    /// 各ジョーカーエリア移動ボタン
    /// </summary>
    /// <param name="_v">ボタンの引数</param>
    private void OnClick_Room(UIButtonTween _v)
    {
        if (m_isInput) return;                                                          // 入力を受けない
        m_isInput = true;                                                               // 押した瞬間にそれ以上の入力を受け付けなくする
        // Once the event has ended, the player sees a message and the end view instead of a room,
        // and input is unlocked again.
        if (BattleManager.Instance.CheckEventEnd(BattleManager.QUEST_TYPE.JOKERHOUSE))
        {
            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, null);
            ShowUIEventEnd();
            m_isInput = false;
            return;
        }

        UIDialogJokerHouseRoom.ROOM_TYPE roomType = UIDialogJokerHouseRoom.ROOM_TYPE.NONE;
        List<uAreaListData> areaListData = masterDataManager.Instance.JokerQuestList.worldList[0].areaList;             // 現在は１ワールドのみ
        uAreaListData areaData = null;
        // commandValue 11 selects Diamond, 12 Clover, 13 Spade and 14 Heart. The chosen index is
        // stored in questWork so that, on return, Init knows which area's clear animation to play.
        switch (_v.commandValue)
        {
            case 11:
                roomType = UIDialogJokerHouseRoom.ROOM_TYPE.DIAMOND;
                areaData = areaListData[0];
                masterDataManager.questWork.SelectedJokerAreaIndex = UIScreenJokerHouseTop.JokerAreaIndex.Diamond;    // UIScreenJokerHouse_Part2から遷移した際にアニメーションを再生するため
                break;
            case 12:
                roomType = UIDialogJokerHouseRoom.ROOM_TYPE.CLOVER;
                areaData = areaListData[1];
                masterDataManager.questWork.SelectedJokerAreaIndex = UIScreenJokerHouseTop.JokerAreaIndex.Clover;
                break;
            case 13:
                roomType = UIDialogJokerHouseRoom.ROOM_TYPE.SPADE;
                areaData = areaListData[2];
                masterDataManager.questWork.SelectedJokerAreaIndex = UIScreenJokerHouseTop.JokerAreaIndex.Spade;
                break;
            case 14:
                roomType = UIDialogJokerHouseRoom.ROOM_TYPE.HEART;
                areaData = areaListData[3];
                masterDataManager.questWork.SelectedJokerAreaIndex = UIScreenJokerHouseTop.JokerAreaIndex.Heart;
                break;
        }

        // カード情報をセットアップ
        uJokerQuestList questlist = masterDataManager.Instance.JokerQuestList;
        // Reads the area again through the stored index. The first quest of the area supplies the
        // ids, progress, name and background values copied into questWork.
        int areaIndex = (int)masterDataManager.questWork.SelectedJokerAreaIndex;
        uWorldListData worldData = questlist.worldList[0];                  // 現在は１ワールドのみ
        uAreaListData areaListDat = worldData.areaList[areaIndex];
        uQuestListData questListData = areaListDat.questList[0];            // 現在はエリアごとにクエストが一つ

        masterDataManager.questWork.SelectAreaData = areaListDat;
        masterDataManager.questWork.SelectWorldId = worldData.worldId;
        masterDataManager.questWork.SelectAreaId = areaListDat.worldAreaId;
        masterDataManager.questWork.SelectQuestId = questListData.worldQuestId;
        masterDataManager.questWork.SelectMissionProgress = questListData.progress;
        // Story mission progress always starts at 0 for these rooms.
        masterDataManager.questWork.SelectStoryMissionProgress = 0;
        masterDataManager.questWork.SelectQuestName = questListData.name;
        masterDataManager.questWork.SelectQuestBaseBG = questListData.displayData6;
        masterDataManager.questWork.SelectQuest3DBG = questListData.displayData7;
        masterDataManager.questWork.SelectQuest2DBG = questListData.displayData8;

        // Registered so that an event-end timeout reloads this screen; Init clears it on the next
        // load.
        UISupporter.EventEndTimeOutCallback = EventTimeOutEndCallback;

        // ジョーカーハウスで使用するカードパターンを設定
        BattleManager.Instance.SetJokerCardPatternFromTop(_v.commandValue);

        UIDialogJokerHouseRoom room = RsGUIManager.ReqDialog<UIDialogJokerHouseRoom>("JokerHouse/UIDialogJokerHouseRoom", true);
        // Gives the room only the reward statuses whose primaryId matches this area's id.
        room.cardRewardData = masterDataManager.Instance.JokerRewardStatus.rewardStatus.FindAll(x => x.primaryId == areaData.worldAreaId);
        // Lets the room switch this screen to the end view.
        room.eventEndCallback = ShowUIEventEnd;
        // OnCloseRoomDialog unlocks input when the room closes.
        room.Boot(roomType, OnCloseRoomDialog);
    }
    /// <summary>
    /// 集計イベント終了処理
    /// </summary>
    private void EventTimeOutEndCallback(int num)
    {
        // Reloads this screen through the GUI manager.
        RsGUIManager.ReqScreen("Jokerhouse/UIScreenJokerHouseTop", true, false);
    }
    /// <summary>
    /// 入力制限解除
    /// </summary>
    private void OnCloseRoomDialog()
    {
        // 入力制限解除
        m_isInput = false;

    }
    /// <summary>
    /// ワールド選択ダイアログを表示
    /// </summary>
    private void OnClick_NormalQuest()
    {
        // Raises the front barrier before opening the world select dialog; this handler does not
        // use m_isInput.
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        var dialog = RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect");
        if (dialog != null)
        {
            RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
        }
    }
    /// <summary>
    /// ドラッグ処理
    /// </summary>
    private void OnClick_EnableDrag()
    {
        // Flips the drawer between open and closed on each tap.
        if (dragDrawer.Opened)
        {
            dragDrawer.Opened = false;
        }
        else
        {
            dragDrawer.Opened = true;
        }
    }
    /// <summary>
    /// ドラッグ処理完了コールバック
    /// </summary>
    public void OnCompleteDrag()
    {
        // Inverts the menu toggle each time a drag completes.
        toggleMenu.booleanValue = !toggleMenu.booleanValue;
    }
    // タッチ時に全エリアクリア演出を終了
    public void OnClick_touchObject()
    {
        // Started with StartCoroutine directly, unlike the other coroutines here.
        StartCoroutine(HideClearAnimation());
    }
    /// <summary>
    /// 特殊報酬カードタップ時の処理
    /// </summary>
    public void OnClick_SpecialReward()
    {
        // Builds the same reward id, count, category and name as the room-clear path in Init, with
        // the same fallbacks to 0 and empty.
        ExtendRewardData rewardData = null;

        uJokerQuestList jokerQuestList = masterDataManager.Instance.JokerQuestList;
        if (jokerQuestList != null)
        {
            if (jokerQuestList.worldList != null && !jokerQuestList.worldList.IsNullOrEmpty<uWorldListData>())
            {
                rewardData = UISupporter.GetJokerGrandReward(jokerQuestList.worldList[0].worldId);
            }
        }

        int itemId = rewardData == null ? 0 : rewardData.AssetValue;
        int itemNum = rewardData == null ? 0 : rewardData.AssetNum;
        masterDataManager.eAssetCategory category = (masterDataManager.eAssetCategory)(rewardData == null ? 0 : rewardData.AssetCategoryId);
        string itemName = rewardData == null ? string.Empty : rewardData.ConvartRewardData().GetRewardName();
        // Appends ×count only for a known name with more than one item.
        if (!itemName.Equals(string.Empty) && itemNum > 1)
        {
            itemName = itemName + "×" + itemNum;
        }

        var dlg = RsGUIManager.ReqDialog<UIDialogJokerHouseGetSpecialItem>("JokerHouse/UIDialogEventJokerHouseGetSpecialItem_BU0303");
        dlg.Boot(itemId, category, itemName);
    }
    /// <summary>
    /// 全ワールドクリア演出を終了する処理
    /// </summary>
    private IEnumerator HideClearAnimation()
    {
        // Cleared so the wait below holds until this refresh finishes.
        isAPIConnected = false;

        // Only the marquee text and user status are refreshed here.
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        APIRequestUserMarquee request = new APIRequestUserMarquee();
        request.SetCategory(APIRequestUserMarquee.CATEGORY.JOKER_TOP);
        requestList.Add(request);
        requestList.Add(new APIRequestUserStatus());

        APIAgent.Instance.Access<APIResponseUserMarquee>(
            requestList,
            (res) =>
            {
                messageList = res.MarqueeTextList;
                marquee.SetTextList(messageList);
                marquee.ReStart();

                OnSuccess_JokerHouseTop();
            },
            (e) =>
            {
                // A failed refresh keeps the current messages and lets this coroutine continue.
                OnError_JokerHouseTop(e);
                isAPIConnected = true;
            }
        );

        // Polls once per frame until one of the callbacks sets the flag.
        while (!isAPIConnected)
        {
            yield return null;
        }
        marquee.SetTextList(messageList);
        marquee.ReStart();

        // Restores full alpha on the poco and slide menu panels.
        UIPanel pocoPanel = m_poco.GetComponent<UIPanel>();
        if (pocoPanel != null)
        {
            pocoPanel.alpha = 1.0f;
        }
        UIPanel menuPanel = slideMenuObj.GetComponent<UIPanel>();
        if (menuPanel != null)
        {
            menuPanel.alpha = 1.0f;
        }

        // Before the end the cleared layout is built; after the end the end view is shown instead.
        if (eventState != EventState.EVENT_END)
        {
            OnFinishEventExec();
        }
        else
        {
            m_animTop.isAllClear = true;
            ShowUIEventEnd();
        }

        // Fades out the clear overlay and waits until its alpha falls to 0.01 or below before
        // hiding the result animation. Without a UICanvasWidgetBase on the overlay, the result
        // animation is hidden at once.
        UICanvasWidgetBase canvasBase = clearAnimation.GetComponent<UICanvasWidgetBase>();
        if (canvasBase != null)
        {
            canvasBase.ProcFadeOut();
            while (clearAnimation.alpha > 0.01f)
            {
                // Yielding 0 waits one frame.
                yield return 0;
            }
        }
        m_animTop.HideResultAnimation();

    }

    private void OnSuccess_JokerHouseTop()
    {
        // Ends the waits in Init and HideClearAnimation.
        isAPIConnected = true;
    }
    private void OnError_JokerHouseTop(APIError e)
    {
    }
    private void SetRaidAppearInfo()
    {
        // Shows the raid list button when isAnyRaidbossAppear is nonzero and hides it when it is
        // zero. Nothing changes if the occurrence data or the button is missing.
        if(masterDataManager.Instance.UserRaidbossOccurrence != null)
        {
            bool isRaidAppear = false;
            if (masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != 0)
            {
                isRaidAppear = true;
            }
            else
            {
                isRaidAppear = false;
            }
            if (buttonRaidList != null)
            {
                buttonRaidList.SetActive(isRaidAppear);
            }
        }
    }
    #endregion
    #region Other
    /// <summary>
    /// イベント状態
    /// </summary>
    public enum EventState
    {
        /// <summary>
        /// The numeric values double as toggleDay.indexValue.
        /// </summary>
        OPEN = 0,           // 開催中
        LAST_DAY,           // 最終日
        EVENT_END,          // イベント終了
        MAX
    }
    #endregion
}
