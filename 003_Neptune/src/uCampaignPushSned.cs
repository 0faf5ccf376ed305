/// <summary>
/// Holds push campaign data; PostProc publishes it, then calls DumpLog on the stored instance.
/// </summary>
public class uCampaignPushSned : APIResponseBase
{
	public uCampaignPushSnedData campaignData;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.CampaignPushSned = this;
		masterDataManager.Instance.CampaignPushSned.DumpLog();
	}
}
