/*
 * Confirms the purchase of the guild store item held in guildWork.CurrentGoodData. When shown it
 * fills the summary view. OK sends a buy request: success deducts the price from the locally held
 * GP and shows a completion message that closes the dialog, while failure closes it at once.
 */
using UnityEngine;

public class UIDialogGuildBuyConfirm : UIDialog
{
    [SerializeField]
    private UIViewGuildBuyConfirmSummary Script_BuyConfirmSummary;

    [SerializeField]
    private UIWidget widgetContent;

    #region UIDialog
    protected override void OnShow()
    {
        Script_BuyConfirmSummary.ApplyParam();

        // A statusUpType of 0 moves the content down to y -50.
        if (masterDataManager.guildWork.CurrentGoodData.statusUpType == 0)
        {
            widgetContent.transform.localPosition = new Vector2(0, -50);
        }
    }
    #endregion

    /// <summary>
    /// 購入処理
    /// </summary>
    private void OnClick_OK()
    {
        APIAccessParameter param = new APIAccessParameter();
        param.m_nTeamStoreType = (int)masterDataManager.guildWork.CurrentGoodData.type;
        // Only Role purchases set a role id; for other types the request carries whatever value
        // m_nTeamStoreRoleId starts with.
        if (masterDataManager.guildWork.CurrentGoodData.type == uTeamStore.ePurchasableType.Role)
        {
            param.m_nTeamStoreRoleId = masterDataManager.guildWork.CurrentGoodData.ItemId;
        }

        // 購入依頼
        APIRequestTeamStoreBuy request = new APIRequestTeamStoreBuy();
        request.type = param.m_nTeamStoreType;
        request.id = param.m_nTeamStoreRoleId;

        APIAgent.Instance.Access<APIResponseRequestTeamStoreBuy>(request,
            res =>
            {
                cbSuccessForStoreBuy();
            },
            e =>
            {
                cbErrorForStoreBuy();
            });
    }

    /// <summary>
    /// 成功処理
    /// </summary>
    private void cbSuccessForStoreBuy()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
        LogHelper.Log("cbSuccessForStoreBuy");
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

        // GP消費
        masterDataManager.guildWork.OwnedGP = masterDataManager.guildWork.OwnedGP - masterDataManager.guildWork.CurrentGoodData.ItemPrice;

        // The dialog closes when the player confirms the message.
        UIDialogMsg.ShowDialog(string.Empty, "購入しました\n役職一覧から設定して下さい", CommandType.OK, x => OnClick_BackButton());
    }

    /// <summary>
    /// 失敗処理
    /// </summary>
    private void cbErrorForStoreBuy()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
        LogHelper.Log("cbErrorForStoreBuy");
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
        OnClick_BackButton();
    }
}
