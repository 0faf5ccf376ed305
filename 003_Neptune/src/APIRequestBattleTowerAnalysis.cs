/*
 * Request for activity BT0301 with no fields, answered as APIResponseBattleTowerAnalysis.
 */
using System;

/// <summary>
/// 対人戦分析前
/// </summary>
public class APIRequestBattleTowerAnalysis : APIRequestBase {
	public override string activityId { get { return "BT0301";} }
	public override Type responseType { get { return typeof(APIResponseBattleTowerAnalysis); } }
};
