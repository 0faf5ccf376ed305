/*
 * Serializable record for one reward row of a rare raidboss league's raid point ranking. The row
 * is bounded by RankUpper and RankLower and names its asset by category, value and count.
 */
using UnityEngine;
using System;

/// <summary>
/// レアレイドボス/リーグ毎レイドポイントランキングランク報酬情報
/// </summary>
[System.Serializable]
public class RareRaidbossRaidPointRankRewardData : response_BASE
{
	public int RareRaidbossRaidPointRankRewardId;
	public int RareRaidbossEventId;
	public int RareRaidbossLeagueId;
	public int RankUpper;
	public int RankLower;
	public masterDataManager.eAssetCategory AssetCategoryId;
	public int AssetValue;
	public int AssetNum;
	public int Version;
}
