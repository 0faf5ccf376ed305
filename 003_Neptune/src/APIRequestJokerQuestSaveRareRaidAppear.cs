/// <summary>
/// Saves a rare raid found in a joker house quest; actionData1 holds the drawn raid ID and
/// actionData2 its level, set through the two setters.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestSaveRareRaidAppear : APIRequestQuestSaveBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0042"; } }

	public int actionData1;
	public int actionData2;

	public void SetRaidId(int raidId)
	{
		actionData1 = raidId;
	}

	public void SetRaidLevel(int raidLevel)
	{
		actionData2 = raidLevel;
	}
}
