/*
 * Holds campaign entries; PostProc publishes the list, and two properties check whether a campaign
 * of a given type is running.
 */
using System.Collections.Generic;

public class uCampaignList : APIResponseBase
{
	public List<uCampaignData> campaignList;

	public bool IsRaidJobExpUpCampaign
	{
		get
		{
			// Returns true at the first entry in HoldingPeriod status with RaidJobExp type;
			// entries in notice periods, or an empty list, give false.
			foreach (uCampaignData current in this.campaignList)
			{
				if (current.status == uCampaignData.eStatus.HoldingPeriod)
				{
					if (current.type == uCampaignData.eType.RaidJobExp)
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	public bool IsPvpJobExpUpCampaign
	{
		get
		{
			// Same scan as above, but it matches the BattleTower type instead.
			foreach (uCampaignData current in this.campaignList)
			{
				if (current.status == uCampaignData.eStatus.HoldingPeriod)
				{
					if (current.type == uCampaignData.eType.BattleTower)
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.CampaignList = this;
	}
}
