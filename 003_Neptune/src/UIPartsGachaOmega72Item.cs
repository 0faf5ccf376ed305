/*
 * One selectable reward cell. SetView resolves an id, either as a card or as an extended gacha
 * reward, into category, value and count, shows them in the asset summary, and stores a callback
 * that a click invokes with the asset value.
 */
using UnityEngine;

public class UIPartsGachaOmega72Item : UIParts 
{
	[System.NonSerialized]
	public int assetValue;

	int assetNum;
	masterDataManager.eAssetCategory assetCategoryId;
	
	[SerializeField]
	UIViewAssetSummary assetSummary;
	[SerializeField]
	UICompositeToggle toggleGlow;

	System.Action<int> onClick;

	/// <summary>
	/// An id with no data returns early, leaving the previous asset values and click callback in
	/// place.
	/// </summary>
	public void SetView(int id, System.Action<int> onClick, bool isCard = false)
	{
		if (isCard)
		{
			var cardData = masterDataManager.Instance.GetCardData(id);
			if (cardData == null) return;
			assetValue = cardData.CardId;
			assetCategoryId = masterDataManager.eAssetCategory.CARD;
			// Cards always count as one item.
			assetNum = 1;
		}else{
			var data = UISupporter.GetExtendRewardGachaData(id);
			if (data == null) return;
			assetValue = data.AssetValue;
			assetCategoryId = data.AssetCategoryId;
			assetNum = data.AssetNum;
		}
		assetSummary.AssetCategoryId = (int)assetCategoryId;
		assetSummary.AssetValue = assetValue;
		assetSummary.AssetNum = assetNum;
		this.onClick = onClick;
	}

	public void OnClick()
	{
		if (onClick != null)
			onClick(assetValue);
	}

	/// <summary>
	/// Glow is shown by activating the toggle's GameObject, not by setting the toggle's value.
	/// </summary>
	public void SetGlow(bool active)
	{
		if (toggleGlow != null)
			toggleGlow.gameObject.SetActive(active);
	}
}
