/// <summary>
/// Saves a level-up in a joker house quest.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestSaveLevelUp : APIRequestQuestSaveBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0022"; } }
}
