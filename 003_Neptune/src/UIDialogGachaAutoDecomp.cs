/*
 * Builds the auto-decomposition summary from the current gacha play result. Each hit card that
 * carries auto-divide data gets one row in gridDecomp with its extend-reward asset value and its
 * own mana. Mana and coin are summed over all cards for the two total labels. Full-moon icons fill
 * the texture slots in reward order until the slots run out, and the window is then grown to fit
 * the grid's line count.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaAutoDecomp : UIDialog
{
	[SerializeField]
	private UISprite spriteDecompWindow;
	[SerializeField]
	private UIGrid gridDecomp;
	[SerializeField]
	private UILabel labelManaNum;
	[SerializeField]
	private UILabel labelRareCoin;
	[SerializeField]
	private UILabel[] labelFullMoonArray;
	[SerializeField]
	private UITexture[] textureFullMoonArray;

	protected override IEnumerator Init()
	{
		// These totals run across all hit cards, and total_full_moon_count also serves as the
		// index of the next free texture slot.
		int total_mana = 0;
		int total_coin = 0;
		int total_full_moon_count = 0;
		// Every slot starts hidden, so only the slots filled below become visible.
		for (int i = 0; i < this.textureFullMoonArray.Length; i++)
		{
			this.textureFullMoonArray[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitCard.Count; i++)
		{
			int mana = 0;
			int coin = 0;
			// A card without auto-divide data adds nothing to the totals and gets no grid row.
			if (masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide != null)
			{
				for (int k = 0; k < masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide.divideReward.Count; k++)
				{
					uGachaAsset asset = masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide.divideReward[k];
					if (asset.assetCategoryId == 2)
					{
						mana += asset.assetNum;
					}
					else if (asset.assetCategoryId == 3 && asset.assetValue == 0x43)
					{
						coin += asset.assetNum;
					}
					else if (asset.assetCategoryId == 3 && asset.assetValue >= 13 && asset.assetValue <= 16)
					{
						// Full-moon rewards beyond the last texture slot are dropped; with 3
						// slots, a fourth such reward is ignored.
						if (total_full_moon_count < this.textureFullMoonArray.Length)
						{
							this.SetFullMoonTexture(asset.assetValue, total_full_moon_count);
							total_full_moon_count++;
						}
					}
				}
				UIPartsGachaAutoDecomp parts = RsGUIManager.CreateUI<UIPartsGachaAutoDecomp>("UIPartsGachaAutoDecomp", this.gridDecomp.gameObject, true);
				// The row shows only this card's mana, while coin appears only in the overall
				// total.
				parts.Initialize(UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[i].extendRewardId).AssetValue, mana);
			}
			total_mana += mana;
			total_coin += coin;
		}
		this.labelManaNum.text = string.Format("{0:N0}", total_mana);
		this.labelRareCoin.text = string.Format("{0:N0}", total_coin);
		// Rounding up gives the number of grid lines, so a partial last line also adds height.
		// With maxPerLine 5 and 12 rows, 3 lines are used and the window grows by 280.
		if (this.gridDecomp.maxPerLine > 0)
		{
			int child_count = (this.gridDecomp.GetChildList().Count + this.gridDecomp.maxPerLine - 1) / this.gridDecomp.maxPerLine;
			if (child_count > 1)
			{
				this.spriteDecompWindow.height += 140 * (child_count - 1);
			}
		}
		this.gridDecomp.Reposition();
		yield break;
	}

	private void SetFullMoonTexture(int ItemId, int Index)
	{
		// The lambda captures Index, so each load fills the slot chosen when it was requested. The
		// slot is made active straight away, not when the texture arrives.
		RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(ItemId, delegate(Texture2D x)
		{
			this.textureFullMoonArray[Index].mainTexture = x;
		});
		this.textureFullMoonArray[Index].gameObject.SetActive(true);
	}
}
