/*
 * Quest save request for "FQ0051" with two integer action values and a reward list that starts as
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIRequestFullMoonQuestSaveQuestWarp : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0051"; } }
	public int	actionData1;
	public int	actionData2;
	public List<uQuestRewardListData> rewardList = null;
}
