/*
 * Offers an item for crystals. Init requests a shop list and waits until the success callback has
 * run ReloadView. ReloadView finds the exchange product that gives this item and enables the
 * toggle when the player has enough crystals. The exchange button sends the exchange together with
 * a user status request, refreshes the item list, shows a message and sets isReload, which the
 * back button passes on. Init also locks the parent's buttons, and OnDestroy unlocks them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogItemElixirBuy : UIDialog 
{
    public int ItemID = 0;

    [SerializeField] private UIViewAssetSummary summary;
    [SerializeField] private UILabel LabelCrystalNum;
    [SerializeField] private UILabel LabelCrystalNeed;
    [SerializeField] private UICompositeToggle ToggleButton;
    private uShopListProductList productData;
    private bool isReload = false;
    private bool isAPIFinish = false;

    protected override IEnumerator Init()
    {
        isAPIFinish = false;
        ApiAccess();

        while (isAPIFinish == false) yield return null;

        //親画面のボタンをロック
        UIButtonTween.SetLayer(false, UIButtonTween.eGroupBlockMode.Less);
    }

    /// <summary>
    /// Undoes the button-layer lock set at the end of Init.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIButtonTween.ResetLayer();
    }

    #region private関数

    private void ApiAccess()
    {
        List<object> id_list = new List<object>();
        id_list.Add(3);

        APIRequestShopList request = new APIRequestShopList();
        request.shopType = 2;
        request.shopIdList = id_list;

        APIAgent.Instance.Access<uShopList>(
            request,
            res =>
            {
                cbListAccess();
            },
            e =>
            {
                cbListError();
            }
        );
    }

    protected override void OnReload()
    {
        ReloadView();
        base.OnReload();
    }

    private void ReloadView()
    {
        summary.AssetCategoryId = (int)masterDataManager.eAssetCategory.ITEM;
        summary.AssetValue = ItemID;

        LabelCrystalNum.text = masterDataManager.Instance.UserStatus.playerInfo.crystal.ToString();

        uShopListData shopListData = masterDataManager.Instance.GetShopListDataExchange();
        // Without exchange shop data it requests the list again and returns; the success callback
        // calls ReloadView once more.
        if (shopListData == null)
        {
            ApiAccess();
            return;
        }

        foreach (uShopListProductList productList in shopListData.productList)
        {
            // A product matches when its first acquired asset is an item with this ID.
            if (productList.acquireList != null && productList.acquireList.Count > 0 && productList.acquireList[0].assetValue == ItemID && productList.acquireList[0].assetCategoryId == (int)masterDataManager.eAssetCategory.ITEM)
            {
                productData = productList;
                break;
            }
        }

        // If no product matches, the exchange toggle is turned off and the cost label is not set.
        if (productData == null)
        {
            ToggleButton.booleanValue = false;
            return;
        }

        // The first entry of needList is the cost. Example: 50 crystals against a cost of 30 turns
        // the toggle on.
        LabelCrystalNeed.text = productData.needList[0].assetNum.ToString();

        if (masterDataManager.Instance.UserStatus.playerInfo.crystal >= productData.needList[0].assetNum)
        {
            ToggleButton.booleanValue = true;
        }
        else
        {
            ToggleButton.booleanValue = false;
        }
    }

    #endregion

    #region API

    private void cbListAccess()
    {
        //データ取得後設定
        ReloadView();
        // Set only after the view is filled, which lets Init continue.
        isAPIFinish = true;
    }
    private void cbListError()
    {
        // 失敗した場合抜ける
        OnClick_BackButton();
    }

    private void OnClick_ExchangeButton()
    {
        // 交換API発行
        List<APIRequestBase> request = new List<APIRequestBase>();
        APIRequestShopExchange requestExchange = new APIRequestShopExchange();
        requestExchange.shopExchangeId = productData.shopExchangeId;
        // Exchanges one unit, paid with crystals.
        requestExchange.exchangeCnt = (int)APIRequestShopExchange.exchangeCntNum.ONE;
        requestExchange.pattern = (int)APIRequestShopExchange.exchangePattern.CRYSTAL;
        request.Add(requestExchange);
        // The user status request goes in the same batch as the exchange.
        request.Add(new APIRequestUserStatus());

        APIAgent.Instance.Access<uRewardList>(
            request,
          res =>
            {
                cbSuccessForShopExchange();
            },
            error =>
            {
                cbErrorForShopExchange();
            }
        );
    }

    private void cbSuccessForShopExchange()
    {
        APIAgent.Instance.AccessHidden<uUserItemList>(
            new APIRequestItemList(),
            res =>
            {
                // 長時間遷移のためここで表示
                UIDialogMsg.ShowDialog(string.Empty, "[ff7f00]" + productData.productTitle + "[-]を購入しました", "直接付与されました", CommandType.OK);
                // Tells the back button that the previous screen should reload.
                isReload = true;
            },
            error =>
            {
                cbErrorForShopExchange();
            }
        );
    }

    private void cbErrorForShopExchange()
    {
    }

    #endregion


    private void OnClick_ButtonShop()
    {
        RsGUIManager.ReqDialog("Others/UIdialogShop");
    }

    private void OnClick_ButtonHelp()
    {
        UIDialogWebView.ShowDialog(
            "アイテムとは"
            , "help/HelpView/?helpId=19&isWebViewLaunch=1&id=section02"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
        );
    }

    public override void OnClick_BackButton()
    {
        // Passes isReload so a completed purchase is reflected on the previous screen.
        RsGUIManager.BackDialog(true, isReload);
    }
}
