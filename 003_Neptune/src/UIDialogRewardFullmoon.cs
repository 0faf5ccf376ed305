/*
 * Fills a reward dialog for one to four rewards. Boot picks a layout by list size, writes a
 * floor-range title, then converts each entry to common reward data and fills that layout's name
 * labels and textures by index. A null or empty list leaves the dialog unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MasterDataTable;

/// <summary>
/// 満月限界報酬リストダイアログ
/// </summary>
public class UIDialogRewardFullmoon : UIDialog
{
	[SerializeField]
	private UICompositeToggle toggleLayout;

	[SerializeField]
	private UILabel titleLabel;

	/// <summary>
	/// Each layout's lists are indexed by reward position, so layout n needs at least n entries in
	/// each list.
	/// </summary>
	[Header("レイアウト1個")]
	[SerializeField]
	private List<UITexture> itemTexture_1;
	[SerializeField]
	private List<UILabel> itemNameLabel_1;

	[Header("レイアウト2個")]
	[SerializeField]
	private List<UITexture> itemTexture_2;
	[SerializeField]
	private List<UILabel> itemNameLabel_2;

	[Header("レイアウト3個")]
	[SerializeField]
	private List<UITexture> itemTexture_3;
	[SerializeField]
	private List<UILabel> itemNameLabel_3;

	[Header("レイアウト4個")]
	[SerializeField]
	private List<UITexture> itemTexture_4;
	[SerializeField]
	private List<UILabel> itemNameLabel_4;

	public void Boot(List<uQuestRewardListData> list, int currentFloor, int nextFloor)
	{
		if(list == null || list.Count <= 0)
		{
			return;
		}

		// レイアウト変更
		toggleLayout.SetIndexValue(list.Count - 1);

		// 階層部分
		if(list.Count > 1)
		{
			// Two rewards with nextFloor of 100 or more get a single-floor title; otherwise, for
			// example, floors 40 and 50 read "40階〜50階到達報酬".
			if(list.Count == 2 && nextFloor >= 100)
			{
				titleLabel.text = string.Format("{0}階到達報酬", nextFloor);
			}
			else
			{
				titleLabel.text = string.Format("{0}階〜{1}階到達報酬", currentFloor, nextFloor);
			}
		}
		else
		{
			titleLabel.text = string.Format("{0}階到達報酬", nextFloor);
		}

		switch(list.Count)
		{
		case 1:
		{
			// 1個
			uRewardListData reward = list[0].ConvertCommonRewardData();


			// Star pieces append ×count to the name, while every other category shows the name
			// alone.
			if(reward.AssetCategoryId == masterDataManager.eAssetCategory.STAR_PIECE)
			{
				itemNameLabel_1[0].text = reward.GetRewardName() + "×" + reward.AssetNum;
			}
			else
			{
				itemNameLabel_1[0].text = reward.GetRewardName();
			}

			reward.LoadImageAsync(itemTexture_1[0]);
			break;
		}
		case 2:
		{
			for(int i = 0; i < list.Count; ++i)
			{
				uRewardListData reward = list[i].ConvertCommonRewardData();

				if(reward.AssetCategoryId == masterDataManager.eAssetCategory.STAR_PIECE)
				{
					itemNameLabel_2[i].text = reward.GetRewardName() + "×" + reward.AssetNum;
				}
				else
				{
					itemNameLabel_2[i].text = reward.GetRewardName();
				}

				reward.LoadImageAsync(itemTexture_2[i]);
			}
			break;
		}
		case 3:
		{
			for(int i = 0; i < list.Count; ++i)
			{
				uRewardListData reward = list[i].ConvertCommonRewardData();

				if(reward.AssetCategoryId == masterDataManager.eAssetCategory.STAR_PIECE)
				{
					itemNameLabel_3[i].text = reward.GetRewardName() + "×" + reward.AssetNum;
				}
				else
				{
					itemNameLabel_3[i].text = reward.GetRewardName();
				}

				reward.LoadImageAsync(itemTexture_3[i]);
			}
				break;
		}
		case 4:
		{
			for(int i = 0; i < list.Count; ++i)
			{
				uRewardListData reward = list[i].ConvertCommonRewardData();
				if(reward.AssetCategoryId == masterDataManager.eAssetCategory.STAR_PIECE)
				{
					itemNameLabel_4[i].text = reward.GetRewardName() + "×" + reward.AssetNum;
				}
				else
				{
					itemNameLabel_4[i].text = reward.GetRewardName();
				}
				reward.LoadImageAsync(itemTexture_4[i]);
			}
			break;
		}
		}
	}
}
