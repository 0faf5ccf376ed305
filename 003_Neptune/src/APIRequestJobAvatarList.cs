using System;

/// <summary>
/// API要求 [090301 ジョブアバター一覧]
/// </summary>
public class APIRequestJobAvatarList : APIRequestBase
{
	public override string activityId { get { return APIRequest.REQUEST_ID.JOB_AVATAR_LIST.GetAlias(); } }
	public override Type responseType { get { return typeof(uJobAvatarList); } }

	/// <summary>
	/// 対象ユーザーID
	/// </summary>
	public int targetUserId;
}
