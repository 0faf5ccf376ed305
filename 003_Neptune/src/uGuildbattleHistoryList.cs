/*
 * Stores the user's guild battle history list in the master data. Before doing so, it numbers each
 * battle within its day.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ギルドバトル対戦履歴一覧クラス
/// </summary>
public class uGuildbattleHistoryList : APIResponseBase
{
	public List<uGuildbattleHistory> historyList = new List<uGuildbattleHistory>();

	public List<uGuildbattleTeamHistorySchedule> scheduleList;
	public int win;
	public int lose;
	public int draw;
	public int scheduleId;

	// 処理追加部分
	public override void PostProc(string activityId)
	{
		if (historyList != null)
        {
			// BattleNoを補完しよう
			while(true)
            {
				// Picks an unnumbered battle and gathers every battle starting on the same day of
				// year. It sorts them by start time and numbers them from 1, so starts at 12:00
				// and 20:00 get 1 and 2. The target is always in its own group, so each pass
				// numbers at least one battle, and the loop ends once none is left at 0.
				uGuildbattleHistory target = historyList.Find(x => x.BattleNo == 0);
				if(target == null)
                {
					break;
                }

				// Day of year ignores the year, so the same date in different years falls into one
				// group.
				int targetDay = DateTime.Parse( target.guildbattleStart).DayOfYear;
				List<uGuildbattleHistory> list = historyList.FindAll(x => DateTime.Parse(x.guildbattleStart).DayOfYear == targetDay);
				list.Sort((x, y) =>
				{
					if (DateTime.Parse(x.guildbattleStart) > DateTime.Parse(y.guildbattleStart))
                    {
						return 1;
                    }
					if (DateTime.Parse(x.guildbattleStart) < DateTime.Parse(y.guildbattleStart))
                    {
						return -1;
                    }
					return 0;
				});

				for(int i=0; i<list.Count; ++i)
                {
					list[i].BattleNo = i + 1;
                }
            }			
        }

		// マスターにいれる
		masterDataManager.Instance.UserGuildbattleHistoryList = this;
	}
}
