/*
 * Holds the per-day battle tower point history and derives point totals from it. PostProc makes it
 * the shared BattleTowerDailyHistory entry. TodayData takes the last list entry and YesterdayData
 * the second to last. TodayPoint reads the last entry, and MonthPoint adds up the DailyPoint of
 * every entry in the list.
 */
using System.Collections.Generic;

/// <summary>
/// 対人戦のポイント履歴取得の取得結果
/// </summary>
public class APIResponseBattleTowerDailyHistory : APIResponseBase {
	public List<APIResponseBattleTowerDailyHistoryData> battleHistory;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerDailyHistory = this;
	}

	/// <summary>今日の戦績</summary>
	public APIResponseBattleTowerDailyHistoryData TodayData {
		get {
			if (battleHistory == null) {
				return null;
			}

			if (battleHistory.Count == 0) {
				return null;
			}

			// With three entries, index 2 is returned as today and index 1 as yesterday.
			return battleHistory[battleHistory.Count - 1];
		}
	}

	/// <summary>昨日の戦績</summary>
	public APIResponseBattleTowerDailyHistoryData YesterdayData {
		get {
			if (battleHistory == null) {
				return null;
			}

			// A list with a single entry has no yesterday.
			if (battleHistory.Count <= 1) {
				return null;
			}

			return battleHistory[battleHistory.Count - 2];
		}
	}

	/// <summary>今日の対人戦ポイント</summary>
	public int TodayPoint {
		get {
			if (TodayData == null) {
				return 0;
			}

			return TodayData.DailyPoint;
		}
	}

	/// <summary>月間ポイント</summary>
	public int MonthPoint {
		get {
			int point = 0;
			if (battleHistory == null) {
				return point;
			}
			// Each day adds its DailyPoint, so negative item points lower the total.
			foreach (APIResponseBattleTowerDailyHistoryData data in battleHistory) {
				point += data.DailyPoint;
			}
			return point;
		}
	}
}
