/*
 * Request for activity BT0008 with an optional event ID, an optional user ID and a day string; its
 * responseType returns null rather than a response class.
 */
using System;

/// <summary>ランク変動履歴</summary>
public class APIRequestBBattleTowerRankUserRankDay : APIRequestBase {
	/// <summary>イベントID</summary>
	public int? eventId;
	/// <summary>指定日time</summary>
	public string targetDay;
	/// <summary>ユーザID</summary>
	public int? userId;

	public override string activityId { get { return "BT0008";} }
	public override Type responseType { get { return null; } }
};
