/// <summary>
/// Saves a rare raid found in a joker house quest, with the raid ID and level of the full moon quest's
/// request of the same kind.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestSaveRareRaidAppear : APIRequestFullMoonQuestSaveRareRaidAppear
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0042"; } }
}
