/*
 * Notification list response. PostProc first stores the instance in masterDataManager, then logs
 * it through that stored reference.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

#region 実際にDLするデータ構造

/// <summary>
/// ユーザー通知一覧
/// </summary>
public class uUserNotificationList : APIResponseBase{

    public List<uUserNotificationListData> notificationList;

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserNotificationList = this;
		// Runs after the assignment so the log reflects the instance that is now registered.
		masterDataManager.Instance.UserNotificationList.DumpLog();
    }
}
/// <summary>
/// ユーザー通知一覧
/// </summary>
public class uUserNotificationListData : APIResponseBase{
	

	public int userId;
	public int notificationId;
	public int count;
	public string updateTime;
}

#endregion
