/*
 * Drop row for a MirageStageId, giving an asset category, value and count with a Lot drop chance;
 * the category is a plain int here rather than an enum.
 */
using UnityEngine;
using System;

[Serializable]
public class MirageCompItemDropData : response_BASE
{
	public int				MirageCompItemDropId;			//		雨降るミラージュ最終ステージ達成時ランダムドロップテーブルに関するDBのID
	public int				MirageStageId;					//		ステージ固有ID
	public int				AssetCategoryId;				//		付与アイテムの資産カテゴリーID
	public int				AssetValue;						//		付与アイテムの資産値ID
	public int				AssetNum;						//		付与アイテムの資産個数
	public int				Lot;							//		ドロップ確率
}
