/// <summary>
/// One ranked user: battle counts with streaks and challenging or challenged splits, current, max
/// and CPU rank, point, exclusion and last-battle times, profile fields, and nested card status,
/// job, tower status and leader equipment.
/// </summary>
public class uBattleTowerRankUserListData : APIResponseBase
{
	public int rankingRankPointEventId;
	public int win;
	public int lose;
	public int draw;
	public int continuousWin;
	public int continuousChallengedWin;
	public int maxContinuousWin;
	public int challengingWin;
	public int challengingLose;
	public int challengingDraw;
	public int challengedWin;
	public int challengedLose;
	public int challengedDraw;
	public int maxRank;
	public int rank;
	public int cpuRank;
	public int listExcluded;
	public int point;
	public string excludeTime;
	public string lastBattleTime;
	public int userId;
	public string nickname;
	public int level;
	public string loginTime;
	public string lastLoginTime;
	public string description;
	public uUserCardStatus userCardStatus;
	public uJobListData jobData;
	public uBattleTowerUserStatusData battleTowerStatus;
	public leaderEquipmentData leaderEquipment;
}
