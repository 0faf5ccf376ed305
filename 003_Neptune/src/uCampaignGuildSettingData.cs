/// <summary>
/// Guild campaign setting: an added exp rate and a description.
/// </summary>
public class uCampaignGuildSettingData : APIResponseBase
{
	public int addExpRate;
	public string description;
}
