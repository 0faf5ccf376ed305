/*
 * Holds timeline entries; PostProc publishes them as the manager's BattleTowerTimelineList.
 */
using System.Collections.Generic;

public class uBattleTowerTimelineList : APIResponseBase
{
	public List<uBattleTowerTimeLineData> historyList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerTimelineList = this;
	}
}
