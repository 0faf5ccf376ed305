/// <summary>
/// One campaign: its type and type count, name, display and execution windows, force-off flags,
/// version, current status and setting values.
/// </summary>
public class uCampaignData : APIResponseBase
{
	/// <summary>
	/// uCampaignList compares status with HoldingPeriod, and type with RaidJobExp or BattleTower,
	/// to detect running campaigns.
	/// </summary>
	public enum eStatus
	{
		None,
		NoticePeriod,
		HoldingPeriod,
		NoticeTerminationPeriod
	}

	public enum eType
	{
		None,
		QuestExp,
		QuestMoney,
		RaidJobExp,
		RaidItem,
		BattleTower
	}

	public int campaignId;
	public uCampaignData.eType type;
	public int typeCnt;
	public string name;
	public int extendStartEndTimeId;
	public string tableName;
	public string primaryKey;
	public int primaryId;
	public string displayStartTime;
	public string displayEndTime;
	public string execStartTime;
	public string execEndTime;
	public bool forceNotDisplayFlg;
	public bool forceNotExecFlg;
	public int version;
	public uCampaignData.eStatus status;
	public uCampaignSettingData setting;
}
