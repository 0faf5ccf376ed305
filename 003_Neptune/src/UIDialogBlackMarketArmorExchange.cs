/*
 * Lists the armor exchange products for one card rarity, loads a title texture for that rarity,
 * and shows how many of the matching exchange item the user holds. The product list comes from the
 * shop data cached in UISupporter.BlackMarketTicket and is only rebuilt in Init. OnReload and
 * OnFocusIn refresh only the held count, so the rows keep the shop data read when the dialog
 * opened. TargetRare must be set before Init runs, because the row filter, the title texture and
 * the held-count lookup all read it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogBlackMarketArmorExchange : UIDialog
{
    [SerializeField] UIViewUserSummary viewUserSummary;
    [SerializeField] UITable tableListParent;
    [SerializeField] GameObject DUMMYDATA;
    [SerializeField] UILabel labelTicketNum;
    [SerializeField] UITexture textureTitle;

    /// <summary>
    /// Private read-only alias of the public TargetRare field, used everywhere inside the class.
    /// </summary>
    CardData.eCardRare targetRare { get { return TargetRare; } }

    public CardData.eCardRare TargetRare;

    protected override System.Collections.IEnumerator Init()
    {
        AccessShopList();
        UpdateUserStatus();

        yield break;
    }

    protected override void OnReload()
    {
        base.OnReload();
        UpdateUserStatus();
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();
        UpdateUserStatus();
    }

    private void AccessShopList()
    {
        // Each old row is moved under the dialog before Destroy. Unity only destroys objects at
        // the end of the frame, so a detached row no longer counts as a table child when
        // Reposition runs in CreateExchangeList.
        foreach(Transform child  in tableListParent.GetChildList())
        {
            child.parent = this.gameObject.transform;
            Destroy(child.gameObject);
        }

        RsSingleton<RsAssetManager>.Instance.LoadBlackMarketArmorExchangeTitle(targetRare, x =>
        {
            textureTitle.mainTexture = x;
        });

        CreateExchangeList();
    }

    private void CreateExchangeList()
    {
        uShopListData shop_list = RsSingleton<UISupporter>.Instance.BlackMarketTicket;
        LogHelper.Log("ListCount = " + shop_list.productList.Count);

        foreach (var item_list in shop_list.productList)
        {
            // Only the first acquire entry of a product is looked at, and its assetValue is used
            // as the card id for the master data lookup.
            masterDataManager.eAssetCategory category = (masterDataManager.eAssetCategory)item_list.acquireList[0].assetCategoryId;
            int assetValue = item_list.acquireList[0].assetValue;
            CardData data = masterDataManager.Instance.GetCardData(assetValue);

            // A product whose first reward has no card data is left out instead of producing an
            // empty row.
            if (data == null)
            {
                continue;
            }

            //取り出した装備が取得したい武具レアリティじゃなかったらスルー
            if (data.Rare != targetRare)
            {
                continue;
            }
            UIPartsBlackMarketArmorExchange obj = RsGUIManager.CreateUI<UIPartsBlackMarketArmorExchange>("UIPartsBlackMarketArmorExchange", tableListParent.gameObject, true);

            obj.Product = item_list;
            obj.SetView();
        }

        // A copy of DUMMYDATA is attached after the real rows, so it is the last child when the
        // table repositions.
        GameObject dummy = Instantiate(DUMMYDATA) as GameObject;
        RsUtil.Attach(dummy, tableListParent.gameObject);
        tableListParent.Reposition();
    }

    private void UpdateUserStatus()
    {
        uUserItemListData item = null;
        // The rarity picks which user item to count. Any rarity other than STAR4 or STAR5 leaves
        // item null, and the label then shows "0".
        switch(targetRare)
        {
            case CardData.eCardRare.STAR4:
                item = masterDataManager.Instance.GetUserItem(100);
                break;
            case CardData.eCardRare.STAR5:
                item = masterDataManager.Instance.GetUserItem(101);
                break;
        }

        if (item != null)
        {
            // N0 adds group separators and drops decimals, so for example 12345 becomes "12,345"
            // under the current culture.
            labelTicketNum.text = item.itemLife.ToString("N0");
        }
        else
        {
            labelTicketNum.text = "0";
        }
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

}
