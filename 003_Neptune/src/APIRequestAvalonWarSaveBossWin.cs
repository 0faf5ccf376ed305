/*
 * Avalon War boss-win save with the fixed activityId "AQ0031". On top of whatever
 * APIRequestQuestSaveBase carries, it adds two action data values and a list of
 * uQuestRewardListData entries.
 */
using UnityEngine;
using System.Collections.Generic;

//===================================================================================================================
//==========================================  APIRequestAvalonWarSaveBossWin  =======================================
//===================================================================================================================
public class APIRequestAvalonWarSaveBossWin : APIRequestQuestSaveBase
{
	public int actionData1;
	public int actionData2;
	public List<uQuestRewardListData> rewardList;

	public APIRequestAvalonWarSaveBossWin() {}

	public override string activityId	{ get { return "AQ0031"; } }
}
