/*
 * Dialog listing king egg rewards. Init pools the list-item prefab, shows the king egg count from
 * the first ranking entry, and creates one row for each reward status that has a non-empty reward
 * list, then lays out the table and brings the canvas in. OnDestroy releases the pooled prefab
 * under the same path that Init pooled it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIDialogMetalRashKingEggReward : UIDialog 
{
	[SerializeField] private UILabel Label_KingEggNum;
	[SerializeField] private UILabel Label_KingEggMaxNum;
	[SerializeField] private UITable Table_Item;

	[SerializeField] private UICanvasWidgetBase canvas;

	protected override IEnumerator Init()
	{
		// Must run before CreateUI below uses the same path; OnDestroy releases the pool.
		RsGUIManager.PoolPrefabUI<UIPartsMetalRashKingEggRewardListItem>( "MetalRash/UIPartsMetalRashKingEggRewardListItem" );
		// 現在ポイント数
		int kingCount = 0;
		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
			uMetalRushRankingDataList rankingData = masterDataManager.Instance.MetalRushRankingDataList;
			if( rankingData != null )
			{
				// ranking[0] is read as the player's own entry; the count stays 0 when no ranking
				// list is loaded.
				kingCount = rankingData.ranking[0].kingEggCount;
			}
		}
		Label_KingEggNum.text = kingCount.ToString();
		// Indexes Count-1, so rewardStatus needs at least one entry when Init runs.
		uMetalRushSubjugationRewardStatus lastData = masterDataManager.Instance.MetalRushSubjugationReward.rewardStatus[masterDataManager.Instance.MetalRushSubjugationReward.rewardStatus.Count-1];

		// リストオブジェクト
		foreach(uMetalRushSubjugationRewardStatus rewardStatus in masterDataManager.Instance.MetalRushSubjugationReward.rewardStatus)
		{
			if( rewardStatus == null )
			{
				continue;
			}
			
			// A status without rewards produces no row.
			if( rewardStatus.rewardList == null || rewardStatus.rewardList.Count <= 0 )
			{
				continue;
			}
			UIPartsMetalRashKingEggRewardListItem item = RsGUIManager.CreateUI<UIPartsMetalRashKingEggRewardListItem>("MetalRash/UIPartsMetalRashKingEggRewardListItem", Table_Item, true);
			if ( item == null)
			{
				continue;
			}
			item.SetData( rewardStatus );
		}
		// Lays out the rows once all of them have been added.
		Table_Item.Reposition();

		canvas.CanvasIn();

		yield break;
	}
	
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	protected override void OnDestroy ()
	{
		// UI破棄
		RsGUIManager.ReleasePrefabUI("MetalRash/UIPartsMetalRashKingEggRewardListItem");

		base.OnDestroy();
	}
}
