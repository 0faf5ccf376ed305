using UnityEngine;
using System;

/// <summary>
/// アビリティマスター
/// </summary>
[Serializable]
public class AbilityData : response_BASE
{
	/// <summary>
	/// The values run from 0 without gaps; the ability lists cast their loop index to it.
	/// </summary>
	public enum eType
	{
		NONE	= 0,
		Action	= 1,	// アクション
		Support	= 2,	// サポート
	}

	public enum eTarget
	{
		Self,
		AllySingle,
		AllyRandom,
		EnemySingle,
		EnemyRandom,
	}

	[Flags]
	public enum eAbilityModeType
	{
		ColosseumDeck = 1 << 1,
	}

	/// <summary>
	/// 絞り込み. Each effect is one bit of SearchGroup1, counted separately for action and support
	/// abilities; ALL (no bit) shows everything.
	/// </summary>
	[Flags]
	public enum FILTER_TYPE
	{
		ALL					= 0,
		ACTION_PATK			= 1 << 0,
		ACTION_PATK_MEDAL	= 1 << 1,
		ACTION_MATK			= 1 << 2,
		ACTION_MATK_MEDAL	= 1 << 3,
		ACTION_CHAIN		= 1 << 4,
		ACTION_MEDAL		= 1 << 5,
		ACTION_POINT_HEAL	= 1 << 6,
		ACTION_OTHER		= 1 << 7,
		SUPPORT_ATK			= 1 << 0,
		SUPPORT_DEF			= 1 << 1,
		SUPPORT_POINT		= 1 << 2,
		SUPPORT_ATK_ASSIST	= 1 << 3,
		SUPPORT_DEF_ASSIST	= 1 << 4,
		SUPPORT_JEXP		= 1 << 5,
		SUPPORT_ABILITY		= 1 << 6,
		SUPPORT_CHAIN		= 1 << 7,
		SUPPORT_OTHER		= 1 << 8,
	}

	/// <summary>
	/// The TP a cheer restores, to one ally or to each ally of the front row.
	/// </summary>
	public static int SingleCheerTpValue;
	public static int AllCheerTpValue;

	public int AbilityId;
	public eType AbilityType;
	public int JobId;
	public string AbilityTitle;
	public string AbilityDetail;
	public string AbilityDetailShort;
	public string AbilityDetailShort2;
	public eTarget Target;
	public int MaterialJobLevel;
	public int ExecuteNum;		// 0: 無制限
	public int Cost;
	public int Gauge;
	public int ModeTypeBit;		// eAbilityModeType の組み合わせ
	public int SearchGroup1;	// 効果のビット
	public int SearchGroup2;	// 系統
	public bool HiddenFlg;
	public bool CantSelectSelf;
	public bool IsAttack;
	public bool IsNormalAttack;
	public bool IsAttackWithSupport;
	public bool IsSupportAbility;
	public bool IsCannon;
	public bool IsCheer;
	public bool IsSingleCheer;
	public bool IsPointExchange;
	public bool IsPointPresent;
}
