/*
 * Shows the rewards gained when a mine quest ends, filling a fixed set of inspector-assigned slots
 * from the reward ids passed to SetReward, which must be called before Init runs. Init also
 * decides whether to show a notice about items going over their holding limit. It does this by
 * comparing each alloy reward with the counts saved before the battle, and then clears those saved
 * counts. The next button only invokes the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIDialogMineTimeOver : UIDialog
{
	[SerializeField]
	AnimationTransformController animController;
	[SerializeField]
	UITable table;
	[SerializeField]
	UILabel labelNoitem;
	[SerializeField]
	UILabel labelRewardNotice;
	[SerializeField]
	UILabel labelRewardNotice2;
	[SerializeField]
	List<GetItem> itemList = new List<GetItem>();
	List<uRewardListData> rewardList = new List<uRewardListData>();

	bool retire = false;
	bool disposeItem = false;
	[SerializeField] UICompositeToggle titleToggle;

	[System.Serializable]
	public struct GetItem
	{
		public int assetValue;
		public GameObject root;
		public UITexture textureIcon;
		public UILabel labelItemName;
	}

	[HideInInspector] public Action callback;

	public void SetReward(List<int> rewardIds, bool _retire = false)
	{
		rewardList = UISupporter.GetMineRewardList(rewardIds);
		retire = _retire;
	}

	protected override IEnumerator Init()
	{
		if (animController)
		{
			animController.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
		}
		titleToggle.SetIndexValue(1);

		disposeItem = CheckDispose();

		var isNoItem = true;

		if (rewardList != null)
		{
			for (var i = 0; i < rewardList.Count; ++i)
			{
				// Rewards beyond the number of slots are skipped: with 3 slots and 5 rewards, only
				// the first 3 appear.
				if ((itemList.Count - 1) < i) continue;

				isNoItem = false;
				itemList[i].root.SetActive(true);
				// The name is wrapped in a colour tag and followed by a new line and the count, so
				// a reward of 3 units shows its name and then x3.
				itemList[i].labelItemName.text = "[ffcc00]" + rewardList[i].GetRewardName() + "[-]\nx" + rewardList[i].AssetNum;
				AssetSupport.LoadIconAsync(
					itemList[i].textureIcon,
					rewardList[i].AssetCategoryId,
					rewardList[i].AssetValue,
					0,
					true
					);
			}
		}

		labelNoitem.gameObject.SetActive(isNoItem);
		labelRewardNotice.gameObject.SetActive(!isNoItem);
		labelRewardNotice2.gameObject.SetActive(disposeItem);

		if (table != null)
		{
			table.Reposition();
		}

		// Cleared only after CheckDispose has read the saved counts, so this order must be kept.
		RsSingleton<BattleManager>.Instance.userBeforeAlloyCounts.Clear();

		yield break;
	}

	/// <summary>
	/// 処分
	/// </summary>
	/// <returns></returns>
	bool CheckDispose()
	{
		bool ret = false;

		// アイテムのうち、「金属」「メダル」を抜き出して優先度の高い方から並び替え
		// →どちらかが片方が返却判定になった時点で終了してOK！
		var srcItems = masterDataManager.Instance.GetViewItemCategoryList(ItemData.eItemViewCategory.ALLOY);
		srcItems.Sort((x, y) =>
		{
			var ix = masterDataManager.Instance.GetItemData(x.ItemId);
			var iy = masterDataManager.Instance.GetItemData(y.ItemId);
			if (ix != null
					 && ix.Priority > iy.Priority)
			{
				return -1;
			}
			else if (ix.Priority < iy.Priority)
			{
				return 1;
			}
			return 0;
		}
		);

		// Uses the saved count at the same position as the matching entry in the priority-sorted
		// list, and stops at the first item reward that goes over the limit. For example, a saved
		// count of 98 plus a gain of 5 against a limit of 100 gives 103 > 100, so the result is
		// true.
		foreach(var r in rewardList)
		{
			for(var i = 0; i < srcItems.Count; i++)
			{
				if(r.AssetCategoryId != masterDataManager.eAssetCategory.ITEM)continue;
				if(srcItems[i].ItemId == r.AssetValue)
				{
					ret = (RsSingleton<BattleManager>.Instance.userBeforeAlloyCounts[i] + r.AssetNum) > srcItems[i].ItemLifeMax;
					break;
				}
			}
			if(ret)break;
		}

		return ret;
	}

	protected override void OnShow()
	{
		if (animController)
		{
			animController.AnimationSequence();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		return;
	}

	void OnClick_Next()
	{
		if (callback != null)
		{
			callback.Invoke();
		}
	}
}
