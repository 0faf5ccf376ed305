using System;

/// <summary>
/// API要求 [090305 表示するアバターの一覧].
/// APIRequest.REQUEST_ID lists no code for it; this one is taken next to the job codes there.
/// </summary>
public class APIRequestAvatarShowList : APIRequestBase
{
	public override string activityId { get { return "090305"; } }
	public override Type responseType { get { return typeof(APIResponseAvatarShowList); } }
}
