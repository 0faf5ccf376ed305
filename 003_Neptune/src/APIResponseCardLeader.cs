/// <summary>
/// リーダー精霊
/// </summary>
public class APIResponseCardLeader : APIResponseBase {
	public override void PostProc(string activityId)
	{
	}
};
