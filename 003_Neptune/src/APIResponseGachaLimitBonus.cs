using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャ（天井特典）
/// </summary>
public class APIResponseGachaLimitBonus : APIResponseBase 
{
	
	// レスポンスから参照
	public List<APIResponseGachaLimitBonusData> limitList;
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
        // limitList has no initializer and may be null when the payload leaves it out.
        masterDataManager.Instance.GachaLimitBonus = this;
	}
}

/// <summary>
/// ガチャ（天井特典データ）
/// </summary>
public class APIResponseGachaLimitBonusData : APIResponseBase 
{
	/// <summary>
	/// One bonus tier: its level, the count getNum and the extend reward IDs.
	/// </summary>
	public int bonusLevel;
	public int getNum;
	public List<int> extendRewardIds;
}
