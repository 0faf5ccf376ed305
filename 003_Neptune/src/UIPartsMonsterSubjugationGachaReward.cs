/*
 * Exposes the two asset values of its serialized summary view as properties, so callers set what
 * that view shows through this part.
 */
using UnityEngine;

public class UIPartsMonsterSubjugationGachaReward : MonoBehaviour
{
	[SerializeField]
	UIViewMonsterSubjugationGachaRewardSummary viewAssetSummary;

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
}
