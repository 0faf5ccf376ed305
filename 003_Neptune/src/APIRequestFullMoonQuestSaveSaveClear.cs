/*
 * Quest save request for "FQ0024" with a reward list that stays null unless the caller sets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIRequestFullMoonQuestSaveSaveClear : APIRequestQuestSaveBase	{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0024"; } }
	public List<uQuestRewardListData> rewardList = null;
}
