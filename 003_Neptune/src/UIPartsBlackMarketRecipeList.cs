/*
 * Row for a black market recipe list entry that passes category and asset value through to its
 * summary view. The detail button opens the card detail dialog, using AssetValue as the card id.
 */
using UnityEngine;

public class UIPartsBlackMarketRecipeList : MonoBehaviour
{
	[SerializeField] private UIViewBlackMarketRecipeListSummary	viewAssetSummary;
	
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
	
	void OnClick_DetailButton()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true);
		dialog.CardId = AssetValue;
	}
}
