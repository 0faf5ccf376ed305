/*
 * Fills the result panel after a smith decomposition from
 * masterDataManager.smithWork.decompositionData. The ForItem path sums mana from the material
 * items, hides the coin and item widgets and shows one mana row. The other path totals money and
 * per-item counts from the result assets. It adds a mana row, a row for item 67 at the coin
 * position and rows for the remaining items in the item table, then clears the smith work's
 * selections. delayReposition then brings the canvas in, lays out tableMain, waits a frame and
 * runs the fade-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsSmithDecompoResult : MonoBehaviour
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	public UIButtonTween buttonOk;

	private int decompoCount;

	[SerializeField]
	private UIWidget widgetCoin;

	[SerializeField]
	private UIWidget widgetItem;

	[SerializeField]
	private UIWidget widgetTargetManaPos;

	[SerializeField]
	private UIWidget widgetTargetCoinPos;

	[SerializeField]
	private UITable tableTargetItemPos;

	[SerializeField]
	private UITable tableForItem;

	[SerializeField]
	private UITable tableMain;

	[SerializeField]
	private UISprite spriteCoinLine;

	[SerializeField]
	private UISprite spriteFullmoonLine;

	/// <summary>
	/// Mana gained, added up in SetResultItems and shown with N0 grouping; nothing in
	/// SetResultItems resets it.
	/// </summary>
	private int __obtainMoney;

	public void SetResultItems()
	{
		uUserStatusData playerInfo = masterDataManager.Instance.UserStatus.playerInfo;
		Dictionary<int, int> itemCounts = new Dictionary<int, int>();
		// The ForItem path takes mana from materialUserItemMap (user item id to count) rather than
		// from result assets.
		if (masterDataManager.smithWork.decompositionData.type == DecompositionData.Type.ForItem)
		{
			foreach (KeyValuePair<int, int> item in masterDataManager.smithWork.decompositionData.materialUserItemMap)
			{
				uUserItemListData userItemByUserItemId = masterDataManager.Instance.GetUserItemByUserItemId(item.Key);
				ItemData itemData = masterDataManager.Instance.GetItemData(userItemByUserItemId.itemId);
				// For example, 3 of an item whose EffectValue is 100 adds 300.
				__obtainMoney += item.Value * itemData.EffectValue;
			}
			widgetCoin.gameObject.SetActive(value: false);
			widgetItem.gameObject.SetActive(value: false);
			UIPartsDecompoGenItemList _moneyList = RsGUIManager.CreateUI<UIPartsDecompoGenItemList>("UIPartsDecompoGenItemList", widgetTargetManaPos.gameObject);
			_moneyList.labelItemNameValue.text = "マナ×";
			// The "after" label shows current game money through ConvNum; the diff label shows the
			// amount gained, so 12345 appears as "12,345".
			_moneyList.labelAfterValue.text = NumberDisp.Instance.ConvNum(playerInfo.gamemoney);
			_moneyList.labelAfterValueDiff.text = $"{__obtainMoney:N0}";
			RsSingleton<RsAssetManager>.Instance.LoadMoneyIconAsync(delegate(Texture2D x)
			{
				_moneyList.textureIcon.mainTexture = x;
			});
		}
		else
		{
			foreach (uAssetData resultAssetData in masterDataManager.smithWork.decompositionData.resultAssetDataList)
			{
				// Null result entries are skipped.
				if (resultAssetData == null)
				{
					continue;
				}
				__obtainMoney += resultAssetData.money;
				for (int j = 0; j < resultAssetData.itemList.Count; j++)
				{
					int itemId = resultAssetData.itemList[j].data.ItemId;
					// Counts merge per ItemId across entries, so two entries giving 2 and 3 of the
					// same id total 5.
					itemCounts[itemId] = (itemCounts.ContainsKey(itemId) ? (itemCounts[itemId] + resultAssetData.itemList[j].num) : resultAssetData.itemList[j].num);
				}
			}
			UIPartsDecompoGenItemList _moneyList = RsGUIManager.CreateUI<UIPartsDecompoGenItemList>("UIPartsDecompoGenItemList", widgetTargetManaPos.gameObject);
			_moneyList.labelItemNameValue.text = "マナ×";
			_moneyList.labelAfterValue.text = NumberDisp.Instance.ConvNum(playerInfo.gamemoney);
			_moneyList.labelAfterValueDiff.text = $"{__obtainMoney:N0}";
			RsSingleton<RsAssetManager>.Instance.LoadMoneyIconAsync(delegate(Texture2D x)
			{
				_moneyList.textureIcon.mainTexture = x;
			});
			// Item 67 gets its own row at widgetTargetCoinPos; when it is absent the coin widget
			// is hidden instead.
			if (itemCounts.ContainsKey(67))
			{
				uUserItemListData userItem = masterDataManager.Instance.GetUserItem(67);
				UIPartsDecompoGenItemList uIPartsDecompoGenItemList = RsGUIManager.CreateUI<UIPartsDecompoGenItemList>("UIPartsDecompoGenItemList", widgetTargetCoinPos.gameObject);
				uIPartsDecompoGenItemList.labelItemNameValue.text = $"{"ゴールドメダル"}×";
				RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(67, delegate(Texture2D x)
				{
					uIPartsDecompoGenItemList.textureIcon.mainTexture = x;
				});
				// When the user holds the item, the row shows the owned and gained counts;
				// otherwise both labels show resultGetRareCoinNum.
				if (userItem != null)
				{
					uIPartsDecompoGenItemList.labelAfterValue.text = $"{userItem.itemLife:N0}";
					uIPartsDecompoGenItemList.labelAfterValueDiff.text = $"{itemCounts[67]:N0}";
				}
				else
				{
					uIPartsDecompoGenItemList.labelAfterValue.text = $"{masterDataManager.smithWork.decompositionData.resultGetRareCoinNum:N0}";
					uIPartsDecompoGenItemList.labelAfterValueDiff.text = $"{masterDataManager.smithWork.decompositionData.resultGetRareCoinNum:N0}";
				}
			}
			else
			{
				widgetCoin.gameObject.SetActive(value: false);
			}
			bool hasOtherItem = false;
			foreach (KeyValuePair<int, int> item2 in itemCounts)
			{
				// Every id other than 67 gets a row in tableTargetItemPos, and hasOtherItem
				// records whether any was made.
				if (item2.Key != 67)
				{
					hasOtherItem = true;
					ItemData itemData2 = masterDataManager.Instance.GetItemData(item2.Key);
					uUserItemListData userItem2 = masterDataManager.Instance.GetUserItem(item2.Key);
					UIPartsDecompoGenItemList uIPartsDecompoGenItemList2 = RsGUIManager.CreateUI<UIPartsDecompoGenItemList>("UIPartsDecompoGenItemList", tableTargetItemPos.gameObject);
					uIPartsDecompoGenItemList2.labelItemNameValue.text = $"{itemData2.ItemTitle}×";
					uIPartsDecompoGenItemList2.labelAfterValueDiff.text = $"{item2.Value}";
					RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(item2.Key, delegate(Texture2D x)
					{
						uIPartsDecompoGenItemList2.textureIcon.mainTexture = x;
					});
					// Shows an owned count of 0 when the user holds none of the item.
					int itemLife = 0;
					if (userItem2 != null)
					{
						itemLife = userItem2.itemLife;
					}
					uIPartsDecompoGenItemList2.labelAfterValue.text = $"{itemLife:N0}";
				}
			}
			// The rows are laid out right away; the outer item table is flagged to reposition only
			// when it has rows, and is hidden otherwise.
			tableTargetItemPos.Reposition();
			if (hasOtherItem)
			{
				tableForItem.repositionNow = true;
			}
			else
			{
				widgetItem.gameObject.SetActive(value: false);
			}
			// Cards consumed by the decomposition are removed (set to 0) from the enhance,
			// limit-break and skill-up selections so none of them still points at a consumed card.
			if (masterDataManager.smithWork.decompositionData.materialUserCardIdList.Contains(masterDataManager.smithWork.enhanceData.userCardId))
			{
				masterDataManager.smithWork.enhanceData.userCardId = 0;
			}
			if (masterDataManager.smithWork.decompositionData.materialUserCardIdList.Contains(masterDataManager.smithWork.limitBreakData.userCardId))
			{
				masterDataManager.smithWork.limitBreakData.userCardId = 0;
			}
			if (masterDataManager.smithWork.decompositionData.materialUserCardIdList.Contains(masterDataManager.smithWork.skillUpData.userCardId))
			{
				masterDataManager.smithWork.skillUpData.userCardId = 0;
			}
			// Only this branch clears the decomposition state; the ForItem path leaves smithWork
			// as it was.
			masterDataManager.smithWork.decompositionUserCardIdList.Clear();
			masterDataManager.smithWork.decompositionData.Clear();
			masterDataManager.smithWork.SelectedUserCardIdList.Clear();
			masterDataManager.smithWork.decompositionData.materialUserCardIdList.Clear();
		}
		// Both paths flag the main table for repositioning.
		tableMain.repositionNow = true;
	}

	public void delayReposition()
	{
		RsUtil.StartCoroutineSafe(this, delayReposition_());
	}

	private IEnumerator delayReposition_()
	{
		// The canvas comes in and is laid out first; after one frame, the fade-in coroutine runs
		// and is awaited.
		canvas.CanvasIn();
		tableMain.Reposition();
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}
}
