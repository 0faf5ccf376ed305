/*
 * Holds one user's tower record; UpdateInstance turns relative values into local deadlines and
 * makes sure userData is filled.
 */
using System;

public class uBattleTowerUserStatusData : APIResponseBase
{
	public int continuousChallengedWin;
	public string excludeTime;
	public int isPromotionTermLastTime;
	public int rankingNum;
	public uUserStatusData userData;
	public uUserStatusData userInfo;
	public DateTime PromoBattleLimitTime;
	public DateTime LeagueEndTime;

	public int userId { get; set; }

	public int win { get; set; }

	public int lose { get; set; }

	public int draw { get; set; }

	public int continuousWin { get; set; }

	public int maxContinuousWin { get; set; }

	public int challengingWin { get; set; }

	public int challengingLose { get; set; }

	public int challengingDraw { get; set; }

	public int challengedWin { get; set; }

	public int challengedLose { get; set; }

	public int challengedDraw { get; set; }

	public int maxRank { get; set; }

	public int rank { get; set; }

	public int cpuRank { get; set; }

	public int point { get; set; }

	public bool isPromotionTerm { get; set; }

	public int freeBattleCnt { get; set; }

	public int rewardBattleCnt { get; set; }

	public leaderEquipmentData leaderEquipment;

	protected override void UpdateInstance()
	{
		base.UpdateInstance();
		// Seconds remaining become a local deadline, set only during a promotion term; e.g. 90
		// sets PromoBattleLimitTime 90 seconds after this call.
		if (this.isPromotionTerm && this.isPromotionTermLastTime > 0)
		{
			this.PromoBattleLimitTime = DateTime.Now.AddSeconds((double)this.isPromotionTermLastTime);
		}
		// Any non-null excludeTime, whatever its text, sets LeagueEndTime to a fixed 3 days, 1
		// hour, 1 minute and 10 seconds from now.
		if (this.excludeTime != null)
		{
			this.LeagueEndTime = DateTime.Now.AddDays(3.0).AddHours(1.0).AddMinutes(1.0).AddSeconds(10.0);
		}
		// userData falls back first to userInfo, which is then cleared so that only one field
		// holds it, and otherwise to the player's own info on the manager.
		if (this.userData == null)
		{
			if (this.userInfo != null)
			{
				this.userData = this.userInfo;
				this.userInfo = null;
			}
			else
			{
				this.userData = masterDataManager.Instance.UserStatus.playerInfo;
			}
		}
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
