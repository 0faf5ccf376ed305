/*
 * One role card master row, with its condition, battle status bonus and skill effect settings kept
 * as plain integers, next to an enum naming which battles receive the status bonus. Increase or
 * decrease kinds and targets are numeric codes whose meaning lies outside this class.
 */
using System;

/// <summary>
/// 役職カードのマスターデータ.
/// </summary>
[Serializable]
public class TeamRoleData : response_BASE
{
    public int TeamRoleId;                          // ID
	public int TeamRoleSeriesId;                    // 役職カードシリーズID
	public string Name;                             // 名称
	public string Detail;                           // 説明文_役職効果
	public string ConditionDetail;                  // 説明文_効果対象
	public int ConditionType;                       // 効果対象種別
	public int ConditionValue;                      // 効果対象値

	/// <summary>
	/// Values 1, 2 and 4 each name one battle, and 3, 5, 6 and 7 are their sums (3 = 1 + 2, 7 = 1 +
	/// 2 + 4), so a bitwise test works, e.g. 6 &amp; 4 = 4 means raid is included; the enum has no
	/// Flags attribute.
	/// </summary>
	public enum eStatusUpType
	{
		NONE					= 0,	// なし
		COLLOSSEUM				= 1,	// コロシアム
		GUILDBATTLE				= 2,	// ギルドバトル
		GUILDBATTLE_COLLOSSEUM	= 3,	// ギルドバトル、コロシアム
		RAIDBATTLE				= 4,	// レイドバトル
		RAIDBATTLE_COLOSSEUM	= 5,	// レイドバトル、コロシアム
		GUILDBATTLE_RAID		= 6,	// レイドバトル、ギルドバトル
		GUILDBATTLE_COLLOSSEUM_RAID = 7, // レイドバトル、ギルドバトル、コロシアム
	}

	public eStatusUpType StatusUpType;              // 役職による常時ステータスアップ対象バトル
	public int StatusUpLot;                         // 常時ステータスアップ対象の属性/錬金種別
	public int AttackUpValueType;                   // 攻撃アップ対象値の増減の種類(1:上昇、2:低下)
	public int AttackUpValue;                       // 攻撃アップ対象値
	public int DefenseUpValueType;                  // 守備アップ対象値の増減の種類(1:上昇、2:低下)
	public int DefenseUpValue;                      // 守備アップ対象値
	public int EffectType;                          // 対象技効果種別
	public int EffectLot;                           // 対象技効果
	public int EffectValueType;                     // 対象技効果対象値の増減の種類(1:上昇/条件を満たす:2:低下)
	public int EffectValue;                         // 対象技効果対象値
	public int RoleAbilityId;                       // タッチ〇秒以内を表記の時は3、条件なしの時は空
	/// <summary>
	/// An int of Unix seconds can hold values only up to 2,147,483,647.
	/// </summary>
	public int RoleLimitUnixtime;
	public int Price;                               // 値段
	public int Version;                             // バージョン
}
