/*
 * Asks for the user's job status list, parsed as uJobStatusList.
 */
using System;

/// <summary>
/// API要求 [090003 ユーザージョブ状況一覧]
/// </summary>
public class APIRequestJobStatusList : APIRequestBase
{
	public override string activityId { get { return "090003"; } }
	public override Type responseType { get { return typeof(uJobStatusList); } }
}
