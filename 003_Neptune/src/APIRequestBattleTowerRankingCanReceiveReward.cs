/*
 * Request for activity BT0003 with no fields; its responseType returns null.
 */
using System;

/// <summary>報酬受取可能一覧を取得</summary>
public class APIRequestBattleTowerRankingCanReceiveReward : APIRequestBase {
	public override string activityId { get { return "BT0003";} }
	public override Type responseType { get { return null; } }
};
