/*
 * Request for activity CO0004 that names a thread and a reply by their IDs, answered as
 * uCommunityBbsDelete.
 */
using System;

/// <summary>
/// 掲示板削除
/// </summary>
public class APIRequestCommunityDelete : APIRequestBase {
	public override string activityId { get { return "CO0004";} }
	public override Type responseType { get { return typeof(uCommunityBbsDelete); } }


	/// <summary>掲示板スレッドID</summary>
	public int threadId ;

	/// <summary>掲示板レスID</summary>
	public int resId ;
};
