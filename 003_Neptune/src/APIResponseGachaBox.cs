/*
 * Holds the current box gacha state (box number, remaining count and item list), which PostProc
 * stores on masterDataManager.Instance.GachaBox. Each item reports whether it is a pickup and
 * whether it is used up.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaBox : APIResponseBase 
{
	
	// レスポンスから参照
    /// <summary>現在のボックス番号</summary>
    public int boxNum;
    /// <summary>残弾数</summary>
	public int remainNum;
	/// <summary>報酬リスト</summary>
    public List<APIResponseGachaBoxItem> now;
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaBox = this;
	}
}

public class APIResponseGachaBoxItem : APIResponseBase 
{
	/// <summary>BOXガチャの抽選グループID</summary>
	public int	boxGachaGroupLotId;
	/// <summary>BOXガチャ報酬ID</summary>
	public int	gachaRewardId;
    /// <summary>在庫数</summary>
	public int	storeNum;
    /// <summary>ピックアップ対象フラグ</summary>
	public int	pickupFlg;
    /// <summary>引数数</summary>
	public int	cnt;
	/// <summary>報酬リスト</summary>
	public List<uGachaAsset> rewardList = new List<uGachaAsset>();
	
	public bool isPickup
	{
		get
		{
			return this.pickupFlg == 1;
		}
	}
	public bool isEmpty
	{
		get
		{
			// An item is empty once storeNum is at or below cnt; for example, storeNum 3 with cnt
			// 3 is empty, while storeNum 4 with cnt 3 is not.
			return this.storeNum <= this.cnt ? true : false;
		}
	}
}
