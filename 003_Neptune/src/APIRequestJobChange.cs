/*
 * Sends a job change whose activity ID is the JOB_CHANGE alias; the reply is parsed as
 * APIResponseJobChange.
 */
using System;

/// <summary>
/// API要求 [090101 ジョブチェンジ]
/// </summary>
public class APIRequestJobChange : APIRequestBase
{
	public override string activityId { get { return APIRequest.REQUEST_ID.JOB_CHANGE.GetAlias(); } }
	public override Type responseType { get { return typeof(APIResponseJobChange); } }

	public int jobId;		// 変更ジョブID
	public int jobAvatarId;	// 変更ジョブアバターID
	public int equipFlg;	// 装備変更フラグ
}
