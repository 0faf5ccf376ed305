/*
 * Holds one row of coin exchange history: it keeps the exchange id itself and passes asset
 * category, value and time straight through to the summary view.
 */
using UnityEngine;

/// <summary>
/// コイン交換所履歴View.
/// </summary>
public class UIPartsCoinExchangeHistory : MonoBehaviour {

    #region UI変数

    /// <summary>
    /// Every asset property reads and writes this view, so it must be assigned in the inspector.
    /// </summary>
    [SerializeField]
    private UIViewBlackMarketItemHistorySummary viewAssetSummary;

    #endregion

    /// <summary>
    /// 交換ID
	/// </summary>
	private int m_ExchangeId;
	
	/// <summary>
    /// 交換ID取得.
	/// </summary>
	public int ExchangeId{ get{ return this.m_ExchangeId; }set{ this.m_ExchangeId = value; } }

    /// <summary>
    /// Nothing is stored here; getting returns what the summary view holds.
    /// </summary>
    public int AssetCategoryId
    {
        get { return viewAssetSummary.AssetCategoryId; }
        set { viewAssetSummary.AssetCategoryId = value; }
    }
	public int AssetValue
    {
        get { return viewAssetSummary.AssetValue; }
        set { viewAssetSummary.AssetValue = value; }
    }
    public string HistoryTime
    {
        get { return viewAssetSummary.HistoryTime; }
        set { viewAssetSummary.HistoryTime = value; }
    }
}
