/*
 * A serializable master row describing one asset reward tied to a rank.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルタワーランク報酬マスター
/// </summary>
[Serializable]
public class BattleTowerRankRewardData : response_BASE
{
	public enum RewardType
	{
		RankupBonus,
		StayBonus,
	}

	public int Rank;
	public RewardType rewardType;
	/// <summary>
	/// This field uses the manager's enum, while the win-count reward row stores a plain int.
	/// </summary>
	public masterDataManager.eAssetCategory AssetCategoryId;
	public int AssetValue;
	public int AssetNum;
}
