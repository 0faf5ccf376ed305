/*
 * Two history responses, one holding user entries and one holding team recruit entries. Each
 * PostProc stores its instance in its own masterDataManager slot.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
#region 実際にDLするデータ構造
/// <summary>
/// ユーザー履歴レスポンス
/// </summary>
public class uUserHistory : APIResponseBase
{
	public List<uFriendListData> historyList = new List<uFriendListData>();

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserHistoryUser = this;	
    }
}
/// <summary>
/// ギルド履歴レスポンス
/// </summary>
public class uGuildHistory : APIResponseBase
{
    /// <summary>
    /// This list has no initializer, unlike the user history list, so it stays null until the
    /// response fills it.
    /// </summary>
    public List<uTeamRecruitData> historyList;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserHistoryGuild = this;
    }
}
#endregion
