/*
 * Raid boss history response wrapping one data object that holds separate area-boss and rare-boss
 * lists; PostProc stores the wrapper in masterDataManager.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

#region レスポンス

/// <summary>
/// ユーザー既撃破レイドボス一覧
/// </summary>
public class uUserRaidbossHistory: APIResponseBase
{
	public uUserRaidbossHistoryData userRaidbossHistory;

	 public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserRaidbossHistory= this;	
    }
}
/// <summary>
/// 履歴データ
/// </summary>
public class uUserRaidbossHistoryData : APIResponseBase
{
	public List<uRaidbossHistoryData> areaBossList;
	public List<uRaidbossHistoryData> rareBossList;
}
#endregion
