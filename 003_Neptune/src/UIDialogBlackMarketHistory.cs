/*
 * Loads the exchange history for the shop id that m_Type selects and, on success, adds one row per
 * history entry to a grid. The caller sets m_Type after requesting the dialog. Init waits one
 * frame before it reads m_Type and sends the request.
 */
using UnityEngine;
using System.Collections;

public class UIDialogBlackMarketHistory : UIDialog
{
    public enum eBlackMarketHistoryType
    {
        NONE,
        RECIPE,
        ITEM,
        ARMOR,
    }

    [SerializeField] protected UIGrid m_gridRecipeHistory;

    public eBlackMarketHistoryType m_Type = eBlackMarketHistoryType.RECIPE;

    protected override IEnumerator Init()
    {
        yield return null;

        APIAccessParameter param = new APIAccessParameter();
        // NONE sets no shop id, so the parameter keeps its default value. RECIPE and ARMOR both
        // use 9, and ITEM uses 6.
        switch(m_Type)
        {
            case eBlackMarketHistoryType.RECIPE:
                param.m_nShopExchangeId = 9;//top_id=9はレシピ
                break;
            case eBlackMarketHistoryType.ITEM:
                param.m_nShopExchangeId = 6;
                break;
            case eBlackMarketHistoryType.ARMOR:
                param.m_nShopExchangeId = 9;
                break;
        }
        APIRequestShopExchangeHistory request = new APIRequestShopExchangeHistory();
        request.shopId = param.m_nShopExchangeId;

        yield return APIAgent.Instance.Access<uExchangeHistory>(request,
                x => { cbSuccessForHistoryList(); },
                e => { cbErrorForShopList(); });
    }

    void cbSuccessForHistoryList()
    {
        CreateRecipeHistoryList();
    }

    void cbErrorForShopList()
    {
        // On failure nothing is shown, and the grid stays empty.
        return;
    }

    void CreateRecipeHistoryList()
    {
        // Rows are built from the history stored in masterDataManager, not from the response
        // argument. Each row shows only the first asset of its entry.
        foreach (uExchangeHistoryData node in masterDataManager.Instance.ExchangeHistory.exchangeHistory)
        {
            UIPartsCoinExchangeHistory recipeHistory = RsGUIManager.CreateUI<UIPartsCoinExchangeHistory>("UIPartsCoinExchangeHistory", m_gridRecipeHistory.gameObject);
            recipeHistory.HistoryTime = node.createTime;
            recipeHistory.AssetCategoryId = node.assetList[0].assetCategoryId;
            recipeHistory.AssetValue = node.assetList[0].assetValue;
        }
         m_gridRecipeHistory.Reposition();
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

}
