/*
 * Request for activity BT0013 with no fields, answered as APIResponseBattleTowerDailyHistory.
 */
using System;

/// <summary>
/// 対人戦のポイント履歴取得
/// </summary>
public class APIRequestBattleTowerDailyHistory : APIRequestBase {
	public override string activityId { get { return "BT0013";} }
	public override Type responseType { get { return typeof(APIResponseBattleTowerDailyHistory); } }
};
