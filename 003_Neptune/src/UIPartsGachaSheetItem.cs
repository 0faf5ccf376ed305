/*
 * Shows one reward cell of a gacha sheet and opens its lineup dialog on tap. SetItem clears the
 * asset summary and fills it from the item's extend-reward data, switching card rewards to avatar
 * reward data when that exists. It then writes a count label and picks the cell style. OnClick
 * hands the stored item, theme id and bonus avatar id to the lineup dialog, and ignores further
 * taps until that dialog closes.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// シートアイテム.
/// </summary>
public class UIPartsGachaSheetItem : UIParts
{
	/// <summary>
	/// シートアイテム、はずれ.
	/// </summary>
	public const int SHEET_ITEM_NONE = 0;

	/// <summary>
	/// シートアイテム、当たり(ラインナップに入る).
	/// </summary>
	public const int SHEET_ITEM_HIT = 1;

	/// <summary>
	/// シートアイテム、当たり(シルバー).
	/// </summary>
	public const int SHEET_ITEM_SILVER = 2;

	/// <summary>
	/// シートアイテム、当たり(ゴールド).
	/// </summary>
	public const int SHEET_ITEM_GOLD = 3;

	/// <summary>
	/// トグル.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggle;

	/// <summary>
	/// アセットサマリー張り付け部分.
	/// </summary>
	[SerializeField]
	private UIViewAssetSummary assetSummary;

	/// <summary>
	/// シルバー用のラベル、枚数.
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshPro textMeshProNum;

	/// <summary>
	/// ゴールド用のラベル、枚数.
	/// </summary>
	[SerializeField]
	private UILabel labelNum;

	/// <summary>
	/// gachaSheetItemの情報.
	/// </summary>
	private APIResponseGachaSheetItem item;

	/// <summary>
	/// ガチャテーマId
	/// </summary>
	private int gachaThemeId;

	/// <summary>
	/// アバターIDを格納する変数を作る
	/// </summary>
	private int bonusAvatarId;

	/// <summary>
	/// 連打ガード
	/// </summary>
	private bool button_called = false;

	/// <summary>
	/// アイテムの情報を設定
	/// </summary>
	/// <param name="item">アイテムの情報</param>
	public IEnumerator SetItem(int gachaThemeId, APIResponseGachaSheetItem item)
	{
		this.gachaThemeId = gachaThemeId;
		this.item = item;
		var toggleIndex = 0;

		if (this.assetSummary != null)
		{
			// Clearing first stops a reused cell from showing an earlier reward when this item has
			// no extend reward.
			this.assetSummary.AssetCategoryId = 0;
			this.assetSummary.AssetValue = 0;
			this.assetSummary.AssetNum = 0;
		}

		// 拡張報酬id
		var extendRewardData = UISupporter.GetExtendRewardGachaData(item.extendRewardId);
		if (extendRewardData != null)
		{
			if (extendRewardData.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
			{
				var data = UISupporter.GetAvatarExtendRewardData(extendRewardData.ExtendRewardId);
				if (data != null)
				{
					extendRewardData = data;

					// アバターIDを変数に入れる
					this.bonusAvatarId = extendRewardData.AssetValue;
				}
			}

			this.assetSummary.AssetCategoryId = (int)extendRewardData.AssetCategoryId;
			this.assetSummary.AssetValue = extendRewardData.AssetValue;
			this.assetSummary.AssetNum = extendRewardData.AssetNum;

			SetItemNum(extendRewardData.AssetCategoryId, extendRewardData.AssetValue, extendRewardData.AssetNum);
		}

		// Style index: a hit uses 1, a non-hit pickup uses gold 3, and any other non-hit uses
		// silver 2; SHEET_ITEM_NONE (0) is never chosen here.
		if (item.isHit)
		{
			toggleIndex = SHEET_ITEM_HIT;
		}
		else
		{
			toggleIndex = item.isPickup ? SHEET_ITEM_GOLD : SHEET_ITEM_SILVER;
		}

		this.toggle.SetIndexValue(toggleIndex);

		// The coroutine finishes in its first step without waiting.
		yield break;
	}

	/// <summary>
	/// アイテムの枚数を表示
	/// </summary>
	/// <param name="categoryId">アセットカテゴリー</param>
	/// <param name="value">アセットバリュー</param>
	/// <param name="num">アセット数</param>
	private void SetItemNum(masterDataManager.eAssetCategory categoryId, int value, int num)
	{
		var countText = string.Format("×{0}", num);

		switch (categoryId)
		{
			case masterDataManager.eAssetCategory.CARD:
				break;
			case masterDataManager.eAssetCategory.MONEY:
				if (this.textMeshProNum != null)
				{
					this.textMeshProNum.text = countText;
				}
				if (this.labelNum != null)
				{
					this.labelNum.text = countText;
				}
				break;
			case masterDataManager.eAssetCategory.ITEM:
			case masterDataManager.eAssetCategory.STAR_PIECE:
				// Items and star pieces show a count only from two up, so num 1 leaves both labels
				// unchanged. Money always shows one, for example ×1, and cards and other
				// categories never set one.
				if (num < 2)
				{
					break;
				}

				if (this.textMeshProNum != null)
				{
					this.textMeshProNum.text = countText;
				}
				if (this.labelNum != null)
				{
					this.labelNum.text = countText;
				}
				break;
		}
	}

	/// <summary>
	/// クリック
	/// </summary>
	public void OnClick()
	{
		// 連打ガード.
		if (this.button_called)
		{
			return;
		}
		this.button_called = true;
		bool wait = true;

		var ev = RsGUIManager.ReqDialog<UIDialogGachaSheetLineup>(
			"Gacha/UIDialogGachaSheetLineup",
			true,
			x =>
			{
				// Closing the dialog is what re-enables taps.
				wait = this.button_called = false;
			});

		if (ev == null) 
		{
			// When no dialog is returned, the guard is released at once so the cell does not stay
			// locked.
			this.button_called = false; 
			return; 
		}
		ev.item = item;

		// アバター情報のセット
		ev.bonusAvatarId = this.bonusAvatarId;

		// ガチャテーマIdのセット
		ev.gachaThemeId = this.gachaThemeId;
	}
}
