using System.Collections.Generic;

/// <summary>
/// Saves a joker house quest clear with its rewards.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestSaveClear : APIRequestQuestSaveBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "JQ0024"; } }

	public List<uQuestRewardListData> rewardList;
}
