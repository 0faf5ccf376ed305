/*
 * Requests the job list under the JOB_LIST alias, parsed as uJobList.
 */
using System;

/// <summary>
/// API要求 [090001 ジョブ一覧]
/// </summary>
public class APIRequestJobList : APIRequestBase
{
	public override string activityId { get { return APIRequest.REQUEST_ID.JOB_LIST.GetAlias(); } }
	public override Type responseType { get { return typeof(uJobList); } }
}
