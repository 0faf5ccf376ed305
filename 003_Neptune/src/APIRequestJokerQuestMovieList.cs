/// <summary>
/// The joker house movies watched; the reply is parsed as uWorldQuestMovieList.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestMovieList : APIRequestBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0005"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uWorldQuestMovieList); } }
}
