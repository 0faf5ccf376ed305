/*
 * Request for activity BT0901 with no fields of its own, answered as uBattleTowerTimelineList.
 */
using System;

/// <summary>
/// 掲示板一覧を取得 
/// </summary>
public class APIBattleTowerTimelineList : APIRequestBase {
	public override string activityId { get { return "BT0901";} }
	public override Type responseType { get { return typeof(uBattleTowerTimelineList); } }
};
