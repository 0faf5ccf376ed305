/*
 * Shows a screen for trading a fixed quantity of one item for another. The caller fills the public
 * fields and then calls SetView, which writes the labels, loads icons for the exchange type, and
 * enables the one-time and ten-times buttons by comparing their cost with the held count. The
 * execute handlers open UIDialogBlackMarketItemExchangeConfirmNew with copied values and register
 * ExecCallback on it, which runs the caller's callback and then fades this dialog out. The
 * shop-exchange success path reads the shared product in masterDataManager.shopWork, shows a
 * message, refreshes the user status and finally goes back, passing bReload.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogBlackMarketExchange : UIDialog
{
    #region SerializeField
    [SerializeField] UILabel LabelTitle;
    [SerializeField] UILabel LabelUseItemName;
    [SerializeField] UILabel LabelGetItemName;
    [SerializeField] UILabel LabelUseItemNum;
    [SerializeField] UILabel LabelGetItemNum;
    [SerializeField] UILabel LabelTotalUseItemName;
    [SerializeField] UILabel LabelTotalUseItemNum;
    [SerializeField] GameObject IconCrystal;
    [SerializeField] UITexture TexUseItem;
    [SerializeField] UITexture TexGetItem;
    [SerializeField] UILabel LabelNoteText;

    [SerializeField] UICompositeToggle TglButtonSingle;
    [SerializeField] UICompositeToggle TglButtonMulti;
    [SerializeField] UICompositeToggle TglButtonTextSingle;
    [SerializeField] UICompositeToggle TglButtonTextMulti;
    [SerializeField] UILabel UseItemCountLabelSingle;
    [SerializeField] UILabel UseItemCountLabelMulti;
    [SerializeField] UICompositeToggle Toggle_BaseIcon;
    [SerializeField] UICompositeToggle Toggle_SingleIcon;
    [SerializeField] UICompositeToggle Toggle_BulkIcon;        //一括交換アイコン用

    [SerializeField] UICanvasWidgetBase Canvas;
    #endregion
    #region Public
    /// <summary>
    /// Passed unchanged to the confirm dialog's SetView. It stays -1 unless the caller assigns it.
    /// </summary>
    [HideInInspector] public int shopExchangeId = -1;
    /// <summary>
    /// Upper limit for the displayed held count. With the default of 999, a held count of 1500 is
    /// shown as "999+".
    /// </summary>
    [HideInInspector] public int itemViewMaxCnt = 999;
    [HideInInspector] public string TitleName;
    [HideInInspector] public string UseItemName;
    [HideInInspector] public string GetItemName;
    [HideInInspector] public int UseItemNum;
    [HideInInspector] public int GetItemNum;
    /// <summary>
    /// Held count of the item being spent, before the exchange. It drives the button enabling, the
    /// label, and the maximum exchange count.
    /// </summary>
    [HideInInspector] public int UseItemBeforeTotalNum;
    [HideInInspector] public int GetItemBeforeTotalNum;
    [HideInInspector] public int ChangeLimitNum;
    [HideInInspector] public int exchangeNum;
    [HideInInspector] public string noteText;
    [HideInInspector] public int useItemId;
    [HideInInspector] public int getItemId;
    [HideInInspector] public int prizeReceiveFlg;
    [HideInInspector] public System.Action callback;
    [HideInInspector] public ExchangeType type;
    /// <summary>
    /// Set to true once an exchange succeeds, then handed to BackDialog so the previous screen is
    /// told to reload.
    /// </summary>
    private bool bReload = false;
    private bool isOnShown = false;
    private const int MIN_EXCHANGE_NUM = 1;
    /// <summary>
    /// Upper bound for exchangeNum in OnClick_SetMaxExchangeNum and LimitCheck.
    /// </summary>
    private const int MAX_EXCHANGE_NUM = 99;
    #endregion

    protected override IEnumerator Init()
    {
        // Init only puts the canvas in place. The fade-in starts later in OnShown.
        Canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();

        isOnShown = true;
        RsUtil.StartCoroutineSafe(this, Canvas.FadeIn(false));
    }

    void cbSuccessForShopExchange()
    {
        bReload = true;
        // The message depends on the shared product's prizeReceiveFlg. A value of 1 tells the user
        // to collect the item from the present box, and any other value says it was sent directly.
        // In both cases the OK button triggers a user status refresh.
        if (masterDataManager.shopWork.ProductList.prizeReceiveFlg == 1)
        {
            UIDialogMsg.ShowDialog(string.Empty, "[ffff00]" + masterDataManager.shopWork.ProductList.productTitle + "[-]\n購入しました\n\n※プレゼントBOXからお受け取り下さい",
                UIDialog.CommandType.OK, (int resultCode) =>
                {
                    AccessUserStatus();
                }
            );
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "[ffff00]" + masterDataManager.shopWork.ProductList.productTitle + "[-]\n購入しました\n\n直接送られました",
                UIDialog.CommandType.OK, (int resultCode) =>
                {
                    AccessUserStatus();
                }
            );
        }
    }

    void AccessUserStatus()
    {
        // On success this goes back through BackDialog with bReload. On failure it falls back to
        // OnClick_BackButton, which fades out before closing.
        APIAgent.Instance.AccessUserStatus(res =>
        {
            cbSuccessForUserStatus();
        }, e =>
        {
            cbErrorForShopUserStatus();
        }, false);
    }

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

    public void SetView()
    {
        // When no TitleName is given, the title is GetItemName followed by a fixed "exchange for"
        // suffix.
        LabelTitle.text = string.IsNullOrEmpty(TitleName) ?  GetItemName + "と交換する" : TitleName;
        LabelUseItemName.text = UseItemName;
        LabelGetItemName.text = GetItemName;
        LabelUseItemNum.text = UseItemNum.ToString() + "個渡して";
        LabelGetItemNum.text = GetItemNum.ToString() + "個獲得";
        LabelNoteText.text = noteText;
        LogHelper.Log("dev_log ::::: type : " + type);
        LogHelper.Log("dev_log ::::: useItemId : " + useItemId);

        // Stays 0 unless the FULLMOON branch matches one of the listed useItemIds, so CRYSTAL and
        // other types always use icon index 0.
        int toggleIndex = 0;
        switch (type)
        {
            case ExchangeType.FULLMOON:
                SetTexUseItem(masterDataManager.eAssetCategory.ITEM);
                SetTexGetItem(masterDataManager.eAssetCategory.ITEM);
                LabelTotalUseItemName.text = UseItemName + "所持数";

                string str_num = UseItemBeforeTotalNum.ToString();

                // Same cap as the field comment describes: a held count above itemViewMaxCnt is
                // shown as the cap followed by "+".
                if(UseItemBeforeTotalNum > itemViewMaxCnt)
                {
                    str_num = itemViewMaxCnt.ToString() + "+";
                }
                LabelTotalUseItemNum.text = str_num;
                IconCrystal.SetActive(false);

                //「交換する」ボタンに表示している新規獲得アイテムのアイコンをk変更する為用意
                if (useItemId == 13)
                {
                    toggleIndex = 1;
                }
                else if (useItemId == 14)
                {
                    toggleIndex = 2;
                }
                else if (useItemId == 15)
                {
                    toggleIndex = 3;
                }
                else if(useItemId == ItemData.ID_SKILLSTONE_RR)
                {
                    toggleIndex = 4;;
                }
                else if(useItemId == ItemData.ID_SKILLSTONE_SR)
                {
                    toggleIndex = 5;
                }

                break;

            case ExchangeType.CRYSTAL:
                SetTexUseItem(masterDataManager.eAssetCategory.STAR_PIECE);
                SetTexGetItem(masterDataManager.eAssetCategory.STAR_PIECE);
                LabelTotalUseItemName.text = UseItemName + "所持数";
                // The CRYSTAL branch formats the count through NumberDisp instead of applying the
                // cap, and it does not hide IconCrystal, unlike the other two branches.
                LabelTotalUseItemNum.text = NumberDisp.Instance.ConvNum(UseItemBeforeTotalNum, 4, false, false);
                break;

            default:
                // Types other than FULLMOON and CRYSTAL load no icon textures and only set the
                // count label.
                LabelTotalUseItemName.text = UseItemName + "所持数";

                string str_num_default = UseItemBeforeTotalNum.ToString();

                if (UseItemBeforeTotalNum > itemViewMaxCnt)
                {
                    str_num_default = itemViewMaxCnt.ToString() + "+";
                }
                LabelTotalUseItemNum.text = str_num_default;
                IconCrystal.SetActive(false);
                break;
        }

        //デフォルトのIcon用
        if(Toggle_BaseIcon != null)
        {
            // Each of the three icon toggles is checked for null because a prefab may not assign
            // it.
            Toggle_BaseIcon.indexValue = toggleIndex;
        }

        //１回アイコン用
        if (Toggle_SingleIcon != null)
        {
            Toggle_SingleIcon.indexValue = toggleIndex;
        }

        //一括アイコン用
        if (Toggle_BulkIcon != null)
        {
            Toggle_BulkIcon.indexValue = toggleIndex;
        }

        // The single button is enabled when one exchange is affordable, and its label shows the
        // cost either way. For example, a cost of 3 with 25 held turns it on.
        if (UseItemNum <= UseItemBeforeTotalNum)
        {
            TglButtonSingle.booleanValue = true;
            TglButtonTextSingle.booleanValue = true;
            UseItemCountLabelSingle.text = UseItemNum.ToString();
        }
        else
        {
            TglButtonSingle.booleanValue = false;
            TglButtonTextSingle.booleanValue = false;
            UseItemCountLabelSingle.text = UseItemNum.ToString();
        }

        // The ten-times button needs ten times the cost. With a cost of 3 and 25 held, 30 > 25
        // turns it off, and the label still shows 30.
        if (UseItemNum * 10 <= UseItemBeforeTotalNum)
        {
            TglButtonMulti.booleanValue = true;
            TglButtonTextMulti.booleanValue = true;
            UseItemCountLabelMulti.text = (UseItemNum * 10).ToString();
        }
        else
        {
            TglButtonMulti.booleanValue = false;
            TglButtonTextMulti.booleanValue = false;
            UseItemCountLabelMulti.text = (UseItemNum * 10).ToString();
        }
    }

    void SetTexUseItem(masterDataManager.eAssetCategory assetCategory)
    {
        // The texture is applied only if the widget still exists when the asynchronous load
        // finishes.
        AssetSupport.LoadAsync(TexUseItem, assetCategory, useItemId, null, x =>
        {
            if (x != null && TexUseItem != null)
            {
                TexUseItem.mainTexture = x;
            }
        }, x => { TexUseItem.material = x; }, 0, true);
    }

    void SetTexGetItem(masterDataManager.eAssetCategory assetCategory)
    {
        AssetSupport.LoadAsync(TexGetItem, assetCategory, getItemId, null, x =>
        {
            if (x != null && TexGetItem != null)
            {
                TexGetItem.mainTexture = x;
            }
        }, x => { TexGetItem.material = x; }, 0, true);
    }

    void OnClick_SetMaxExchangeNum()
    {
        // Integer division gives how many exchanges the held items cover, limited to the range 1
        // to 99. For example, 25 held at a cost of 3 gives 8, while 2 held gives 0, which is
        // raised to 1.
        exchangeNum = Mathf.Clamp(UseItemBeforeTotalNum / UseItemNum, 1, MAX_EXCHANGE_NUM);
    }

    void LimitCheck()
    {
        int max = Mathf.Clamp(UseItemBeforeTotalNum / UseItemNum, 1, MAX_EXCHANGE_NUM);
        // Uses the same maximum as above, but only lowers exchangeNum and never raises it.
        exchangeNum = Mathf.Min(exchangeNum, max);
    }

    public override void OnClick_BackButton()
    {
        // Closing runs as a coroutine so the base back handling happens only after the canvas
        // fade-out finishes.
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

    IEnumerator FadeOut()
    {
        yield return RsUtil.StartCoroutineSafe(this, Canvas.FadeOut(false, false));
        base.OnClick_BackButton();
    }

    void ExecCallback()
    {
        LogHelper.Log("dev_log @@@@@ ExecCallback");
        if (callback != null)
        {
            // The caller's callback runs before this dialog starts closing.
            callback();
        }
        OnClick_BackButton();
    }

    void OnClick_ExecuteSingle()
    {
        if (UseItemNum <= UseItemBeforeTotalNum)
        {
            // exchangeNum is set on this dialog and also copied to the confirm dialog. The total
            // cost passed to SetView is exchangeNum × UseItemNum.
            exchangeNum = 1;

            var dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketItemExchangeConfirmNew>("BlackMarket/UIDialogBlackMarketItemExchangeConfirmNew");
            dialog.itemViewMaxCnt = this.itemViewMaxCnt;
            dialog.UseItemName = this.UseItemName;
            dialog.GetItemName = this.GetItemName;
            dialog.UseItemBeforeTotalNum = this.UseItemBeforeTotalNum;
            dialog.GetItemBeforeTotalNum = this.GetItemBeforeTotalNum;
            dialog.UseItemNum = this.UseItemNum;
            dialog.GetItemNum = this.GetItemNum;
            dialog.exchangeNum = 1;

            // The confirm dialog shows its icon only for crystal exchanges.
            dialog.IsDispIcon = (type == ExchangeType.CRYSTAL);
            dialog.SetView(shopExchangeId, prizeReceiveFlg, LabelTitle.text, useItemId, exchangeNum * UseItemNum, getItemId, GetItemNum);
            dialog.callback = ExecCallback;
        }
        else
        {
            OnClick_ShortOfItem();
        }
    }

    void OnClick_ExecuteMulti()
    {
        if (UseItemNum * 10 <= UseItemBeforeTotalNum)
        {
            exchangeNum = 10;

            var dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketItemExchangeConfirmNew>("BlackMarket/UIDialogBlackMarketItemExchangeConfirmNew");
            dialog.itemViewMaxCnt = this.itemViewMaxCnt;
            dialog.UseItemName = this.UseItemName;
            dialog.GetItemName = this.GetItemName;
            dialog.UseItemBeforeTotalNum = this.UseItemBeforeTotalNum;
            dialog.GetItemBeforeTotalNum = this.GetItemBeforeTotalNum;
            dialog.exchangeNum = 10;

            dialog.IsDispIcon = (type == ExchangeType.CRYSTAL);
            // Both totals are multiplied by exchangeNum, so a cost of 3 with a gain of 1 passes 30
            // and 10.
            dialog.SetView(shopExchangeId, prizeReceiveFlg, LabelTitle.text, useItemId, exchangeNum * UseItemNum, getItemId, exchangeNum * GetItemNum);
            dialog.callback = ExecCallback;
        }
        else
        {
            OnClick_ShortOfItem();
        }
    }

    void OnClick_ShortOfItem()
    {
        // For crystals, a shortage opens the crystal-shortage dialog, and closing it runs
        // ExecCallback, which also closes this dialog. For other types a message is shown and this
        // dialog stays open.
        if (type == ExchangeType.CRYSTAL)
        {
            RsGUIManager.ReqDialog<UIDialogGachaCrystalNotEnough>("Gacha/UIDialogGachaCrystalNotEnough", true, x => { ExecCallback(); });
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "交換に必要なアイテムが\n不足しています", UIDialog.CommandType.OK, x => { return; });
        }
    }

    void OnClick_CrystalBuyButton()
    {
        RsGUIManager.ReqDialog("Others/UIdialogShop");
    }

    /// <summary>
    /// SetView has dedicated branches for both members. Its default branch only handles values
    /// outside these two.
    /// </summary>
    public enum ExchangeType
    {
        FULLMOON,
        CRYSTAL
    }
}
