/// <summary>
/// Campaign setting: a description plus added exp, money, job exp and raid item rates.
/// </summary>
public class uCampaignSettingData : APIResponseBase
{
	public string description;
	public int addExpRate;
	public int addMoneyRate;
	public int addJobExpRate;
	public int addRaidItemRate;
}
