/*
 * Runs a mission dialog with normal, daily and limited tabs. Init fetches clear counts, pools the
 * item and detail prefabs, sets the header and loads the normal tab. Tab clicks and the closing of
 * a reward dialog all go through TabChange: it starts the tab's list request, fades out and
 * destroys the old items, waits for the response, then builds one item per entry into the table.
 * CurrentTab and the three list fields are shared state. CurrentTab changes only when a tab switch
 * finishes, and both SetHeader and APIAccess_Receive read it. Tapping an item either claims its
 * reward with a batched request or opens a detail dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッショントップ
/// </summary>
public class UIDialogMissionTop : UIDialog
{
	// 通常 - デイリー - 期間限定
    public enum MissionTab
    {
        /// <summary>
        /// The order matters: AccessAPI, SetHeader, TabChange and APIAccess_Receive compare against
        /// these values, and any value other than Daily or Limited is treated as Normal.
        /// </summary>
        Normal,
        Daily,
        Limited
    }
    // 現在のタブ
    private MissionTab CurrentTab = MissionTab.Normal;

    // アニメファレンス
	[SerializeField]
    private UICanvasWidgetBase canvas;
	[SerializeField]
    private UICanvasWidgetBase canvasList;
	[SerializeField]
    private UIScrollView scroll;
	[SerializeField]
    private UITable table;
	[SerializeField]
    private UIWidget reaction;
    [SerializeField]
    private UILabel Label_NoMission;

    [SerializeField]
    private UITexture Texture_BannerNormal;
    [SerializeField]
    private UITexture Texture_BannerDaily;
    [SerializeField]
    private UITexture Texture_BannerLimited;
    [SerializeField]
    private UICompositeToggle Toggle_TabNormal;
    [SerializeField]
    private UICompositeToggle Toggle_TabDaily;
    [SerializeField]
    private UICompositeToggle Toggle_TabLimited;
    [SerializeField]
    private UILabel Label_LimitedStartEndTime;
    [SerializeField]
    private UIBadgeHome Badge_Normal;
    [SerializeField]
    private UIBadgeHome Badge_Daily;
    [SerializeField]
    private UIBadgeHome Badge_Limited;

    // ミッションデータ
    uMissionNormalList NormalList=null;						// 通常
	APIResponseMissionDailyList DailyList=null;				// デイリー
	APIResponseMissionLimitedList LimitedList=null;		// 期間限定

    /// <summary>
    /// タイトルバナー
    /// </summary>
	private UITexture Texture_Banner( MissionTab _missionTab )
    {
        if (_missionTab == MissionTab.Daily)
            return Texture_BannerDaily ;
        else if (_missionTab == MissionTab.Limited)
            return Texture_BannerLimited;
        // Normal and any other value fall through to the normal banner.
        return Texture_BannerNormal;
    }

    /// <summary>
    /// 初期化
    /// </summary>
	protected override IEnumerator Init()
    {
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestMissionNormalClearCount());
		// The response handlers are empty. The request is awaited before SetHeader, which reads
		// the counts from masterDataManager rather than from this callback.
		yield return APIAgent.Instance.Access
			<uMissionClearCount>(
				requestList,
				(res) => { },
				(err) => { }
				);

        canvas.CanvasIn();
        // These two paths must match the ones released in OnDestroy.
        RsGUIManager.PoolPrefabUI<UIPartsMissionListItem>("Mission/UIPartsMissionListItem");
        RsGUIManager.PoolPrefabDialog<UIDialogMissionDetail>("Mission/UIDialogMissionDetail");

        SetHeader( CurrentTab );

        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

        // Started rather than awaited, so Init finishes while the first list is still loading.
        RsUtil.StartCoroutineSafe(this, TabChange(MissionTab.Normal));

        yield break;
    }

    /// <summary>
    /// 表示時に呼ばれる。
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();
    }

    /// <summary>
    /// アクティブウィンドウになった時に呼ばれます。
    /// </summary>
    protected override void OnFocusIn()
    {
        base.OnFocusIn();
    }

    /// <summary>
    /// 破棄時に呼ばれる
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Releases the two prefabs pooled in Init, using the same paths.
        RsGUIManager.ReleasePrefabUI("Mission/UIPartsMissionListItem");
        RsGUIManager.ReleasePrefabDialog("Mission/UIDialogMissionDetail");
    }
    
    /// <summary>
    /// APIアクセス
    /// </summary>
	private Coroutine AccessAPI( MissionTab _missionTab )
    {
		if(_missionTab == MissionTab.Daily)
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestMissionDailyList());
			// Each branch returns the running coroutine so TabChange can start the request first
			// and wait on it later.
			return APIAgent.Instance.Access
				<APIResponseMissionDailyList>(
					requestList,
					(res) => {
						// Only this success path writes the field. The error handler is empty, so
						// a failed request leaves the previous value in place.
						DailyList = res;
					},
					(e) => {}
					);
		}
		else if(_missionTab == MissionTab.Limited)
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestMissionLimitedList());
			return APIAgent.Instance.Access
				<APIResponseMissionLimitedList>(
					requestList,
					(res) => {
			            LimitedList = res;
					},
					(e) => {}
					);
		}
		else
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestMissionNormalList());
			return APIAgent.Instance.Access
				<uMissionNormalList>(
					requestList,
					(res) => {
			            NormalList = res;
					},
					(e) => {}
					);
		}

    }

    /// <summary>
    /// The three tab handlers start TabChange the same way. Nothing here blocks a second change
    /// while one is still running.
    /// </summary>
    void OnClick_NormalTab() {
        RsUtil.StartCoroutineSafe(this, TabChange(MissionTab.Normal));
    }
    void OnClick_DailyTab() {
        RsUtil.StartCoroutineSafe(this, TabChange(MissionTab.Daily));
    }
    void OnClick_LimitedTab() {
        RsUtil.StartCoroutineSafe(this, TabChange(MissionTab.Limited));
    }

    /// <summary>
    /// 表示タブ切り替え
    /// </summary>
    private IEnumerator TabChange(MissionTab _nextTab)
    {
        // StartAutoPlay here is paired with FinishAutoPlay at the end of this coroutine.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// The request starts before the fade-out so the network wait overlaps the animation, and
		// it is awaited below.
		Coroutine coruAPI = AccessAPI(_nextTab);
		if (table.GetChildList().Count > 0)
        {
            // Old items are faded out, removed from target list 0 and destroyed only when the
            // table has children, so on first load this step is skipped.
            yield return RsUtil.StartCoroutineSafe(this, canvasList.FadeOut(false, false));
            canvasList.ClearTargetList(0, true);

            canvasList.CanvasOut();
            foreach(Transform t in table.GetChildList())
				Destroy( t.gameObject );

        }

		Label_NoMission.gameObject.SetActive(false);
        yield return coruAPI;
        
        // Called while CurrentTab still holds the old tab, so SetHeader tweens from the old banner
        // to the new one.
        SetHeader( _nextTab );

        // The count comes from missionList for daily and limited, and from categoryList for
        // normal. A null response or a null list gives 0 and shows the no-mission label.
        int nCnt = 0;        
        if (_nextTab == MissionTab.Daily)
        {
			if(DailyList != null && DailyList.missionList != null)
				nCnt = DailyList.missionList.Count;
        }
        else if (_nextTab == MissionTab.Limited)
        {
			if(LimitedList != null && LimitedList.missionList != null)
				nCnt = LimitedList.missionList.Count;
        }
        else
        {
            if (NormalList != null && NormalList.categoryList != null)
                nCnt = NormalList.categoryList.Count;
        }

        if (nCnt == 0)
        {
            Label_NoMission.gameObject.SetActive(true);
        }
        else
        {
			List<UIWidget> widgetMissionList = new List<UIWidget>();
            if (_nextTab == MissionTab.Daily)
            {
				foreach(uMissionDailyListData _d in DailyList.missionList)
				{
					UIPartsMission parts = RsGUIManager.CreateUI<UIPartsMission>("mission/UIPartsMissionDaily", table.gameObject);
					parts.Boot(_d, OnClick_MissionParts);
					widgetMissionList.Add(parts.GetComponent<UIWidget>());
				}
            }
            else if (_nextTab == MissionTab.Limited)
            {
				foreach (uMissionLimitedListData _d in LimitedList.missionList) {
					UIPartsMission parts = RsGUIManager.CreateUI<UIPartsMission>("mission/UIPartsMissionLimited", table.gameObject);
					parts.Boot(_d, OnClick_MissionParts);
					widgetMissionList.Add(parts.GetComponent<UIWidget>());
				}

            }
            else
            {
				foreach(uMissionNormalListData _d in NormalList.categoryList)
				{
					// Categories with id 4 get no list item but are still included in nCnt above.
					if(_d.normalMissionCategoryId == 4)	// 特例デイリー処理
						continue;
					UIPartsMissionNormal parts = RsGUIManager.CreateUI<UIPartsMissionNormal>("mission/UIPartsMissionNormal", table.gameObject);
					parts.Boot(_d, OnClick_MissionParts);
					widgetMissionList.Add(parts.GetComponent<UIWidget>());
				}
            }

            // The reaction widget is hidden while the table lays out its new children and the
            // scroll view resets, then shown again.
            reaction.gameObject.SetActive(false);
            table.Reposition();
            scroll.ResetPosition();
            reaction.gameObject.SetActive(true);

			// Slot 0 is the same slot cleared in the fade-out step and in the reward dialog
			// callback.
			canvasList.AddTargetList(0, widgetMissionList);
            canvasList.CanvasIn();
        }

        yield return RsUtil.StartCoroutineSafe(this, canvasList.FadeIn());

        // Set only after the fade-in, so a reward claimed during the switch still uses the
        // previous tab's request type.
        CurrentTab = _nextTab;
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    /// <summary>
    /// ヘッダー設定
    /// </summary>
    void SetHeader( MissionTab _nextTab )
    {
        // All values default to zero or closed when no clear-count data is loaded.
        int _nStatusNormal = 0;
        int _nStatusDaily = 0;
        int _nStatusLimited = 0;
        bool _nStatusDailyIsOpen = false;
        bool _nStatusLimitedIsOpen = false;
        uMissionClearCount _userStatus = masterDataManager.Instance.UserMissionClearCount;
        if (_userStatus != null)
        {
            _nStatusNormal = _userStatus.normalMissionClearCnt;
            _nStatusDaily = _userStatus.dailyMissionClearCnt;
            _nStatusLimited = _userStatus.limitedMissionClearCnt;
            _nStatusDailyIsOpen = _userStatus.dailyMissionIsOpen;
            _nStatusLimitedIsOpen = _userStatus.limitedMissionIsOpen;
        }
        
        // タイトルバナー
        if (_nextTab == CurrentTab)
        {
            // Same tab (as from Init): alpha is set directly, showing the selected banner and
            // dropping the other two to the small alpha value.
            Texture_Banner(MissionTab.Normal).alpha = _nextTab == MissionTab.Normal ? 1.0f : 0.003921569f;
            Texture_Banner(MissionTab.Daily).alpha = _nextTab == MissionTab.Daily ? 1.0f : 0.003921569f;
            Texture_Banner(MissionTab.Limited).alpha = _nextTab == MissionTab.Limited ? 1.0f : 0.003921569f;
        }
        else
        {
            // Different tab: the new banner tweens to full alpha and the old one fades out over
            // 0.5 seconds.
            TweenAlpha.Begin(Texture_Banner(_nextTab).gameObject, 0.5f, 1.0f);
            TweenAlpha.Begin(Texture_Banner(CurrentTab).gameObject, 0.5f, 0.003921569f);
        }        

        // 期間限定の期間設定
        if(Label_LimitedStartEndTime)
        {
            // The open flag can only be true when _userStatus is non-null, so the dereference
            // below is reached only with data.
            if (_nStatusLimitedIsOpen)
            {
                Label_LimitedStartEndTime.gameObject.SetActive(true);
                // The start date is formatted as month/day and the end date as month/day
                // hour:minutes.
                Label_LimitedStartEndTime.text = string.Format("{0}～{1}まで", _userStatus.LimitedMissionStart.ToString("M/d"), _userStatus.LimitedMissionEnd.ToString("M/d H:mm"));
            }
            else
            {
                Label_LimitedStartEndTime.gameObject.SetActive(false);
            }
        }

        // タブ
		Badge_Normal.Boot(_nStatusNormal);
		// Badges always show the clear counts, whichever tab is selected.
		Badge_Daily.Boot(_nStatusDaily);
        Badge_Limited.Boot(_nStatusLimited);        
        // 期間限定文言のチェンジ
        if (_nextTab == MissionTab.Daily)
        {
            // The selected tab gets index 0. The others get 1 when open and 2 when closed. Normal
            // uses a boolean that is false only when it is selected. For example, on the Limited
            // tab with daily closed, Normal is true, Daily is 2 and Limited is 0.
            Toggle_TabNormal.booleanValue = true;
            Toggle_TabDaily.indexValue = 0;
            Toggle_TabLimited.indexValue = _nStatusLimitedIsOpen ? 1 : 2;
        }
        else if (_nextTab == MissionTab.Limited)
        {
            Toggle_TabNormal.booleanValue = true;
            Toggle_TabDaily.indexValue = _nStatusDailyIsOpen ? 1 : 2;
            Toggle_TabLimited.indexValue = 0;
        }
        else
        {
            Toggle_TabNormal.booleanValue = false;
            Toggle_TabDaily.indexValue = _nStatusDailyIsOpen ? 1 : 2;
            Toggle_TabLimited.indexValue = _nStatusLimitedIsOpen ? 1 : 2;
        }
    }

    /// <summary>
    /// ボタンを押した
    /// </summary>
	private void OnClick_MissionParts(uMissionListData _missionData)
	{
		// Only these three statuses are handled. Any other status does nothing.
		if(_missionData.status == uMissionListData.STATUS.RECEIVE)
		{	// 受領済み - 特に何もしない
			return;
		}
		else if(_missionData.status == uMissionListData.STATUS.CLEAR)
		{	// 受領ボタン(緑)押下 - ミッション達成お知らせモーダル
			APIAccess_Receive(_missionData);
		}
		else if(_missionData.status == uMissionListData.STATUS.NOT_CLEAR)
		{	// 挑戦ボタン(青)押下 - ミッション詳細モーダルを表示
			UIDialogMissionDetail dialog = RsGUIManager.ReqDialog<UIDialogMissionDetail>("Mission/UIDialogMissionDetail");
			dialog.Boot(_missionData);
		}
	}

    /// <summary>
    /// ミッション受領APIアクセス
    /// </summary>
	private void APIAccess_Receive(uMissionListData _missionData)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
        // Chosen from CurrentTab, not from the item, so the request type follows the most recently
        // completed tab switch.
        if (CurrentTab == MissionTab.Daily)
        {
            var _req = new APIRequestMissionDailyRewardReceive();
            _req.dailyMissionId = _missionData.MissionId;
            requestList.Add(_req);
        }
        else if (CurrentTab == MissionTab.Limited)
        {
            var _req = new APIRequestMissionLimitedRewardReceive();
            _req.limitedMissionId = _missionData.MissionId;
            requestList.Add(_req);
        }
        else
        {
            var _req = new APIRequestMissionNormalRewardReceive();
            _req.missionId = _missionData.MissionId;
            requestList.Add(_req);
        }
        // Clear counts, user status and my-page data are requested in the same batch as the claim,
        // so the counts SetHeader reads can be refreshed along with it.
        requestList.Add(new APIRequestMissionNormalClearCount());
        requestList.Add(new APIRequestUserStatus());
        requestList.Add(new APIRequestUserMypage());
		APIAgent.Instance.Access
			<uMissionRewardList>(
				requestList,
				OnSuccess_ReceiveReward,
				(err) => { }
				);
	}

    /// <summary>
    /// 更新完了
    /// </summary>
	private void OnSuccess_ReceiveReward(uMissionRewardList res)
	{
		// Returns without showing a dialog or reloading the list when no reward came back.
		if(res == null || res.rewardList == null || res.rewardList.Count == 0)
			return;
        // When this dialog closes, its callback reloads the current tab and rebuilds the list from
        // a fresh request.
        UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (r) =>
            {
                RsUtil.StartCoroutineSafe(this, TabChange(CurrentTab));
            });
		dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		// Only the first reward in the list is passed to the dialog.
		dialog.SetRewardData(res.rewardList[0]);
        dialog.DirectTitle = "ミッション達成報酬";
        dialog.Callback = () =>
        {
            // Clears list slot 0 and destroys the items. The reload on close sees an empty table
            // and skips its fade-out step.
            canvasList.ClearTargetList(0, true);
            foreach(Transform t in table.GetChildList())
                Destroy(t.gameObject);
        };
	}

    /// <summary>
    /// 手引き押下
    /// </summary>
	private void OnClickTowa()
    {
        // Opens the help page in a web view dialog with an OK command and no callback.
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=9&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

}
