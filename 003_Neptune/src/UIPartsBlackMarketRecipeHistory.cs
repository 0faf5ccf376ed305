/*
 * Row for a black market exchange history entry. It keeps the exchange id locally, while the
 * category and asset value are stored only on the summary view and read back from it.
 */
using UnityEngine;

public class UIPartsBlackMarketRecipeHistory : MonoBehaviour
{
	[SerializeField] private UIViewBlackMarketItemHistorySummary	viewAssetSummary;
	
	private int m_ExchangeId;
	
	/// <summary>
	/// recipeデータID
	/// </summary>
	public int ExchangeId {
		get {
			return m_ExchangeId;
		}
		set {
			m_ExchangeId = value;
		}
	}
	
	/// <summary>
	/// カテゴリID
	/// </summary>
	public int AssetCategoryId {
		get {
			return viewAssetSummary.AssetCategoryId;
		}
		set {
			viewAssetSummary.AssetCategoryId = value;
		}
	}
	
	/// <summary>
	/// 情報ID
	/// </summary>
	public int AssetValue {
		get {
			return viewAssetSummary.AssetValue;
		}
		set {
			viewAssetSummary.AssetValue = value;
		}
	}
}
