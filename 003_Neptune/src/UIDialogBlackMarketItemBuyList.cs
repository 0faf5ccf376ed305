/*
 * Lists every product in UISupporter.BlackMarketSet as rows created asynchronously, and clears the
 * new-market badge through the API. Init waits until the list flag is set and the badge request
 * has succeeded, and a badge failure calls InitFailed. The scroll panel starts transparent, and
 * OnUpdate fades it in once every collected row reports that its texture has loaded. OnReload
 * rebuilds the rows from the same cached shop data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogBlackMarketItemBuyList : UIDialog
{
    [SerializeField] private UIAutoTable autoTableListParent;
    [SerializeField] private GameObject Footer;
    [SerializeField] UIPanel panelScroll;

    private bool m_Inited = false;
    List<UIPartsBlackMarketItemBuyList> partslist = new List<UIPartsBlackMarketItemBuyList>();

    protected override IEnumerator Init()
    {
        m_Inited = false;
        AccessShopList();

        // バッジ消す
        bool m_isUserDeleteBadgeAccess = false;

        APIRequestUserDeleteBadge request = new APIRequestUserDeleteBadge();
        request.type = (int)MyPageData.NewMarkType.NewMarket;
        APIAgent.Instance.Access<APIResponseBase>(request, x =>
        {
            // The local badge counter is zeroed only after the server confirms the deletion.
            masterDataManager.Instance.Mypage.userNewsCountList.newMarketItem = 0;
            m_isUserDeleteBadgeAccess = true;
        }, e =>
        {
            base.InitFailed();
        });

        // Init finishes only when both the list flag and the badge flag are true.
        while (m_Inited == false || m_isUserDeleteBadgeAccess == false)
        {
            yield return null;
        }

        yield break;
        
    }

    protected override void OnReload()
    {
        AccessShopList();
        base.OnReload();
    }

    #region api
    private void AccessShopList()
    {
        foreach (Transform child in autoTableListParent.GetChildList())
        {
            // Old rows are detached before Destroy, for the same end-of-frame reason as in the
            // armor exchange list.
            child.parent = this.gameObject.transform;
            Destroy(child.gameObject);
        }
        CreateExchangeList();
    }
    #endregion

    private void CreateExchangeList()
    {
        uShopListData shop_list = RsSingleton<UISupporter>.Instance.BlackMarketSet;
        LogHelper.Log("ListCount = " + shop_list.productList.Count);

        int counter = 0;
        for (int i = 0; i < shop_list.productList.Count; i++)
        {
            // A per-iteration copy is needed because all the lambdas would otherwise share the
            // single loop variable i and read its final value.
            int cnt = i;
            RsGUIManager.CreateUIAsync<UIPartsBlackMarketItemBuyList>("UIPartsBlackMarketItemBuyList", autoTableListParent.gameObject, (item) =>
            {
                item.Product = shop_list.productList[cnt];
                partslist.Add(item);
                ++counter;
                // Sets the flag once the callback count reaches one less than the product count.
                // For example, 5 products trigger it on the 4th callback.
                if (counter >= shop_list.productList.Count - 1 && !m_Inited)
                {
                    m_Inited = true;
                }
            });
        }

        autoTableListParent.Reposition();

        // The panel is hidden until OnUpdate sees every row's texture loaded.
        panelScroll.alpha = 0;
        // The flag is set here without waiting for the async callbacks, so Init's wait is not held
        // back by row creation.
        m_Inited = true;
    }

    protected override void OnUpdate()
    {
        if (m_Inited)
        {
            // Only rows already added to partslist are checked, and an empty list counts as all
            // loaded.
            bool allLoaded = true;
            foreach (var value in partslist)
            {
                if (!value.textureLoadEnd)
                {
                    allLoaded = false;
                    break;
                }
            }
            if (allLoaded)
            {
                if (panelScroll.alpha < 1.0f)
                {
                    // Alpha rises by 0.1 per frame and is held at 1, so the fade takes about ten
                    // frames.
                    panelScroll.alpha += 0.1f;
                    if (panelScroll.alpha > 1)
                    {
                        panelScroll.alpha = 1;
                    }
                }
            }
        }
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// アイテムを交換する - 交換したアイテム履歴
    /// </summary>
    public void OnClick_HistoryButton()
    {
        // The history dialog is opened with the ARMOR type, which makes it query shop id 9.
        var dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketHistory>("BlackMarket/UIDialogBlackMarketHistory");
        dialog.m_Type = UIDialogBlackMarketHistory.eBlackMarketHistoryType.ARMOR;
    }

    void OnClick_HelpButton()
    {
        // Opens the market help page in a web view, using a relative help path and a close-button
        // layout.
        UIDialogWebView.ShowDialog(
            "マーケットについて",
            "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section10",
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }
}
