using System;

/// <summary>
/// API要求 [090002 表示するジョブの一覧].
/// APIRequest.REQUEST_ID lists no code for it; this one is taken next to the job codes there.
/// </summary>
public class APIRequestJobShowList : APIRequestBase
{
	public override string activityId { get { return "090002"; } }
	public override Type responseType { get { return typeof(APIResponseJobShowList); } }
}
