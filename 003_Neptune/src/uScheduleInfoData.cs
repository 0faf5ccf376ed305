/// <summary>
/// Weekly schedule info whose ruleJson is decoded into ruleList after receipt.
/// </summary>
public class uScheduleInfoData : APIResponseBase
{
	public int guildbattleScheduleId;
	public int guildbattleStatus;
	public string startTime;
	public string endTime;
	public string ruleJson;
	public uRuleInfotData ruleList;
}
