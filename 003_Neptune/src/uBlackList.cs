/*
 * Holds black list entries, as friend data, and the list limit; PostProc publishes them as
 * UserBlackList.
 */
using System.Collections.Generic;

public class uBlackList : APIResponseBase
{
	public List<uFriendListData> blackList;
	public int blackListLimit;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserBlackList = this;
	}
}
