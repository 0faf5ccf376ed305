/*
 * Detail entry for a limited gacha reward: SetView looks up the extend reward data by id, shows it
 * in the card summary when its category is CARD and in the asset summary otherwise, toggles a
 * marker icon and writes the count.
 */
using System;
using UnityEngine;

public class UIPartsGachaLimitDetailItem : UIParts
{
	public void SetView(int extendRewardId)
	{
		this.extendRewardId = extendRewardId;
		ExtendRewardData extendRewardGachaData = UISupporter.GetExtendRewardGachaData(extendRewardId);
		// On a failed lookup only extendRewardId changes; the stored asset fields keep their
		// earlier values.
		if (extendRewardGachaData == null)
		{
			return;
		}
		this.assetValue = extendRewardGachaData.AssetValue;
		this.assetCategoryId = extendRewardGachaData.AssetCategoryId;
		this.assetNum = extendRewardGachaData.AssetNum;
		masterDataManager.eAssetCategory assetCategoryId = this.assetCategoryId;
		if (assetCategoryId != masterDataManager.eAssetCategory.CARD)
		{
			this.assetSummary.AssetCategoryId = (int)this.assetCategoryId;
			this.assetSummary.AssetValue = this.assetValue;
			this.assetSummary.AssetNum = this.assetNum;
		}
		else
		{
			// For CARD rewards the asset value is used as a card id and only the card summary is
			// set.
			CardData cardData = masterDataManager.Instance.GetCardData(this.assetValue);
			int cardId = cardData.CardId;
			this.cardSummary.CardId = cardId;
		}
		if (this.icon != null)
		{
			// The icon shows only when the pre-release id list exists and contains this id;
			// otherwise it is hidden.
			bool active = false;
			if (masterDataManager.Instance.PreReleaseExtendRewardId != null)
			{
				System.Collections.Generic.List<int> extendRewardIds = masterDataManager.Instance.PreReleaseExtendRewardId.extendRewardIds;
				if (extendRewardIds != null && extendRewardIds.Contains(this.extendRewardId))
				{
					active = true;
				}
			}
			this.icon.gameObject.SetActive(active);
		}
		if (this.itemNum != null)
		{
			// E.g. a count of 3 shows as "×3".
			this.itemNum.text = string.Format("×{0}", this.assetNum);
		}
	}

	public int extendRewardId;

	private int assetValue;

	private int assetNum;

	private masterDataManager.eAssetCategory assetCategoryId;

	[SerializeField]
	private UIViewCardSummary cardSummary;

	[SerializeField]
	private UIViewAssetSummary assetSummary;

	[SerializeField]
	private UISprite icon;

	[SerializeField]
	private UILabel itemNum;

	public UISprite spriteLine;
}
