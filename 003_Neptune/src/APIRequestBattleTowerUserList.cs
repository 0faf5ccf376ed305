/*
 * Request for activity BT0001 with no fields, answered as uBattleTowerUserList.
 */
using System;

/// <summary>参加者一覧</summary>
public class APIRequestBattleTowerUserList : APIRequestBase {
	public override string activityId { get { return "BT0001";} }
	public override Type responseType { get { return typeof(uBattleTowerUserList); } }
};
