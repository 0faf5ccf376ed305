/*
 * Avalon War clear save with the fixed activityId "AQ0024". On top of APIRequestQuestSaveBase it
 * sends a list of uQuestRewardListData entries.
 */
using UnityEngine;
using System.Collections.Generic;

//===================================================================================================================
//==========================================  APIRequestAvalonWarSaveClear  =========================================
//===================================================================================================================
public class APIRequestAvalonWarSaveClear : APIRequestQuestSaveBase
{
	public List<uQuestRewardListData> rewardList;

	public APIRequestAvalonWarSaveClear() {}

	public override string activityId	{ get { return "AQ0024"; } }
}
