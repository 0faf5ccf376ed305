/*
 * Request for activity BT0014 with no fields, answered as uBattleTowerPointReward.
 */
using System;

/// <summary>階級ボーナス取得</summary>
public class APIRequestBattleTowerPointReward : APIRequestBase {
	public override string activityId { get { return "BT0014";} }
	public override Type responseType { get { return typeof(uBattleTowerPointReward); } }
};
