/*
 * Stores a guild battle's day-by-day results in the master data. After creation it rebuilds
 * GuildBattleHistory with one entry per day, dated from the schedule start. Each day holds up to
 * two results taken from battleHistory. The rebuild happens only when the user's simple team info
 * has team data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ギルバトシンプル履歴
/// </summary>
public class uGuildBattleSimpleHistory : APIResponseBase
{
	public List<uGuildSelectionHistoryDay> battleHistory;
	public List<uGuildbattleEntryInfo.SelectionDayResult> GuildBattleHistory;
	public uGuildSelectionData guildbattleEventData;
	public uGuildBattleLeagueDate leagueData;
	public uGuildBattleSchedule schedule;
	public int guildbattleRankingRank;
	public int totalWinCount;

	// 処理追加部分
	public override void PostProc(string activityId)
	{
		// マスターにいれる
		masterDataManager.Instance.UserGuildbattleLeagueHistory = this;
	}

	/// <summary>
	/// インスタンス生成後の処理
	/// </summary>
	protected override void UpdateInstance()
	{
		base.UpdateInstance();
		// Without team data, GuildBattleHistory is left untouched.
		if(masterDataManager.Instance.UserTeamInfoSimple!=null && masterDataManager.Instance.UserTeamInfoSimple.teamData != null)
		{
			GuildBattleHistory = new List<uGuildbattleEntryInfo.SelectionDayResult>();

			int days = battleHistory.Count;
			// schedule must be set and startTime must parse. With three entries starting on a
			// Monday, days 1 to 3 get Monday, Tuesday and Wednesday, each with both results None.
			DateTime dt = DateTime.Parse(schedule.startTime);
			for (int i = 0; i < days; ++i)
			{
				GuildBattleHistory.Add(new uGuildbattleEntryInfo.SelectionDayResult(dt.AddDays(i), uGuildbattleEntryInfo.SELECTION_RESULT.None, uGuildbattleEntryInfo.SELECTION_RESULT.None));
			}

			foreach(uGuildSelectionHistoryDay history in battleHistory)
			{
				// dayNum is 1-based and must lie in 1..days. Entries outside that range, or with
				// no history, are skipped instead of indexing out of range.
				if(history.dayNum > days)
				{
					continue;
				}
				if(history.dayNum < 1)
				{
					continue;
				}
				if(history.history==null)
				{
					continue;
				}
				if (history.history.Count > 0)
				{
					// Only a day's first two results are used; any further ones are ignored.
					GuildBattleHistory[history.dayNum-1].Result1st = history.history[0].guildbattleResult;
				}
				if(history.history.Count > 1)
				{
					GuildBattleHistory[history.dayNum-1].Result2nd = history.history[1].guildbattleResult;
				}
			}	
		}
	}
}
