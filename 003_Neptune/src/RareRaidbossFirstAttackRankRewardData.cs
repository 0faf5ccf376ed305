using UnityEngine;
using System;

/// <summary>
/// レアレイドボス/リーグ毎初撃ランキングランク報酬情報
/// </summary>
[System.Serializable]
public class RareRaidbossFirstAttackRankRewardData : response_BASE
{
	/// <summary>
	/// レアレイドボス/リーグ毎初撃ランキングランク報酬情報ID
	/// </summary>
	public int RareRaidbossFirstAttackRankRewardId;
	/// <summary>
	/// 該当レアレイドボスイベントID
	/// </summary>
	public int RareRaidbossEventId;
	/// <summary>
	/// 該当レアレイドボス/リーグID
	/// </summary>
	public int RareRaidbossLeagueId;
	/// <summary>
	/// 上限
	/// </summary>
	public int RankUpper;
	/// <summary>
	/// 下限
	/// </summary>
	public int RankLower;
	/// <summary>
	/// アセットカテゴリー
	/// </summary>
	public masterDataManager.eAssetCategory AssetCategoryId;
	/// <summary>
	/// アセット管理マスタ ID
	/// </summary>
	public int AssetValue;
	/// <summary>
	/// アセット数
	/// </summary>
	public int AssetNum;
	/// <summary>
	/// Version is an integer column stored alongside the row data.
	/// </summary>
	public int Version;
}
