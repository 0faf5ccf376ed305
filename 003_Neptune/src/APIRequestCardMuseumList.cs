/*
 * Request for activity 010801 that sends one target user ID, answered as uCardMuseumList.
 */
using System;

/// <summary>
/// 精霊お気に入りの一覧取得
/// </summary>
public class APIRequestCardMuseumList : APIRequestBase
{
	public override string activityId { get { return "010801"; } }
	public override Type responseType { get { return typeof(uCardMuseumList); } }

	/// <summary>ユーザID</summary>
	public int targetUserId;
};
