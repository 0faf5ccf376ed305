/*
 * One push notification campaign: its id, display and execution windows, force-off flags, display
 * priority, rewards, and a weekly start and end time.
 */
using System.Collections.Generic;

public class uCampaignPushSnedData : APIResponseBase
{
	public int pushNotificationCampaignId;
	public string displayStartTime;
	public string displayEndTime;
	public string execStartTime;
	public string execEndTime;
	public bool forceNotDisplayFlg;
	public bool forceNotExecFlg;
	public int displayPriority;
	public List<uRewardListData> rewardList;
	public string weekStartTime;
	public string weekEndTime;
}
