/// <summary>
/// Sends questId to start a joker house quest; the reply is parsed as uJokerQuestExecutionData.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestExecute : APIRequestBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0011"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uJokerQuestExecutionData); } }

	public int questId;
}
