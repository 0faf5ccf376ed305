/*
 * Overrides ApplyParam only to run the base UIViewAssetSummary behaviour unchanged.
 */
using UnityEngine;

public class UIViewMonsterSubjugationGachaRewardSummary : UIViewAssetSummary
{
	protected override void ApplyParam()
	{
		base.ApplyParam();
	}
}
