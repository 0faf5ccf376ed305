/*
 * Holds the gacha bonus catalog, made of a loop count and bonus sets of numbered items; PostProc
 * stores it on masterDataManager.Instance.GachaBonusCatalog.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaBonusCatalog : APIResponseBase 
{
	
	// レスポンスから参照
    /// <summary>現在のループ回数</summary>
	public int loopNum;
    /// <summary>５０回毎に交換の有無</summary>
	public List<APIResponseGachaBonus> extendRewards = new List<APIResponseGachaBonus>();
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaBonusCatalog = this;
	}
}

public class APIResponseGachaBonus : APIResponseBase
{
	public int setNum;
	
	public List<APIResponseGachaBonusItem> noList = new List<APIResponseGachaBonusItem>();
	
	/// <summary>
	/// True when any item in noList is lined up; an empty noList gives false.
	/// </summary>
	public bool IsLineup()
	{
		return this.noList.Find(x => x.IsLineup()) == null ? false : true;
	}
	
}

public class APIResponseGachaBonusItem : APIResponseBase
{
	public int no;
	public int lineupFlg;
	public List<uGachaAsset> rewardList = new List<uGachaAsset>();
	
	public bool IsLineup()
	{
		// Any nonzero lineupFlg counts as lined up.
		return this.lineupFlg == 0 ? false : true;
	}
}
