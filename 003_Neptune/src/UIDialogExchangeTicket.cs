/*
 * Shows the ticket exchange dialog. Init sets up the footer back button according to fromScreen
 * and sends a hidden batch of API requests. It then checks m_isAccess every frame until the
 * callback sets it to 1 (success) or 2 (failure, which ends in InitFailed). After success it
 * copies the shop data into the UISupporter singleton and builds a banner for each open exchange
 * that has a shop inside its time window. The banner widgets are collected in m_targetList, and
 * OnShown fades in canvas and, only if banners exist, canvas2, which ends the auto-play started at
 * the top of Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

//==================================
// チケット交換専用
//==================================

public class UIDialogExchangeTicket : UIDialog
{
    /// <summary>
    /// Selects the back-button setup in Init: GachaTop and BlackMarket have fixed handlers, and any
    /// other value (Gacha) uses the action and index passed to SetCommonBackButton.
    /// </summary>
    public enum FromScreen
    {
        BlackMarket = 0,
        GachaTop = 1,
        Gacha = 2,
    }

    [SerializeField]
    private UICanvasWidgetBase canvas;
    [SerializeField]
    private UICanvasWidgetBase canvas2;

    [SerializeField]
    private UITable Table_List;
    [SerializeField]
    private UIPanel Panel_List;

    [SerializeField]
    private GameObject Go_Footer;

    private UIPartsPocoSystem pocoSys;

    /// <summary>
    /// 0 while the request batch is pending, 1 after success, 2 after an API error; Init's wait
    /// loop reads it once per frame.
    /// </summary>
    private int m_isAccess = 0;
    /// <summary>
    /// Banner widgets built by CreateExchangeList and handed to canvas2 so they animate in; when it
    /// is empty, canvas2 is neither brought in nor faded.
    /// </summary>
    private List<UIWidget> m_targetList = new List<UIWidget>();
    private bool m_isClick = false;

    public bool IsFromGacha = false;
    public FromScreen fromScreen = FromScreen.BlackMarket;
    private Action callbackCommonBack = null;
    private int indexCommonBack = 0;

    /// <summary>
    /// Has an effect only if called before Init runs, because Init reads both fields once when it
    /// sets up the button; otherwise Init passes the default null action and index 0.
    /// </summary>
    public void SetCommonBackButton(Action action, int index)
    {
        callbackCommonBack = action;
        indexCommonBack = index;
    }

    protected override IEnumerator Init()
    {
        // Paired with FinishAutoPlay at the end of StartInitAnim, so auto-play covers the request
        // wait, the list build and the fade-in.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        this.pocoSys = UIPartsPocoSystem.Create(this.Go_Footer);
        var commonBack = UIPartsCommonBack.Create(this.Go_Footer);
        switch (this.fromScreen)
        {
            case FromScreen.GachaTop:
            commonBack.ForceSetButton("Gacha/UIScreenGachaTop", 14);
            break;
            case FromScreen.BlackMarket:
            commonBack.ForceSetButtonFunc(this.OnClick_BackButton, 23);
            break;
            default:
            commonBack.ForceSetButtonFunc(this.callbackCommonBack, this.indexCommonBack);
            break;
        }

        // The request goes out before anything is built; the shop data copied from
        // masterDataManager below is read only after the wait loop reports completion.
        this.AccessShopList();

        while (this.m_isAccess == 0) yield return null;
        // On failure Init stops here through InitFailed, so the shop data is not copied and no
        // banners are built.
        if (this.m_isAccess == 2) { this.InitFailed(); yield break; }

        // Each Find returns null when no exchange entry has that shopId, so the matching
        // UISupporter property can become null; if ShopList or its exchange list is null, these
        // three properties are left as they were.
        if(masterDataManager.Instance.ShopList != null && masterDataManager.Instance.ShopList.exchange != null ) {
            // 通常ブラックマーケットアイテム
            uShopListData _data_normal = masterDataManager.Instance.ShopList.exchange.Find(x => x.shopId == 6);
            RsSingleton<UISupporter>.Instance.BlackMarketItem = _data_normal;

            // 通常ブラックマーケット - セット
            uShopListData _data_normal_set = masterDataManager.Instance.ShopList.exchange.Find(x => x.shopId == 9);
            RsSingleton<UISupporter>.Instance.BlackMarketSet = _data_normal_set;

            // 通常ブラックマーケット - 引換券
            uShopListData _data_normal_ticket = masterDataManager.Instance.ShopList.exchange.Find(x => x.shopId == 12);
            RsSingleton<UISupporter>.Instance.BlackMarketTicket = _data_normal_ticket;
        }

        // 交換所
        RsSingleton<UISupporter>.Instance.ExchangeTicketShopList = masterDataManager.Instance.ShopList != null ? masterDataManager.Instance.ShopList.exchange : null;

        // CreateExchangeList looks shops up in ExchangeTicketShopList, so it must run after that
        // property is assigned above.
        CreateExchangeList();
        yield return null;

        this.m_isClick = false;
        this.canvas.CanvasIn();

        // The targets of canvas2 are cleared on every Init but refilled only when banners exist,
        // so with no banners canvas2 keeps no targets and is not brought in.
        this.canvas2.ClearTargetList();
        if(this.m_targetList != null && this.m_targetList.Count > 0) {
            this.canvas2.AddTargetList(0, m_targetList, null, null);
            this.canvas2.CanvasIn();
        }
    }

    protected override void OnShown()
    {
        base.OnShown();
        // The fade-in runs separately from Init and reads m_targetList, so it relies on Init
        // having built the banner list first.
        RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
    }
    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());

        if(this.m_targetList != null && this.m_targetList.Count > 0) {
            yield return RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
        }
        // Ends the auto-play state started at the beginning of Init.
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();

        // pocoSys stays null until Init creates it, so a focus event that arrives earlier skips
        // ProcInit.
        if (this.pocoSys != null) this.pocoSys.ProcInit();
    }

    /// <summary>尚初期化が完了していないこのタイミングで、交換所のリストをリクエストしておく</summary>
    private void AccessShopList()
    {
        // Resets the state to pending so that Init's wait loop blocks until this batch answers.
        this.m_isAccess = 0;

        List<APIRequestBase> requests = new List<APIRequestBase>();

        // User status and item list are always requested; the shop list and new-information
        // requests are added only when there is data for them.
        requests.Add(new APIRequestUserStatus());
        requests.Add(new APIRequestItemList());

        if (masterDataManager.Instance.ExchangeTicketShopConstList != null)
        {
            var _request = new APIRequestShopList();
            _request.shopType = 2;

            if (masterDataManager.Instance.ExchangeTicketShopConstList.shopList != null && masterDataManager.Instance.ExchangeTicketShopConstList.shopList.Count > 0)
            {
                // Ids 6, 9 and 12, the ones Init later looks up, always come first, followed by
                // each id in every entry's shopIdList with no duplicate removal; for example,
                // lists [20] and [21, 22] give [6, 9, 12, 20, 21, 22].
                List<object> _data = new List<object>();
                _data.Add(6);
                _data.Add(9);
                _data.Add(12);

                foreach (var data in masterDataManager.Instance.ExchangeTicketShopConstList.shopList)
                {
                    if (data.shopIdList != null && data.shopIdList.Count > 0)
                    {
                        for(int i = 0; i < data.shopIdList.Count; i++) {
                            _data.Add(data.shopIdList[i]);
                        }
                    }
                }
                LogHelper.Log("dev_log _____ shop_ids.Count : " + _data.Count);
                // _data already holds the three fixed ids, so the request is added whenever
                // shopList is non-empty.
                if (_data.Count > 0) {
                    _request.shopIdList = _data;
                    requests.Add(_request);
                }
            }
        }

        var _requestShopNewInfomation = new APIRequestShopNewInformation();
        // This block checks ExchangeTicketShopConstList for null as the one above does.
        if (masterDataManager.Instance.ExchangeTicketShopConstList != null && masterDataManager.Instance.ExchangeTicketShopConstList.shopList != null && masterDataManager.Instance.ExchangeTicketShopConstList.shopList.Count > 0){
            // Collects each entry's newPlaceId when it is positive, plus the positive values of
            // newPlaceIdList when isList is 1; for example, newPlaceId 5 with isList 0 and list
            // [7] gives [5].
            List<object> _data = new List<object>();

            foreach (var data in masterDataManager.Instance.ExchangeTicketShopConstList.shopList)
            {
                if (data.newPlaceId > 0)
                {
                    _data.Add(data.newPlaceId);
                }
                if (data.isList == 1 && data.newPlaceIdList != null && data.newPlaceIdList.Count > 0)
                {
                    for (int i = 0; i < data.newPlaceIdList.Count; i++)
                    {
                        if (data.newPlaceIdList[i] > 0)
                        {
                            _data.Add(data.newPlaceIdList[i]);
                        }
                    }
                }
            }

            LogHelper.Log("dev_log _____ place_ids.Count : " + _data.Count);

            // If no positive place id was found, the new-information request is created but not
            // added to the batch.
            if (_data.Count > 0)
            {
                _requestShopNewInfomation.placeIds = _data;

                requests.Add(_requestShopNewInfomation);
            }
        }

        // The success callback ignores its uUserStatus argument and only marks completion; the
        // error callback only marks failure.
        APIAgent.Instance.AccessHidden(requests,
        (uUserStatus res) =>
        {
            this.m_isAccess = 1;
        },
        (APIError e) =>
        {
            this.m_isAccess = 2;
        });
    }

    private void CreateExchangeList()
    {
        // Cleared so that only banners from this build are handed to canvas2.
        m_targetList.Clear();

        if (masterDataManager.Instance.ExchangeTicketShopConstList != null && masterDataManager.Instance.ExchangeTicketShopConstList.shopList != null && masterDataManager.Instance.ExchangeTicketShopConstList.shopList.Count > 0)
        {
            // Opening windows are checked against the user time held in master data, not the
            // device clock; DateTime.Parse throws if that string is not a valid date.
            System.DateTime now = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

            foreach (var _data in masterDataManager.Instance.ExchangeTicketShopConstList.shopList)
            {
                if(_data.isOpen == 1) {
                    // _isFlag starts true. The first shop that has both times set and is in its
                    // window ends the loop with true, while a missing shop or one outside its
                    // window sets false and the loop goes on. For example, ids [30, 31] with 30
                    // out of window and 31 in window end true; if both are out of window the
                    // result is false.
                    bool _isFlag = true;
                    // shopIdList is null-checked here, as in AccessShopList.
                    for (int i = 0; _data.shopIdList != null && i < _data.shopIdList.Count; i++)
                    {
                        // Each id is looked up in the shop data that Init stored after the request
                        // batch returned.
                        uShopListData _shop = RsSingleton<UISupporter>.Instance.ExchangeTicketShopList.Find(x => x.shopId == _data.shopIdList[i]);
                        if (_shop != null)
                        {
                            if (!RsUtil.IsNullOrEmpty(_shop.shopOpenTime) && !RsUtil.IsNullOrEmpty(_shop.shopCloseTime))
                            {
                                if (UISupporter.IsIncludeBetweenStartEndTime(now, _shop.shopOpenTime, _shop.shopCloseTime))
                                {
                                    // これなら表示に使える
                                    _isFlag = true;
                                    break;
                                }
                                else
                                {
                                    _isFlag = false;
                                }
                            }
                        }
                        else
                        {
                            _isFlag = false;
                        }
                    }

                    if (_isFlag)
                    {
                        // The banner is parented under Table_List and boots as a coroutine, so it
                        // may still be loading when its widget is added to m_targetList.
                        UIPartsExchangeTicketBanner _parts = RsGUIManager.CreateUI<UIPartsExchangeTicketBanner>("BlackMarket/UIPartsExchangeTicketBanner", this.Table_List.gameObject, true);

                        _parts.ExchangeBannerData = _data;
                        _parts.Table_Parent = Table_List;
                        _parts.Panel_Parent = Panel_List;
                        RsUtil.StartCoroutineSafe(this, _parts.Boot());
                        m_targetList.Add(_parts.GetComponent<UIWidget>());
                    }
                }
            }
        }
        // Reposition runs even when no banner was added.
        this.Table_List.Reposition();
    }

    /// <summary>戻るボタン</summary>
    public override void OnClick_BackButton()
    {
        // The fade runs inside an auto-play bracket, and the base back handling runs only after
        // the canvas has faded out.
        RsUtil.StartCoroutineSafe(this, this.FadeOut());
    }
    private IEnumerator FadeOut()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false));
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
       
        base.OnClick_BackButton();
    }

    private void OnClick_HelpButton()
    {
        // Opens the help page in a web-view dialog with an OK command and no callback.
        UIDialogWebView.ShowDialog(string.Empty, string.Format("help/HelpView/?helpId=10&isWebViewLaunch=1&id=section13"), UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }
}
