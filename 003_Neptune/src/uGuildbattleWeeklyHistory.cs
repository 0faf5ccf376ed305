/*
 * Stores the weekly guild battle history in the master data, then decodes the schedule's rule JSON
 * into per-weekday rule values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ギルドバトル週間履歴
/// </summary>
public class uGuildbattleWeeklyHistory : APIResponseBase
{
	public uScheduleInfoData schedule;
	public List<uHistoryListData> historyList;

	/// <summary>
	///  後処理
	/// </summary>
	/// <param name="activityId"></param>
	public override void PostProc(string activityId)
	{
		//マスターの情報にためておく
		masterDataManager.Instance.UserGuildbattleWeeklyHistory = this;

		// ruleJson is parsed as an object keyed "1" to "7", mapped to Monday through Sunday. A
		// missing key throws, and schedule and ruleList must be non-null.
		Dictionary<string, object> dataDir = MiniJSON.Json.Deserialize(masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleJson) as Dictionary<string, object>;

		// Writes go through the master data reference, which is this same object, assigned just
		// above.
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.mon = System.Convert.ToInt32(dataDir["1"]);
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.tue = System.Convert.ToInt32(dataDir["2"]);
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.wed = System.Convert.ToInt32(dataDir["3"]);
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.thu = System.Convert.ToInt32(dataDir["4"]);
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.fri = System.Convert.ToInt32(dataDir["5"]);
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.sat = System.Convert.ToInt32(dataDir["6"]);
		masterDataManager.Instance.UserGuildbattleWeeklyHistory.schedule.ruleList.sun = System.Convert.ToInt32(dataDir["7"]);
	}
}
