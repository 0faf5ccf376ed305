/*
 * Shows one bonus reward: SetView looks up the extend reward data by id and copies its category,
 * value and count into the asset summary.
 */
using UnityEngine;

public class UIPartsGachaBonusItem : UIParts
{
	public void SetView(int extendRewardId)
	{
		// The id is stored even when the lookup returns null and nothing else changes.
		this.extendRewardId = extendRewardId;
		ExtendRewardData extendRewardGachaData = UISupporter.GetExtendRewardGachaData(extendRewardId);
		if (extendRewardGachaData == null)
		{
			return;
		}
		int assetValue = extendRewardGachaData.AssetValue;
		masterDataManager.eAssetCategory assetCategoryId = extendRewardGachaData.AssetCategoryId;
		int assetNum = extendRewardGachaData.AssetNum;
		// Without an assigned summary the data is read but not shown.
		if (this.assetSummary != null)
		{
			this.assetSummary.AssetCategoryId = (int)assetCategoryId;
			this.assetSummary.AssetValue = assetValue;
			this.assetSummary.AssetNum = assetNum;
		}
	}

	public int extendRewardId;

	[SerializeField]
	private UIViewAssetSummary assetSummary;

	public UISprite spriteLine;
}
