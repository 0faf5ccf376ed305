/*
 * Holds monitor reward entries; PostProc publishes them as CampaignPushSnedReward.
 */
using System.Collections.Generic;

public class uCampaignPushSnedReward : APIResponseBase
{
	public List<uUserMonitorRewardData> rewardList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.CampaignPushSnedReward = this;
	}
}
