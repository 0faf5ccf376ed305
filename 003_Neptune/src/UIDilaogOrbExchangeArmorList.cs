/*
 * Builds the rainbow-orb exchange list as a dialog. Init sets the inventory process type, shows
 * the held orb count and creates one item row per product of the SR or SSR shop list chosen by
 * ExchangeType. It then hands the rows to canvas2 for its entry animation. Choosing a sort in the
 * sort dialog calls ChangeSortType, which rebuilds the rows in the order of
 * masterDataManager.userOrbCardListSort. The rare kind recorded by the first build decides which
 * shop list that rebuild uses. Each row reports exchanges through cb_UpdateOrbNum, which refreshes
 * the count and forwards to Callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDilaogOrbExchangeArmorList : UIDialog
{
    /// <summary>
    /// SR selects the SR shop list and rare kind 1. SSR selects the SSR list, rare kind 2 and
    /// header image index 1.
    /// </summary>
    public enum ORB_EXCHANGE_TYPE
    {
        SR,
        SSR
    }

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UICanvasWidgetBase canvas2;

    [SerializeField]
    private UICompositeToggle Toggle_HeaderImage;

    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private UITable listTable;

    [SerializeField]
    private UICompositeToggle Toggle_OrbMax;

    [SerializeField]
    private UICompositeToggle Toggle_OrbNow;

    [SerializeField]
    private UILabel Label_HaveOrb;

    [SerializeField]
    private UILabel Label_HaveOrbMax;

    [SerializeField]
    private UILabel Go_LabelNoItem;

    [SerializeField]
    private UILabel Go_LabelNoItem2;

    [SerializeField]
    private GameObject Go_LabelSortNoItem;

    [SerializeField]
    private UICompositeToggle Toggle_SortButton;

    /// <summary>
    /// Must be set before Init runs, since CreateExchangeList reads it during the first build.
    /// </summary>
    public ORB_EXCHANGE_TYPE ExchangeType;

    /// <summary>
    /// Invoked after every row callback, once the orb count refresh has been started.
    /// </summary>
    public Action Callback;

    private bool m_Inited;

    /// <summary>
    /// Row widgets that canvas2 animates. Only co_CreateExchangeList clears it, so the first build
    /// in Init relies on it starting empty.
    /// </summary>
    private List<UIWidget> m_targetList = new List<UIWidget>();

    /// <summary>
    /// The order matters: the process type is set before rows are built. One frame passes after
    /// building before the rows are registered with canvas2 and canvas2 is brought in.
    /// </summary>
    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.RainbowOrbExchange;
        yield return RsUtil.StartCoroutineSafe(this, SetOrbNum());
        yield return RsUtil.StartCoroutineSafe(this, CreateExchangeList());
        yield return null;
        canvas2.AddTargetList(0, m_targetList);
        canvas2.CanvasIn();
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
    }

    private IEnumerator co_ShownCanvasAnim()
    {
        // canvas2 starts fading only after canvas has finished its fade. Its own fade is not
        // awaited.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
        RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
    }

    protected override void OnReload()
    {
        LogHelper.Log("dev_log @@@@@ B");
        // Replays canvas2's entry and fade without rebuilding the rows.
        canvas2.CanvasIn();
        RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
        base.OnReload();
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();
    }

    private void cb_UpdateOrbNum()
    {
        RsUtil.StartCoroutineSafe(this, SetOrbNum());
        if (Callback != null) { Callback(); }
    }

    private IEnumerator SetOrbNum()
    {
        // オーブ所持数
        if (Label_HaveOrb != null) { Label_HaveOrb.text = "0/999"; }

        // If user item 30 or its item data is missing, the "0/999" default stays. Otherwise the
        // format gives, for example, 1234 held with a max of 9999 as "1,234/9999".
        uUserItemListData uItemData = masterDataManager.Instance.GetUserItem(30);
        if (uItemData != null)
        {
            ItemData itemData = masterDataManager.Instance.GetItemData(uItemData.itemId);
            if (itemData != null && Label_HaveOrb != null)
            {
                Label_HaveOrb.text = string.Format("{0:#,0}",uItemData.itemLife) + "/" + itemData.ItemLifeMax;
            }
        }


        yield return null;
    }

    /// <summary>
    /// データ並び順変更
    /// </summary>
    /// <param name="_v"></param>
    public void ChangeSortType(int _v)
    {
        // The rebuild takes its order from masterDataManager.userOrbCardListSort, which the sort
        // dialog is expected to have updated.
        RsUtil.StartCoroutineSafe(this, co_CreateExchangeList());
    }

    /// <summary>
    /// 交換リストの再生成
    /// </summary>
    /// <returns></returns>
    private IEnumerator co_CreateExchangeList()
    {
        LogHelper.Log("dev_log @@@@@ A");
        // Sequence: drop old targets, rebuild rows, clear canvas2's targets, wait one frame,
        // register the new rows, then replay entry and fade-in.
        m_targetList.Clear();
        yield return RsUtil.StartCoroutineSafe(this, CreateExchangeListSort());
        canvas2.ClearTargetList(0, true);
        yield return null;
        canvas2.AddTargetList(0, m_targetList);
        canvas2.CanvasIn();
        yield return null;
        yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
    }

	private IEnumerator CreateExchangeList()
	{
        foreach (Transform child in listTable.GetChildList())
        {
            // Destroy is deferred to the end of the frame, so each child is first moved out of
            // listTable. This keeps it out of the Reposition that runs later in the same frame.
            child.parent = gameObject.transform;
            Destroy(child.gameObject);
        }

        // CurrentOrbCardRareKind is written here and read by CreateExchangeListSort, so the sort
        // rebuild uses the same SR or SSR list as the first build.
        uShopListData shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSR;
        masterDataManager.Instance.CurrentOrbCardRareKind = 1;
        if (this.ExchangeType == ORB_EXCHANGE_TYPE.SSR)
        {
            shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
            masterDataManager.Instance.CurrentOrbCardRareKind = 2;
            if (Toggle_HeaderImage != null) { Toggle_HeaderImage.indexValue = 1; }
        } else
        {
			if (Toggle_HeaderImage != null) { Toggle_HeaderImage.indexValue = 0; }
		}

		if (shop_list != null && shop_list.productList.Count > 0)
        {
            LogHelper.Log("dev_log @@@@@ shop_list ON");
            foreach (uShopListProductList product in shop_list.productList)
            {
                var list = RsGUIManager.CreateUI<UIPartsOrbExchangeItem>("UIPartsOrbExchangeItem", listTable.gameObject);
                list.Callback = cb_UpdateOrbNum;
                list.Product = product;
                list.SetView();
                m_targetList.Add(list.GetComponent<UIWidget>());
            }

            // 3個分のが増えないので追加
            UIWidget w = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
            w.width = 200;
            w.height = 120;
            w = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
            w.width = 200;
            w.height = 120;
            w = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
            w.width = 200;
            w.height = 120;

            listTable.Reposition();
            scrollView.ResetPosition();
            // The scroll view is switched off for two frames after repositioning and then back on,
            // with the new layout already in place.
            scrollView.gameObject.SetActive(false);
            yield return null;
            yield return null;
            scrollView.gameObject.SetActive(true);

            // The sort button is enabled only when products exist, because the sort rebuild needs
            // a non-empty shop list.
            if (Toggle_SortButton != null) { Toggle_SortButton.booleanValue = true; }
        }
        else
        {
            LogHelper.Log("dev_log @@@@@ shop_list OFF");
            if (Go_LabelNoItem != null)
            {
                if(ExchangeType == ORB_EXCHANGE_TYPE.SSR)
                {
                    Go_LabelNoItem.text = "ガチャでSSR武具を獲得すると追加されます";
                    Go_LabelNoItem2.text = "※レイドガチャで獲得する武具は対象外です";
                } else
                {
                    Go_LabelNoItem.text = "ガチャでSR武具を獲得すると追加されます";
                    Go_LabelNoItem2.text = "※レイドガチャで獲得する武具は対象外です";
                }
                Go_LabelNoItem.gameObject.SetActive(true);
            }

            if (Toggle_SortButton != null) { Toggle_SortButton.booleanValue = false; }

            // In the empty case, scrolling is disabled and the message text is chosen by
            // ExchangeType.
            scrollView.enabled = false;
        }
        m_Inited = true;
    }

    /// <summary>
    /// ソートされた交換リストの再生成
    /// </summary>
    /// <returns></returns>
	private IEnumerator CreateExchangeListSort()
	{
		foreach (Transform child in listTable.GetChildList())
		{
			child.parent = gameObject.transform;
			Destroy(child.gameObject);
		}

		uShopListData shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSR;
		if(masterDataManager.Instance.CurrentOrbCardRareKind == 2)
		{
			shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
		}

		if (shop_list != null && shop_list.productList.Count > 0)
		{
			LogHelper.Log("dev_log @@@@@ shop_list ON");
            // Rows follow the sort list's order. Each sorted card is matched to every product
            // whose first acquire entry's assetValue equals its CardId. Products with no matching
            // card get no row, and a card matching two products gets two rows. Every product must
            // have at least one acquire entry.
            foreach (uOrbCardData _data in masterDataManager.userOrbCardListSort)
            {
                foreach (uShopListProductList product in shop_list.productList)
                {
                    if (_data.cardData.CardId == product.acquireList[0].assetValue){
						var list = RsGUIManager.CreateUI<UIPartsOrbExchangeItem>("UIPartsOrbExchangeItem", listTable.gameObject);
						list.Callback = cb_UpdateOrbNum;
						list.Product = product;
						list.SetView();
						m_targetList.Add(list.GetComponent<UIWidget>());
					}
                }
            }

            // 3個分のが増えないので追加
            UIWidget w = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
			w.width = 200;
			w.height = 120;
			w = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
			w.width = 200;
			w.height = 120;
			w = NGUITools.AddWidget<UIWidget>(listTable.gameObject);
			w.width = 200;
			w.height = 120;

            // The shop list can have products and still match no sorted card; in that case the
            // sort "no item" object is shown.
            if (Go_LabelSortNoItem != null) { Go_LabelSortNoItem.SetActive(m_targetList.Count <= 0); }

			listTable.Reposition();
			scrollView.ResetPosition();
			scrollView.gameObject.SetActive(false);
			yield return null;
			yield return null;
			scrollView.gameObject.SetActive(true);
		}
		else
		{
			LogHelper.Log("dev_log @@@@@ shop_list OFF");
			if (Go_LabelSortNoItem != null)
			{
                Go_LabelSortNoItem.SetActive(true);
            }

			scrollView.enabled = false;
		}
		m_Inited = true;
	}

	private void ListSelectedCallback(uShopListProductList product)
    {
        if (product == null) return;

        // The product is passed to the confirm dialog through shopWork, so it is stored before the
        // dialog is requested.
        masterDataManager.shopWork.ProductList = product;
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemExchangeConfirm");
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// ソート変更
    /// </summary>
    private void OnClick_Sort()
    {
        var dialog = RsGUIManager.ReqDialog<UIDialogOrbExchangeCardSort>("UIDialogOrbExchangeCardSort", false);
        // Confirming in the sort dialog calls ChangeSortType, which rebuilds the list.
        dialog.Callback = ChangeSortType;
        dialog.ExchangeType = UIDialogOrbExchangeCardSort.EXCHANGE_TYPE.ORB;
    }
}
