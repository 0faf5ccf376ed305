/// <summary>
/// Saves a card choice in a joker house quest; actionData1 is the chosen reward.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestSaveCardChoice : APIRequestQuestSaveBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0023"; } }

	public int actionData1;
}
