/*
 * Holds the user's tower and rank status, rank rewards, news counts, win and entaku counts and top
 * release rank; PostProc publishes it to the manager.
 */
using System.Collections.Generic;

public class uBattleTowerUserStatus : APIResponseBase
{
	public List<BattleTowerRankRewardData> rewardList;
	public uMypageUserNewsCountList userNewsCountList;
	public int winCnt;
	public int entakuCnt;
	public int topReleaseRank;

	public uBattleTowerUserStatusData battleTowerStatus { get; set; }

	public uBattleTowerUserRankStatusData battleTowerRankStatus { get; set; }

	public bool ExistsLoginBonus
	{
		get
		{
			return this.rewardList != null && this.rewardList.Count != 0;
		}
	}

	/// <summary>
	/// Reads true only when the news list has a rank-down count above zero. Assigning either true
	/// or false resets that count to zero, and both the getter and the setter do nothing with a
	/// null news list.
	/// </summary>
	public bool LeagueDown
	{
		get
		{
			if (this.userNewsCountList == null)
			{
				return false;
			}
			if (this.userNewsCountList.btRankDownCnt > 0)
			{
				return true;
			}
			return false;
		}
		set
		{
			if (this.userNewsCountList == null)
			{
				return;
			}
			this.userNewsCountList.btRankDownCnt = 0;
		}
	}

	protected override void UpdateInstance()
	{
	}

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerUserStatus = this;
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
