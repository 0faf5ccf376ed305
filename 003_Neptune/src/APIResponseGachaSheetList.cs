/*
 * Holds the current sheet number and its reward items; PostProc stores the response on
 * masterDataManager.Instance.GachaSheetList. Each item reports its pickup and hit flags and the
 * extend reward ID of its first reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaSheetList : APIResponseBase 
{
	
	// レスポンスから参照
	/// <summary>現在のシート番号</summary>
	public int sheetNum;
	/// <summary>報酬リスト</summary>
	public List<APIResponseGachaSheetItem> now = new List<APIResponseGachaSheetItem>();
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaSheetList = this;
	}
}

public class APIResponseGachaSheetItem : APIResponseBase 
{
	/// <summary>ボーナスグループ抽選ID</summary>
	public int	sheetGachaBonusGroupLotId;
	/// <summary>ピックアップ対象フラグ</summary>
	public int	pickupFlg;
	/// <summary>ヒットフラグ</summary>
	public int	hitFlg;
    /// <summary>御礼品リスト</summary>
	public List<uGachaAsset> rewardList = new List<uGachaAsset>();
	
	/// <summary>拡張報酬ID</summary>
	public int extendRewardId
	{
		get
		{
			// Reads only the first reward, so rewardList must hold at least one entry; an empty
			// list throws ArgumentOutOfRangeException.
			return this.rewardList[0].extendRewardId;
		}
	}
	///  ピックアップ対象か
	public bool isPickup
	{
		get
		{
			return this.pickupFlg == 1;
		}
	}
	///  ヒットしているか
	public bool isHit
	{
		get
		{
			return this.hitFlg == 1;
		}
	}
}
