using System;

/// <summary>
/// API要求 [090003 ジョブ状態の一覧].
/// APIRequest.REQUEST_ID lists no code for it; this one is taken next to the job codes there.
/// </summary>
public class APIRequestJobStatusList : APIRequestBase
{
	public override string activityId { get { return "090003"; } }
	public override Type responseType { get { return typeof(uJobStatusList); } }
}
