/*
 * Asks for the job IDs to show (090002), parsed as APIResponseJobShowList.
 */
using System;

/// <summary>
/// API要求 [090002 表示するジョブ一覧]
/// </summary>
public class APIRequestJobShowList : APIRequestBase
{
	public override string activityId { get { return "090002"; } }
	public override Type responseType { get { return typeof(APIResponseJobShowList); } }
}
