/*
 * Holds a user list, a promotion-term value and an empty-list message; PostProc publishes them to
 * the manager.
 */
using System.Collections.Generic;

public class uBattleTowerUserList : APIResponseBase
{
	public List<uBattleTowerUserListData> userList;
	public int isPromotionTerm;
	public string emptyMessage;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerUserList = this;
	}
}
