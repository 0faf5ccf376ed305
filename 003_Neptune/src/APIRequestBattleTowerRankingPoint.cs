/*
 * Request for activity BT0004 that passes the target date as a string, answered as
 * uBattleTowerRankingPoint.
 */
using System;

/// <summary>獲得ポイント数をランキング形式で取得</summary>
public class APIRequestBattleTowerRankingPoint : APIRequestBase {
	/// <summary>指定日</summary>
	public string targetDateTime ;

	public override string activityId { get { return "BT0004";} }
	public override Type responseType { get { return typeof(uBattleTowerRankingPoint); } }
};
