/*
 * Request for activity BT0201 that sends a login flag field, answered as uBattleTowerUserStatus.
 */
using System;

/// <summary>ユーザステータスを取得</summary>
public class APIRequestBattleTowerUserStatus : APIRequestBase {
	/// <summary>ログイン[ログインしたタイミングの場合1]</summary>
	public int login ;

	public override string activityId { get { return "BT0201";} }
	public override Type responseType { get { return typeof(uBattleTowerUserStatus); } }
};
