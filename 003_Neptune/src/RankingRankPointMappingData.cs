using UnityEngine;
using System;

/// <summary>
/// ランキング/ランク-ポイント対応情報
/// </summary>
[System.Serializable]
public class RankingRankPointMappingData : response_BASE
{
	/// <summary>
	/// ID
	/// </summary>
	public int RankingRankPointMappingId;
	/// <summary>
	/// ランキング順位
	/// </summary>
	public int Rank;
	/// <summary>
	/// ポイント
	/// </summary>
	public int Point;
}
