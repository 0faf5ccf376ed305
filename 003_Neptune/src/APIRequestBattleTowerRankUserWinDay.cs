/*
 * Request for activity BT0007, answered as uBattleTowerRankUserWinDay; the event and user IDs are
 * nullable, and the day is passed as a string.
 */
using System;

/// <summary>指定の月日の勝敗情報を取得</summary>
public class APIRequestBattleTowerRankUserWinDay : APIRequestBase {
	/// <summary>イベントID</summary>
	public int? eventId;
	/// <summary>指定した月days</summary>
	public string targetDay;
	/// <summary>ユーザID</summary>
	public int? userId;

	public override string activityId { get { return "BT0007";} }
	public override Type responseType { get { return typeof(uBattleTowerRankUserWinDay); } }
};
