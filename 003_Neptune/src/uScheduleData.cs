using System;
using System.Collections.Generic;

/// <summary>
/// ギルバトルールスケジュール	
/// </summary>
public class uScheduleData : APIResponseBase
{
	/// <summary>
	/// startTime and endTime are strings and must be parsed before use.
	/// </summary>
	public int guildbattleScheduleId;   // int スケジュールID
	public string startTime;            // DateTime 開催開始時間
	public string endTime;              // DateTime 開催終了時間
	public List<uRuleListData> ruleList;     // uRuleListData ルールリスト
}
