/// <summary>
/// The joker house reward status; the reply is parsed as uJokerRewardStatus.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerRewardStatus : APIRequestBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0003"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uJokerRewardStatus); } }
}
