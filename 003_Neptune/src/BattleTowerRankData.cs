/*
 * A serializable master row for one league rank. It links to the neighbouring ranks through
 * PreviousRank and NextRank, and holds the point rules and the bonuses.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルタワー(リーグ)ランクマスター. Bonuses are in hundredths of a percent.
/// </summary>
[Serializable]
public class BattleTowerRankData : response_BASE
{
	public int BattleTowerRankId;
	public int Rank;
	public int RankGroup;
	public string RankName;
	public int PreviousRank;
	public int NextRank;
	public int FixedNumber;
	public int PromotionTerm;
	public int WinPoint;
	public int LosePoint;
	public bool IsBeginnerLeague;
	public bool IsEntakuLeague;
	public string EffectDetail;
	public int GuildbattleStatusBonus;
	public int GuildbattleHpBonus;
	public int TensionBonus;
	public int RaidbossStatusBonus;
	public int BattleBpBonus;

	public bool ExistsNextLeague
	{
		// A NextRank of zero or less means there is no next league: NextRank 5 gives true, and
		// NextRank 0 gives false.
		get { return NextRank > 0; }
	}
}
