/*
 * Holds guild campaign entries; PostProc publishes them as CampaignListGuild.
 */
using System.Collections.Generic;

public class uCampaignListGuild : APIResponseBase
{
	public List<uCampaignGuildData> campaignList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.CampaignListGuild = this;
	}
}
