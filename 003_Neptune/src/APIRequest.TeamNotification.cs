using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// API応答 [ギルド通知一覧]
/// </summary>
public class APIResponseTeamNotification : APIResponseBase
{

	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// The whole response object is cached on the manager, so later screens read the
		// notification list from here rather than from this call.
		masterDataManager.Instance.TeamNotification = this;

		// Logged through the cached reference just stored, so the dump always reflects what the
		// manager now holds.
		masterDataManager.Instance.TeamNotification.DumpLog();
	}

    /// <summary>
    /// Each entry's notificationId matches one of the NOTIFICATION_ID constants; value and
    /// limitDatetime carry meaning only for some of those kinds.
    /// </summary>
    public List<APIResponseTeamNotificationData> notificationList;

}

/// <summary>
/// API応答 ギルド通知一覧(内容編) [ギルド通知一覧]
/// </summary>
public class APIResponseTeamNotificationData : APIResponseBase
{
    /// <summary>
    /// 通知ID値：ギルド対戦参加拒否
    /// </summary>
    public const int NOTIFICATION_ID_GvG_MATCHING_REJECT = 1;
    /// <summary>
    /// 通知ID値：ギルド昇級
    /// </summary>
    public const int NOTIFICATION_ID_TEAM_GRADE_UP = 2;
    /// <summary>
    /// 通知ID値：ギルド降級
    /// </summary>
    public const int NOTIFICATION_ID_TEAM_GRADE_DOWN = 3;
    /// <summary>
    /// 通知ID値：指揮官権限設定
    /// </summary>
    public const int NOTIFICATION_ID_NEW_ROLE = 4;
    /// <summary>
    /// 通知ID値：外交官権限設定
    /// </summary>
    public const int NOTIFICATION_ID_NEW_SOLICITATION = 5;
    /// <summary>
    /// 通知ID値：トロフィー獲得
    /// </summary>
    public const int NOTIFICATION_ID_TROPHY_GET = 6;
    /// <summary>
    /// 通知ID値：G-PANK UP
    /// </summary>
    public const int NOTIFICATION_ID_GRANK_UP = 7;
    /// <summary>
    /// 通知ID値：G-PANK DOWN
    /// </summary>
    public const int NOTIFICATION_ID_GRANK_DOWN = 8;
    /// <summary>
    /// 通知ID値：ミッション完了
    /// </summary>
    public const int NOTIFICATION_ID_MISSION_CLEAR = 9;

    /// <summary>
    /// ギルドお知らせID
    /// </summary>
    public int teamUserNotificationId;  // teamUserNotificationId - ギルドユーザお知らせID
    /// <summary>
    /// ギルドID
    /// </summary>
    public int teamId;  // teamId - ギルドID
    /// <summary>
    /// ユーザID
    /// </summary>
    public int userId;  // userId - ユーザID
    /// <summary>
    /// お知らせID
    /// </summary>
    public int notificationId;  // notificationId - お知らせID
    /// <summary>
    /// 一部の通知で使用される変数 status_id=1(ギルド対戦参加拒否)時 : 開催日
    /// </summary>
    public int value;  // value - 各通知で使用される値
    /// <summary>
    /// 一部の通知で使用される変数 status_id=1(ギルド対戦参加拒否)時 : 通知有効期限
    /// </summary>
    public string limitDatetime;  // limitDatetime - 期限

}

/// <summary>
/// API要求 [ギルドお知らせ削除]
/// </summary>
public class APIRequestTeamNotificationDelete : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0118"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTeamNotificationDelete); } }

    /// <summary>
    ///  ギルドお知らせ通知ID
    /// </summary>
    public int notificationId;  // notificationId - ギルドお知らせ通知ID

}

/// <summary>
/// API応答 [ギルドお知らせ削除]
/// </summary>
public class APIResponseTeamNotificationDelete : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// The server result is kept as returned; no local cache is touched on delete.
		result = result;
	}

    /// <summary>
    /// Result code for TM0118; the caller decides what a non-success value means.
    /// </summary>
    public int result;  // TM0118 ギルドお知らせ削除

}
