/// <summary>
/// The joker house quest list; the reply is parsed as uJokerQuestList.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestList : APIRequestBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0001"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uJokerQuestList); } }
}
