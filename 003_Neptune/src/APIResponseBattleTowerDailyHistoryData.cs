/*
 * Adds up the points of one day's battle results.
 */
using System.Collections.Generic;

/// <summary>
/// 対人戦のポイント履歴取得・日単位
/// </summary>
public class APIResponseBattleTowerDailyHistoryData : APIResponseBase {
    /// <summary>月</summary>
	public string date;

    /// <summary>日</summary>
    public List<APIResponseBattleTowerDailyHistoryItem> result;

	/// <summary>日ごとのポイント</summary>
	public int DailyPoint {
		get {
			if (result == null) {
				return 0;
			}
			// A null or empty result list gives 0; items with points 30, -10 and 20 give 40.
			int dailyPoint = 0;
			foreach (APIResponseBattleTowerDailyHistoryItem item in result) {
				dailyPoint += item.point;
			}
			return dailyPoint;
		}
	}
}
