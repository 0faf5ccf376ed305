/*
 * A serializable row that pairs a rank and a win count with one asset reward.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルタワーランク勝利数報酬マスター
/// </summary>
[Serializable]
public class BattleTowerWinCountRewardData : response_BASE
{
	public int Rank;
	public int WinCount;
	public int AssetCategoryId;
	public int AssetValue;
	public int AssetNum;
}
