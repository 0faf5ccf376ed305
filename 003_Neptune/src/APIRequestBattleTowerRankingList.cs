/*
 * Request for activity BT0701 with a single starting position, answered as
 * uBattleTowerRankingList.
 */
using System;

/// <summary>対戦結果一覧取得</summary>
public class APIRequestBattleTowerRankingList : APIRequestBase {
	/// <summary>取得開始人数</summary>
	public int begin ;

	public override string activityId { get { return "BT0701";} }
	public override Type responseType { get { return typeof(uBattleTowerRankingList); } }
};
