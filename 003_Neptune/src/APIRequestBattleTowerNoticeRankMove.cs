/*
 * Request for activity BT0204 with no fields, answered as APIResponseBattleTowerNoticeRankMove.
 */
using System;

/// <summary>
/// バトルタワー：ランク変動通知
/// </summary>
public class APIRequestBattleTowerNoticeRankMove : APIRequestBase {
	public override string activityId { get { return "BT0204";} }
	public override Type responseType { get { return typeof(APIResponseBattleTowerNoticeRankMove); } }
};
