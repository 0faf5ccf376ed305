/// <summary>
/// Guild campaign entry with type, names, display and execution windows, force-off flags, status
/// and an exp-rate setting; type and status are plain ints.
/// </summary>
public class uCampaignGuildData : APIResponseBase
{
	public int type;
	public int typeCnt;
	public string categoryName;
	public string name;
	public string displayStartTime;
	public string displayEndTime;
	public string execStartTime;
	public string execEndTime;
	public int forceNotDisplayFlg;
	public int forceNotExecFlg;
	public int status;
	public uCampaignGuildSettingData setting;
}
