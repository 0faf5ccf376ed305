/*
 * Extends the asset summary by showing the asset rank after a "×" sign.
 */
using UnityEngine;

public class UIViewBlackMarketRecipeListSummary : UIViewAssetSummary
{
	protected override void ApplyParam()
	{
		base.ApplyParam();
		this.labelStarNum.text = "×" + this.m_AssetRank;
	}

	[SerializeField]
	private UILabel labelStarNum;
}
