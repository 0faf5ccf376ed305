/*
 * Holds ranked users; PostProc publishes them as the manager's BattleTowerRankUserList.
 */
using System.Collections.Generic;

public class uBattleTowerRankUserList : APIResponseBase
{
	public List<uBattleTowerRankUserListData> userList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerRankUserList = this;
	}
}
