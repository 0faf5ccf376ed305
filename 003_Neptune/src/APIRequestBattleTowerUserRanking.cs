/*
 * Request for activity BT0202 that sends a single user ID, answered as uBattleTowerUserRanking.
 */
using System;

/// <summary>得たポイント数</summary>
public class APIRequestBattleTowerUserRanking : APIRequestBase {
	/// <summary>ユーザID</summary>
	public int userId ;

	public override string activityId { get { return "BT0202";} }
	public override Type responseType { get { return typeof(uBattleTowerUserRanking); } }
};
