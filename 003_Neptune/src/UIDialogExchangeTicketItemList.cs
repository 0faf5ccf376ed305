/*
 * Lists the products of one exchange shop, selected earlier through UISupporter's
 * ExchangeTicketShopId and related ticket fields. Init loads the header and ticket icon, fills in
 * the cost and held-count labels, then builds one row per product: job rows when IsExchangeJob is
 * set, arms rows otherwise. Three blank spacer widgets follow the rows, and the rows go to canvas2
 * for its fade-in. Every row reports back through cb_UpdateOrbNum, which recounts the held tickets
 * and forwards to this dialog's Callback. The sort dialog calls ChangeSortType, which rebuilds the
 * rows in the order of masterDataManager.userOrbCardListSort.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

//==================================
// チケット交換用 - 交換所
//==================================

public class UIDialogExchangeTicketItemList : UIDialog
{
    /// <summary>
    /// Run after each exchange in a row and again when backing out, before the fade; it may be
    /// null.
    /// </summary>
    [HideInInspector]
    public Action Callback;

    [SerializeField]
    private UICanvasWidgetBase canvas;
    [SerializeField]
    private UICanvasWidgetBase canvas2;

    [SerializeField]
    private UITexture Tex_Header;                        // ヘッダー画像
    [SerializeField]
    private UICompositeToggle Toggle_CostNum;           // 消費数表示
    [SerializeField]
    private List<UILabel> Label_CostNum;             // 消費数表示
    [SerializeField]
    private UITexture Tex_Ticket;                       // アイテム画像
    [SerializeField]
    private UILabel Label_TicketNum;             // アイテム所持数表示
    [SerializeField]
    private UIScrollView scrollView;                      // ScrollView
    [SerializeField]
    private UITable listTable;                            // Grid

    [SerializeField]
    private GameObject Go_Footer;
    [SerializeField]
    private UICompositeToggle Toggle_SortButton;
    private UIPartsPocoSystem pocoSys;

    private List<UIWidget> m_targetList = new List<UIWidget>();
    private bool m_isClick = false;



    protected override IEnumerator Init()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        // Marks the current card inventory processing in the shared master data manager as a
        // ticket exchange.
        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.TicketExchange;

        this.pocoSys = UIPartsPocoSystem.Create(this.Go_Footer);
        yield return null;

        // ヘッダー画像
        yield return RsSingleton<RsAssetManager>.Instance.LoadExchangeTicketHeaderAsync(RsSingleton<UISupporter>.Instance.ExchangeTicketId, (x) => this.Tex_Header.material = x);

        // The toggle first takes IsExchangeKira, then is hidden for job exchanges or when the cost
        // type is 0; either condition alone hides it.
        if (this.Toggle_CostNum != null)
        {
            this.Toggle_CostNum.booleanValue = RsSingleton<UISupporter>.Instance.IsExchangeKira;

            if (RsSingleton<UISupporter>.Instance.IsExchangeJob) this.Toggle_CostNum.gameObject.SetActive(false);

            if(RsSingleton<UISupporter>.Instance.ExchangeTicketCostType == 0)
            {
                this.Toggle_CostNum.gameObject.SetActive(false);
            }
            
        }
        // A cost type of -1 shows the "フリー" label; every other value, including 0, is printed as a
        // number, so 3 shows "3".
        if (this.Label_CostNum != null && this.Label_CostNum.Count > 0)
        {
            foreach(var label in Label_CostNum)
            {
                if (RsSingleton<UISupporter>.Instance.ExchangeTicketCostType == -1)
                {
                    label.text = "フリー";
                }
                else { 
                    label.text = RsSingleton<UISupporter>.Instance.ExchangeTicketCostType.ToString();
                }
            }
        }
        if (this.Label_TicketNum != null)
        {
            // "{0:#,0}" adds group separators and never leaves the field empty: 12345 shows as
            // "12,345" in a culture that uses commas, and 0 shows as "0".
            Label_TicketNum.text = string.Format("{0:#,0}", RsSingleton<UISupporter>.Instance.ExchangeTicketItemNum);
        }
        // Not waited for; the icon is set when loading finishes, and a null result leaves the
        // current texture in place.
        RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(RsSingleton<UISupporter>.Instance.ExchangeTicketItemId, (x) => { if (x != null) { this.Tex_Ticket.mainTexture = x; } });


        // The rows must exist before canvas2 gets its targets below, so Init waits for the whole
        // build, including its two-frame scroll view toggle.
        yield return RsUtil.StartCoroutineSafe(this, CreateExchangeList());


        this.m_isClick = false;
        this.canvas.CanvasIn();

        this.canvas2.ClearTargetList();
        // An empty shop leaves m_targetList empty, so canvas2 is neither brought in nor faded.
        if (this.m_targetList != null && this.m_targetList.Count > 0)
        {
            this.canvas2.AddTargetList(0, m_targetList, null, null);
            this.canvas2.CanvasIn();
        }
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
    }
    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());

        if (this.m_targetList != null && this.m_targetList.Count > 0)
        {
            yield return RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
        }
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();

        if (this.pocoSys != null) this.pocoSys.ProcInit();
    }

    /// <summary>交換数更新</summary>
    private void cb_UpdateOrbNum()
    {
        // Refreshes the held-ticket count and label, then notifies the owner through Callback.
        RsUtil.StartCoroutineSafe(this, SetOrbNum());
        if (Callback != null) { Callback(); }
    }

    /// <summary>所持数表示初期化</summary>
    private IEnumerator SetOrbNum()
    {
        // The count falls back to 0 when the ticket item id is 0 or the user has no such item;
        // otherwise it is the item's itemLife.
        int _itemNum = 0;
        if (RsSingleton<UISupporter>.Instance.ExchangeTicketItemId != 0)
        {
            uUserItemListData uItemData = masterDataManager.Instance.GetUserItem(RsSingleton<UISupporter>.Instance.ExchangeTicketItemId);
            if (uItemData != null)
            {
                _itemNum = uItemData.itemLife;
            }
        }
        RsSingleton<UISupporter>.Instance.ExchangeTicketItemNum = _itemNum;
        if (Label_TicketNum != null) { Label_TicketNum.text = string.Format("{0:#,0}", RsSingleton<UISupporter>.Instance.ExchangeTicketItemNum);}
        yield return null;
    }

    /// <summary>ソートボタン</summary>
    public void ChangeSortType(int _v)
    {
        // The rebuild takes its order from masterDataManager.userOrbCardListSort rather than from
        // _v.
        RsUtil.StartCoroutineSafe(this, co_CreateExchangeList());
    }

    private IEnumerator co_CreateExchangeList()
    {
        LogHelper.Log("dev_log @@@@@ A");
        // Rows are cleared and rebuilt first, then canvas2's targets are reset, set again one
        // frame later and faded in one frame after that.
        m_targetList.Clear();
        yield return RsUtil.StartCoroutineSafe(this, CreateExchangeListSort());
        this.canvas2.ClearTargetList();
        yield return null;
        this.canvas2.AddTargetList(0, m_targetList, null, null);

        this.canvas2.CanvasIn();
        yield return null;
        yield return RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
    }

    private IEnumerator CreateExchangeList()
    {
        // 初期化
        foreach (Transform child in listTable.GetChildList())
        {
            // Unity's Destroy takes effect only at the end of the frame, so children are first
            // moved off the table to keep the Reposition below from laying out rows that are about
            // to be destroyed.
            child.parent = this.gameObject.transform;
            Destroy(child.gameObject);
        }

        // Find returns null when the selected shop id is not in the stored shop data, which leads
        // to the empty branch.
        uShopListData shop_list = RsSingleton<UISupporter>.Instance.ExchangeTicketShopList.Find(x => x.shopId == RsSingleton<UISupporter>.Instance.ExchangeTicketShopId);
        if (shop_list != null && shop_list.productList.Count > 0)
        {
            LogHelper.Log("dev_log @@@@@ shop_list ON");

            if (RsSingleton<UISupporter>.Instance.IsExchangeJob)
            {
                foreach (var _data in shop_list.productList)
                {

                    UIPartsExchangeTicketJob _list = RsGUIManager.CreateUI<UIPartsExchangeTicketJob>("BlackMarket/UIPartsExchangeTicketJob", this.listTable.gameObject, true);

                    // Each row reports completed exchanges back through cb_UpdateOrbNum.
                    _list.Callback = cb_UpdateOrbNum;
                    _list.Product = _data;

                    _list.SetView();

                    m_targetList.Add(_list.GetComponent<UIWidget>());
                }
            }
            else
            {
                foreach (var _data in shop_list.productList)
                {

                    UIPartsExchangeTicketArms _list = RsGUIManager.CreateUI<UIPartsExchangeTicketArms>("BlackMarket/UIPartsExchangeTicketArms", this.listTable.gameObject, true);

                    _list.Callback = cb_UpdateOrbNum;
                    _list.Product = _data;

                    _list.SetView();

                    m_targetList.Add(_list.GetComponent<UIWidget>());
                }
            }

            // 空の枠を複数作り、レイアウト崩れを防止する
            UIWidget w = NGUITools.AddWidget<UIWidget>(this.listTable.gameObject);
            // Three blank 200×120 widgets are added after the product rows to keep the table
            // layout from breaking.
            w.width = 200;
            w.height = 120;
            w = NGUITools.AddWidget<UIWidget>(this.listTable.gameObject);
            w.width = 200;
            w.height = 120;
            w = NGUITools.AddWidget<UIWidget>(this.listTable.gameObject);
            w.width = 200;
            w.height = 120;

            // The table is laid out before ResetPosition so the scroll view resets against the new
            // content size.
            this.listTable.Reposition();
            this.scrollView.ResetPosition();

            // The scroll view object is deactivated for two frames after the layout calls and then
            // activated again.
            this.scrollView.gameObject.SetActive(false);
            yield return null;
            yield return null;
            this.scrollView.gameObject.SetActive(true);
			// The sort button toggle is set true only when products exist; the empty branch sets
			// it false.
			if (this.Toggle_SortButton != null) {
                this.Toggle_SortButton.booleanValue = true;
            }

        }
        else
        {// 空
            LogHelper.Log("dev_log @@@@@ shop_list OFF");
			if (this.Toggle_SortButton != null) {
                this.Toggle_SortButton.booleanValue = false;
            }
            // With no products, scrolling is disabled and m_targetList stays empty.
            this.scrollView.enabled = false;
        }
    }

    // コレクションの情報で並び替え
    private IEnumerator CreateExchangeListSort()
    {
        // 初期化
        foreach (Transform child in listTable.GetChildList())
        {
            child.parent = this.gameObject.transform;
            Destroy(child.gameObject);
        }

        uShopListData shop_list = RsSingleton<UISupporter>.Instance.ExchangeTicketShopList.Find(x => x.shopId == RsSingleton<UISupporter>.Instance.ExchangeTicketShopId);
        if (shop_list != null && shop_list.productList.Count > 0)
        {
            LogHelper.Log("dev_log @@@@@ shop_list ON");

            // Job exchanges are not sorted, so this branch builds the entries in product list
            // order.
            if (RsSingleton<UISupporter>.Instance.IsExchangeJob)
            {
                foreach (var _data in shop_list.productList)
                {
                    UIPartsExchangeTicketJob _list = RsGUIManager.CreateUI<UIPartsExchangeTicketJob>("BlackMarket/UIPartsExchangeTicketJob", this.listTable.gameObject, true);

                    _list.Callback = cb_UpdateOrbNum;
                    _list.Product = _data;

                    _list.SetView();
                    m_targetList.Add(_list.GetComponent<UIWidget>());
                }
            }
            else
            {

                // The outer loop goes over sorted cards and the inner loop over products, adding a
                // row for each product whose first acquire entry's assetValue equals the card's
                // CardId. Products that match no card get no row, and each product needs at least
                // one acquire entry. For example, sorted cards [B, A] and products [A, B] give
                // rows B, A.
                foreach (var _collection in masterDataManager.userOrbCardListSort)
                {
                    foreach (var _data in shop_list.productList)
                    {
                        if (_collection.cardData.CardId == _data.acquireList[0].assetValue)
                        {
                            UIPartsExchangeTicketArms _list = RsGUIManager.CreateUI<UIPartsExchangeTicketArms>("BlackMarket/UIPartsExchangeTicketArms", this.listTable.gameObject, true);

                            _list.Callback = cb_UpdateOrbNum;
                            _list.Product = _data;

                            _list.SetView();
                            m_targetList.Add(_list.GetComponent<UIWidget>());
                        }
                    }
                }
            }

            // 空の枠を複数作り、レイアウト崩れを防止する
            var w = NGUITools.AddWidget<UIWidget>(this.listTable.gameObject);
            w.width = 200;
            w.height = 120;
            w = NGUITools.AddWidget<UIWidget>(this.listTable.gameObject);
            w.width = 200;
            w.height = 120;
            w = NGUITools.AddWidget<UIWidget>(this.listTable.gameObject);
            w.width = 200;
            w.height = 120;

            this.listTable.Reposition();
            this.scrollView.ResetPosition();

            this.scrollView.gameObject.SetActive(false);

            yield return null;
            yield return null;
            this.scrollView.gameObject.SetActive(true);
        }
        else
        {// 空
            LogHelper.Log("dev_log @@@@@ shop_list OFF");
            // Unlike CreateExchangeList, this empty branch leaves the sort button toggle
            // unchanged.
            this.scrollView.enabled = false;
        }
        yield break;
    }

    /// <summary>戻るボタン</summary>
    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this, this.FadeOut());
    }

    private IEnumerator FadeOut()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        // The owner is notified before the fade starts, while this dialog is still on screen.
        if (Callback != null) { Callback(); }
        yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false));
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        base.OnClick_BackButton();
    }

    private void OnClick_Sort()
    {
        // The sort dialog is opened for ticket exchanges and calls back into ChangeSortType once a
        // sort is chosen.
        var dialog = RsGUIManager.ReqDialog<UIDialogOrbExchangeCardSort>("UIDialogOrbExchangeCardSort");

        dialog.Callback = ChangeSortType;
        dialog.ExchangeType = UIDialogOrbExchangeCardSort.EXCHANGE_TYPE.TICKET;
    }
    private void OnClick_HelpButton()
    {
        // Opens the help page in a web-view dialog with an OK command and no callback.
        UIDialogWebView.ShowDialog(string.Empty, string.Format("help/HelpView/?helpId=10&isWebViewLaunch=1&id=section13"), UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }
}
