using UnityEngine;

/// <summary>
/// チュートリアルクリア報酬: one reward, shown by an asset summary.
/// </summary>
public class UIPartsTutorialClearItem : MonoBehaviour
{
	[SerializeField]
	private UIViewAssetSummary viewAssetSummary;

	public void Boot(masterDataManager.eAssetCategory _assetCategoryId, int _assetValue, int _assetNum)
	{
		viewAssetSummary.AssetCategoryId = (int)_assetCategoryId;
		viewAssetSummary.AssetValue = _assetValue;
		viewAssetSummary.AssetNum = _assetNum;
	}
}
