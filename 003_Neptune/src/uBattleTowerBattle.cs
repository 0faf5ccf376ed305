/*
 * Holds the outcome of one battle tower fight and turns it into state the rest of the client
 * reads. UpdateInstance does several things in order. It supplies a default win result if none
 * came and sets a promotion end time from a seconds count. It fills missing rank status objects
 * from the "before" copies, or from new instances, and adjusts their win and loss counts. It then
 * rebuilds today's win count and copies job level and experience into the shared colosseum job
 * record. PostProc publishes the instance to the master data manager and applies its after-BP to
 * the player.
 */
using System;
using System.Collections.Generic;

public class uBattleTowerBattle : APIResponseBase
{
	public int tougiPt;
	public uBattleTowerBattleResult result;
	public bool isPromotionTerm;
	public int isPromotionTermLastTime;
	public DateTime PromotionEndTime;
	public bool isDirectRankUp;
	public bool isRankUp;
	public int isRankUpBattle;
	public bool rankChange;
	public int beforeRank;
	public int afterRank;
	public uBattleTowerBattleUserDeck userDeck;
	public uBattleTowerBattleUserDeck vsUserDeck;
	public int pointBefore;
	public int pointAfter;
	public List<uBattleTowerBattleRewardData> rewardWinTodayList;
	public List<uBattleTowerBattleRewardData> rewardRankUpList;
	public List<uBattleTowerBattleRewardData> rewardDailyList;
	public uBattleTowerUserStatusData userStatus;
	public uBattleTowerUserStatusData beforeUserRankStatus;
	public uBattleTowerUserStatusData userRankStatus;
	public int beforeUserTodayWinCount;
	public int userTodayWinCount;
	public uBattleTowerUserStatusData vsUserStatus;
	public uBattleTowerUserStatusData beforeTargetRankStatus;
	public uBattleTowerUserStatusData vsRankStatus;
	public int beforeBp;
	public int afterBp;
	public int beforeJobLevel;
	public int afterJobLevel;
	public int beforeJobExp;
	public int afterJobExp;
	public uJobMasterBonus jobMasterBonus;
	public string createTime;
	public bool IsPromoBattle;

	/// <summary>
	/// Point change from this battle; e.g. pointBefore 120 and pointAfter 135 give 15, and a drop
	/// gives a negative value.
	/// </summary>
	public int PointPlus
	{
		get
		{
			return this.pointAfter - this.pointBefore;
		}
	}

	public int JobExpPlus
	{
		get
		{
			return this.afterJobExp - this.beforeJobExp;
		}
	}

	public bool IsCampaign
	{
		get
		{
			return false;
		}
	}

	public bool IsAttackHistory
	{
		get;
		set;
	}

	/// <summary>
	/// False for a null rank-up list; otherwise true only when some entry matches both the category
	/// id and the asset value tested below.
	/// </summary>
	public bool ExistsSpecialReward
	{
		get
		{
			if (this.rewardRankUpList == null)
			{
				return false;
			}
			uBattleTowerBattleRewardData uBattleTowerBattleRewardData = this.rewardRankUpList.Find((uBattleTowerBattleRewardData x) => x.assetCategoryId == 1 && x.assetValue == 4297);
			return uBattleTowerBattleRewardData != null;
		}
	}

	protected override void UpdateInstance()
	{
		base.UpdateInstance();
		// A missing result defaults to a win on both attack and total, so every counter update
		// below treats it as a victory.
		if (this.result == null)
		{
			this.result = APIResponseBase.CreateInstanceMethod<uBattleTowerBattleResult>(null);
			this.result.attack = uBattleTowerBattleResult.eResult.Win;
			this.result.total = uBattleTowerBattleResult.eResult.Win;
		}
		// The value is a count of seconds remaining; e.g. 600 sets the end ten minutes after this
		// call, on the local clock. Zero or less leaves PromotionEndTime as it was.
		if (this.isPromotionTermLastTime > 0)
		{
			this.PromotionEndTime = DateTime.Now.AddSeconds((double)this.isPromotionTermLastTime);
		}
		if (this.userRankStatus == null)
		{
			if (this.beforeUserRankStatus == null)
			{
				this.userRankStatus = APIResponseBase.CreateInstanceMethod<uBattleTowerUserStatusData>(null);
			}
			else
			{
				// This reuses the same object, so the increments below also show through
				// beforeUserRankStatus.
				this.userRankStatus = this.beforeUserRankStatus;
			}
			// Counters change only in rank-up battles and follow the attack result alone; any
			// attack result other than Win, draws included, counts as a loss.
			if (this.isRankUp || this.isDirectRankUp)
			{
				if (this.result.attack == uBattleTowerBattleResult.eResult.Win)
				{
					this.userRankStatus.win++;
					this.userRankStatus.continuousWin++;
					this.userRankStatus.challengingWin++;
				}
				else
				{
					this.userRankStatus.lose++;
					this.userRankStatus.challengingLose++;
				}
			}
		}
		if (this.vsRankStatus == null)
		{
			if (this.beforeTargetRankStatus == null)
			{
				this.vsRankStatus = APIResponseBase.CreateInstanceMethod<uBattleTowerUserStatusData>(null);
			}
			else
			{
				this.vsRankStatus = this.beforeTargetRankStatus;
			}
			// The opponent's counters mirror the user's: an attack win adds a loss and a
			// challenged loss to them, any other result a win and a challenged win.
			if (this.isRankUp || this.isDirectRankUp)
			{
				if (this.result.attack == uBattleTowerBattleResult.eResult.Win)
				{
					this.vsRankStatus.lose++;
					this.vsRankStatus.challengedLose++;
				}
				else
				{
					this.vsRankStatus.win++;
					this.vsRankStatus.challengedWin++;
				}
			}
		}
		// The count is rebuilt from the before value, not added to, so running this again gives
		// the same result; e.g. 4 before plus a total win gives 5.
		this.userTodayWinCount = this.beforeUserTodayWinCount;
		if (this.result.total == uBattleTowerBattleResult.eResult.Win)
		{
			this.userTodayWinCount++;
		}
		// UserJobColosseum must already be set on the manager, since its exp and level are
		// overwritten here with the after values.
		uJobListData userJobColosseum = masterDataManager.Instance.UserJobColosseum;
		userJobColosseum.exp = this.afterJobExp;
		userJobColosseum.level = this.afterJobLevel;
	}

	public override void PostProc(string activityId)
	{
		// afterBp is read back through the instance just stored, which is this object, so the
		// player's BP takes this battle's value.
		masterDataManager.Instance.BattleTowerBattle = this;
		masterDataManager.Instance.UserStatus.playerInfo.bp = masterDataManager.Instance.BattleTowerBattle.afterBp;
		// When the special rank-up reward is present, 4 and 1 are passed to SetTalkEventStatus.
		if (this.ExistsSpecialReward)
		{
			masterDataManager.Instance.SetTalkEventStatus(4, 1);
		}
	}
}
