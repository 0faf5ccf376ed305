/*
 * Shows the product held in masterDataManager.shopWork.ProductList: its title and banner, the
 * total cost against the user's crystals, the remaining exchange limit, and when the offer closes.
 * SetView runs in both Init and OnReload, and it goes back immediately if there is no product. The
 * exchange button sends the exchange request and a user status request in one batch. On success it
 * shows a message, refreshes the status again and then returns with the reload flag set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogBlackMarketItemBuyConfirm : UIDialog
{
    [SerializeField] UILabel LabelTitle;
    [SerializeField] UILabel labelExChangeLimitNg;
    [SerializeField] UILabel labelExChangeLimitOk;
    [SerializeField] UILabel labelCloseTime;
    [SerializeField] UILabel LabelNeed;
    [SerializeField] UILabel LabelOwn;
    [SerializeField] UITexture Thumb;
    [SerializeField] UIToggleGroup toggleWindow;

    /// <summary>
    /// Set after a successful exchange and passed to BackDialog so the previous screen reloads.
    /// </summary>
    bool bReload;

    //==============================================================================
    // 基底クラスのインターフェース継承
    //==============================================================================
    protected override IEnumerator Init()
    {
        SetView();
        yield break;
    }

    protected override void OnReload()
    {
        SetView();
        base.OnReload();
    }

    //==============================================================================
    // インスペクタからイベント
    //==============================================================================
    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    void OnClick_ExchangeButton()
    {
        // Both requests go in one Access call, with the exchange request placed first and the
        // response read as uRewardList.
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        APIRequestShopExchange request = new APIRequestShopExchange();
        request.shopExchangeId = masterDataManager.shopWork.ProductList.shopExchangeId;
        requestList.Add(request);

        APIRequestUserStatus statusRequest = new APIRequestUserStatus();
        requestList.Add(statusRequest);

        APIAgent.Instance.Access<uRewardList>(requestList,
                        x => { cbSuccessForShopExchange(); },
                        e => { cbErrorForShopExchange(); });
    }

    void OnClick_CrystalBuyButton()
    {
        RsGUIManager.ReqDialog("Others/UIdialogShop");
    }

    //==============================================================================
    // API
    //==============================================================================
    void cbSuccessForShopExchange()
    {
        bReload = true;
        if (masterDataManager.shopWork.ProductList.prizeReceiveFlg == 1)
        {
            UIDialogMsg.ShowDialog(string.Empty, "[ffff00]" + masterDataManager.shopWork.ProductList.productTitle + "[-]\n購入しました\n\n※プレゼントBOXからお受け取り下さい", UIDialog.CommandType.OK, (int resultCode) => { AccessUserStatus(); });
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "[ffff00]" + masterDataManager.shopWork.ProductList.productTitle + "[-]\n購入しました\n\n直接送られました", UIDialog.CommandType.OK, (int resultCode) => { AccessUserStatus(); });
        }
    }

    void AccessUserStatus()
    {
        APIAgent.Instance.AccessUserStatus(res =>
        {
            cbSuccessForUserStatus();
        }, e =>
        {
            cbErrorForShopUserStatus();
        }, false);
    }

    /// <summary>
    /// Failures end here without any further action.
    /// </summary>
    void cbErrorForShopExchange()
    {
        return;
    }

    void cbSuccessForUserStatus()
    {
        RsGUIManager.BackDialog(true, bReload);
    }

    void cbErrorForShopUserStatus()
    {
        OnClick_BackButton();
    }

    //==============================================================================
    // 描画
    //==============================================================================
    void SetView()
    {
        // Without a selected product there is nothing to show, so the dialog closes.
        if (masterDataManager.shopWork.ProductList == null)
        {
            OnClick_BackButton();
            return;
        }
        // The cost is compared against the user's crystal balance.
        int crystal_origin = masterDataManager.Instance.UserStatus.playerInfo.crystal;

        LabelTitle.text = masterDataManager.shopWork.ProductList.productTitle;
        RsSingleton<RsAssetManager>.Instance.LoadExchangeBannerMaterial(masterDataManager.shopWork.ProductList.shopExchangeId, (x) => { Thumb.material = x; });
        #region NEED
        int need = 0;
        // Cost is the sum of assetNum over every need entry, whatever its asset type. For example,
        // entries of 50 and 30 give 80.
        foreach (uShopListAssetData assetData in masterDataManager.shopWork.ProductList.needList)
        {
            need += assetData.assetNum;
        }
        LabelNeed.text = "[FFFF00]" + need.ToString() + "[ffffff]個";
        #endregion
        #region CRYSTAL
        // When short, the owned count is shown in red and window variant 0 is selected. Otherwise
        // variant 1 is used, and an exact match such as 80 needed with 80 held counts as enough.
        if (need > crystal_origin)
        {
            LabelOwn.text = "[ff0000]" + crystal_origin.ToString() + "[-]個";
            toggleWindow.indexValue = 0;
        }
        else
        {
            LabelOwn.text = crystal_origin.ToString() + "[-]個";
            toggleWindow.indexValue = 1;
        }
        #endregion
        #region  Exchange Limit
        // A positive limit shows how many exchanges remain as limit minus count, so a limit of 5
        // with 2 used shows 3. A limit of zero or less shows the unlimited text. Both labels get
        // the same text, and the toggle decides which one is visible.
        if (masterDataManager.shopWork.ProductList.exchangeLimit > 0)
        {
            labelExChangeLimitNg.text = "交換制限:あと[FFFF00]" + (masterDataManager.shopWork.ProductList.exchangeLimit - masterDataManager.shopWork.ProductList.exchangeCnt) + "[-]回";
            labelExChangeLimitOk.text = "交換制限:あと[FFFF00]" + (masterDataManager.shopWork.ProductList.exchangeLimit - masterDataManager.shopWork.ProductList.exchangeCnt) + "[-]回";
        }
        else
        {
            labelExChangeLimitNg.text = "交換制限:無制限";
            labelExChangeLimitOk.text = "交換制限:無制限";

        }
        #endregion
        #region Close Time
        // labelCloseTime is optional, and Unity's object-to-bool conversion skips this block when
        // it is not assigned.
        if (labelCloseTime)
        {
            // No close time together with resetStatus 0 means the offer has no deadline.
            if ((string.IsNullOrEmpty(masterDataManager.shopWork.ProductList.closeTime)) && masterDataManager.shopWork.ProductList.resetStatus == 0)
            {
                LogHelper.Log("UIDialogBlackMarketItemBuyConfirm : 1");
                labelCloseTime.text = "期限なし";
            }
            else if (masterDataManager.shopWork.ProductList.resetStatus == 1)
            {
                LogHelper.Log("UIDialogBlackMarketItemBuyConfirm : 2");
                // resetStatus 1 shows the next day's month and day at 0 o'clock, based on the
                // device's local clock.
                DateTime begin = DateTime.Now.AddDays(1);
                labelCloseTime.text = string.Empty + begin.Month + "/" + begin.Day + " 0時まで";
            }
            else if (masterDataManager.shopWork.ProductList.resetStatus == 2)
            {
                LogHelper.Log("UIDialogBlackMarketItemBuyConfirm : 3");
                // resetStatus 2 shows the first day of the next month. AddMonths rolls the year
                // over, so December gives month 1.
                DateTime begin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
                labelCloseTime.text = string.Empty + begin.Month + "/1 0時まで";
            }
            else
            {
                LogHelper.Log("UIDialogBlackMarketItemBuyConfirm : 4");
                // Any other case parses closeTime with the current culture and shows its month,
                // day and hour.
                DateTime begin = DateTime.Parse(masterDataManager.shopWork.ProductList.closeTime);
                labelCloseTime.text = string.Empty + begin.Month + "/" + begin.Day + " " + begin.Hour + "時まで";
            }
        }
        #endregion
    }
}
