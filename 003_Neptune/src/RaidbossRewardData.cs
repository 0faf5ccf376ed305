/*
 * Serializable record for one raidboss reward: which asset and how many, its reward type, hit
 * type, who it is counted for and how, a received flag and a scaled lottery weight. The nested
 * enums supply those type codes.
 */
using UnityEngine;
using System;

/// <summary>
/// レイドボス/報酬情報
/// </summary>
[System.Serializable]
public class RaidbossRewardData : response_BASE
{
	public masterDataManager.eAssetCategory AssetCategoryId;					// アセットカテゴリー
	public int AssetValue;
	public int AssetNum;
	/// <summary>
	/// レイドボス/報酬情報ID
	/// </summary>
	public int RaidbossRewardId;
	/// <summary>
	/// RaidbossId
	/// </summary>
	public int RaidbossId;
	/// <summary>
	/// レイドボス/報酬種別ID
	/// </summary>
	public REWARD_TYPE RaidbossRewardTypeId;
	/// <summary>
	/// 討伐演出種別ID
	/// </summary>
	public eHitType HitType;
	/// <summary>
	/// レイドボス／報酬カウント対象ID
	/// </summary>
	public eCountTarget CountTarget;
	/// <summary>
	/// レイドボス/報酬カウント種別ID
	/// </summary>
	public eCountType CountType;
	public int Count;
	public bool PrizeReceiveFlg;
	private int lot;
	private static int perMillion = 10000;
	/// <summary>
	/// The setter stores the raw value, and the getter divides it by 10000 with integer truncation,
	/// so 250000 reads back as 25 and anything below 10000 reads as 0.
	/// </summary>
	public int Lot 
	{ 
		get { return lot / perMillion; }
		set { lot = value; }
	}
	public int Version;

	public enum REWARD_TYPE
	{
		NONE = 0,
		SUBJUGATION,
		CHAIN,
		SUBJUGATION_NUM,
		DROP,
		FINISH
	}
    public enum eHitType
    {
        None = 0,
        Subjugation = 1,
        Attack = 2,
    }
    public enum eCountTarget
	{
		None = 0,
		Discoverer = 1,
		Participant = 2,
		DiscovererAndParticipant = 3,
		SubduePerson = 4,
		Chain = 5,
    }
    public enum eCountType
    {
        None = 0,
        Match = 1,
        Magnification = 2,
        ChainNum = 3,
    }
}
