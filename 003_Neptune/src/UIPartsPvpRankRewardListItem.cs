/*
 * Shows one rank reward row by copying the reward's asset count, category id (cast to int) and
 * value into the asset summary view.
 */
using UnityEngine;

public class UIPartsPvpRankRewardListItem : UIListEvenOrOdd
{
	[SerializeField] private UIViewAssetSummary viewItemAssetSummary;
	
	public void SetData( BattleTowerRankRewardData rewardData )
	{
		viewItemAssetSummary.AssetNum = rewardData.AssetNum;
		viewItemAssetSummary.AssetCategoryId = (int)rewardData.AssetCategoryId;
		viewItemAssetSummary.AssetValue = rewardData.AssetValue;
	}
}
