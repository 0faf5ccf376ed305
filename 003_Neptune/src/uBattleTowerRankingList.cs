/*
 * Holds ranking entries; PostProc publishes them as the manager's BattleTowerRankingList.
 */
using System.Collections.Generic;

public class uBattleTowerRankingList : APIResponseBase
{
	public List<uBattleTowerRankingListData> rankingList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerRankingList = this;
	}
}
