/*
 * Serializable avatar row for a job, with helpers that turn a stored bonus into a percentage and
 * apply it to attack or defence values. AvatarTypeBonusNoRatingChange gets a raw bonus from
 * masterDataManager, chosen by job id and owned-avatar count, and keeps it only when the avatar's
 * type matches the requested card type. AvatarTypeBonus scales that bonus into a one-decimal
 * percentage, CalcValue applies it to a base value, and BonusValue returns only the increase.
 */
using UnityEngine;
using System;

[Serializable]
public class JobAvatarData : response_BASE

{
	/// <summary>
	/// Divisor for raw bonus values: with 10000, a raw 1250 becomes 1250 / 10000 * 100 = 12.5
	/// percent in CalcBonusRating.
	/// </summary>
	public static int bonusRate = 10000;
	public static int AVATAR_GET_BONUS = 50;//アバタースタックボーナスは50状態まで

	public enum eAttackRange
	{
		NONE	= 0,
		NEAR	,	//!< 近距離
		FAR		,	//!< 遠距離
		MIDDLE	,	//!< 中距離 ほぼ遠距離だが一部攻撃が当たらない場合がある
		SUPER_NEAR,	//!< 特殊近距離(後ろから攻撃できない)
	};
	public enum eSex
	{
		NONE = 0,
		MAN,		//!< 男
		WOMAN,		//!< 女
		GOD			//!< ゴッドクリスタル
	};
	public enum eJobAvatarType
	{
		[RsEnumAlias("なし")]
		NONE		= 0,		//!< 無し
		[RsEnumAlias("戦士")]
		FIGHTER,		//!< ファイター
		[RsEnumAlias("魔導")]
		MAGIC,		//!< マジック
		[RsEnumAlias("疾風")]
		SPEED,		//!< スピード
		[RsEnumAlias("機工")]
		MACHINE,	//!< マシーン
		
		/// <summary>
		/// The BIT_ members share numbers with the plain ones: BIT_FIGHTER is 1 like FIGHTER,
		/// BIT_MAGIC is 2 like MAGIC, and BIT_SPEED is 4 like MACHINE.
		/// </summary>
		BIT_FIGHTER	= 1,		//!< ビット用ファイター
		BIT_MAGIC	= 2,		//!< ビット用マジック
		BIT_SPEED	= 4,		//!< ビット用スピード
		BIT_MACHINE	= 8,		//!< ビット用マシーン
	};
	public bool IsNear
	{
		get{ return AttackRange == eAttackRange.NEAR || AttackRange == eAttackRange.MIDDLE || AttackRange == eAttackRange.SUPER_NEAR; }
	}
	public bool IsFar
	{
		get{ return AttackRange == eAttackRange.FAR; }
	}
	//! jobAvatarDataからeJobAvatarType値を取得
	public eJobAvatarType EJobAvatarType
	{
		get
		{
			// Plain cast with no range check, so a stored number outside the enum comes back
			// unchanged as that number.
			return (eJobAvatarType)JobAvatarType;
		}
	}

	public int				JobAvatarId;                // avatar固有のid
	public string			JobAvatarTitle;             // エイリアス
	public string			JobAvatarText;              // 説明
	public int				JobId;
	public int				JobAvatarType;
	public eAttackRange		AttackRange;				// 近接攻撃アバタータイプ
	public int				AttackEffectId;				// 攻撃エフェクトのID
	public int				DamageEffectId;				// ダメージエフェクトのID
	public int				TimelineAnimType;			// TimelineアニメーションのType
	public eSex				Sex;						// 性別
	
	public int				PassiveAbilitySlot;			// パッシブスキルを使う場合のスロット数(使わない場合は0)
	public int				ActiveAbilitySlot;			// アクティブスキルを使う場合のスロット数(使わない場合は0)
	
	public int				CardTypeAttackBonus1;		//カードタイプ別攻撃力増加レート１Lv1
	public int				MaxCardTypeAttackBonus1;	//カードタイプ別攻撃力増加レート１Lv99
	public int				CardTypeDefenseBonus1;		//カードタイプ別防御力増加レート１Lv1
	public int				MaxCardTypeDefenseBonus1;	//カードタイプ別防御力増加レート１Lv99
	
	public int				CardTypeAttackBonus2;		//カードタイプ別攻撃力増加レート２Lv1
	public int				MaxCardTypeAttackBonus2;		//カードタイプ別攻撃力増加レート１Lv99
	public int				CardTypeDefenseBonus2;		//カードタイプ別防御力増加レート２Lv1
	public int				MaxCardTypeDefenseBonus2;	//カードタイプ別防御力増加レート１Lv99
	
	public int				CardTypeAttackBonus3;		//カードタイプ別攻撃力増加レート３Lv1
	public int				MaxCardTypeAttackBonus3;		//カードタイプ別攻撃力増加レート１Lv99
	public int				CardTypeDefenseBonus3;		//カードタイプ別防御力増加レート３Lv1
	public int				MaxCardTypeDefenseBonus3;	//カードタイプ別防御力増加レート１Lv99
	
	public int				CardTypeAttackBonus4;		//カードタイプ別攻撃力増加レート４Lv1
	public int				MaxCardTypeAttackBonus4;		//カードタイプ別攻撃力増加レート１Lv99
	public int				CardTypeDefenseBonus4;		//カードタイプ別防御力増加レート４Lv1
	public int				MaxCardTypeDefenseBonus4;	//カードタイプ別防御力増加レート１Lv99
	
	public bool				SpecialAvatarFlg;		//!< 特殊なアバターです
	public bool				InitialFlg;				//!< 初期職に就いた時に装備されているアバター
	
	public bool				CharaAvatarFlg;			//!< キャラの立ち絵の服アバター
	public int				CharaAvatarAnimId;		//!< キャラの立ち絵の動き
	
	public int				ShopExchangeId;				//!< 交換ショップ使用アイテム

	public static double ToRoundDown(double value)
	{
		// Cuts to one decimal toward zero: 12.34 becomes 12.3 and -12.34 becomes -12.3.
		return value > 0 ? Math.Floor(value * 10) / 10 : Math.Ceiling(value * 10) / 10;
	}
	public static double CalcBonusRating(double value)
	{
		return ToRoundDown(value / bonusRate * 100.0);
	}
	public static string CalcBonusRatingStr(float value, bool Percent = true, bool Sign = true)
	{
		return BonusRatingStr(CalcBonusRating(value), Percent, Sign);
	}
	public static string BonusRatingStr(double value, bool Percent = true, bool Sign = true)
	{
		// Zero gets a plus sign, and negative values keep the minus from ToString, so 12.3 prints
		// as +12.3% and -5 prints as -5.0%, in the current culture's format.
		string signStr = (Sign && value >= 0) ? "+" : string.Empty;
		string percentStr = Percent ? "%" : string.Empty;
		return (signStr + value.ToString("F1") + percentStr);
	}
	//!< AV効果による、指定タイプ攻撃力/防御力へのボーナス増加率(CardData.eCardTypeの想定)
	public double AvatarTypeBonus(CardData.eCardType type, CardData.eCardKind kind, int targetLevel, int HaveAvatarCount)
	{
		double bonus = AvatarTypeBonusNoRatingChange(type, kind, targetLevel, HaveAvatarCount);
		return CalcBonusRating(bonus);
	}
	public double AvatarTypeBonusNoRatingChange(CardData.eCardType type, CardData.eCardKind kind, int targetLevel, int HaveAvatarCount)
	{
		JobData				jobM					= masterDataManager.Instance.GetJobData(JobId);
		int					Lvl						= ( targetLevel > 1 ) ? targetLevel - 1 : 0;
		int					MaxLvl					= ( jobM.MaxLevel > 1 ) ? jobM.MaxLevel - 1 : 1;
		double				bonusValue				= 0;
		
		// The raw bonus comes from two lookups: first the rank reached with HaveAvatarCount for
		// this JobId, then that rank's bonus, with 1 passed as the second argument.
		int jobRank		= masterDataManager.Instance.GetJobTypeBonusRankNum(JobId, HaveAvatarCount);
		int jobBonus	= masterDataManager.Instance.GetJobTypeBonusNum( jobRank, 1 );
		// Compares the avatar's stored type with the card type's number, so the two enums must
		// keep matching values; on a mismatch the result stays 0.
		if (JobAvatarType == (int)type)
		{
			bonusValue = jobBonus;
		}

		return bonusValue;
	}

	//!< AVによる攻撃力/防御力の数値計算.
	public int CalcValue(int baseValue, int targetLevel, CardData.eCardType type, CardData.eCardKind kind, int HaveAvatarCount)
	{
		// This local hides the static bonusRate field and holds a percentage, not the 10000
		// divisor.
		double bonusRate = AvatarTypeBonus(type, kind, targetLevel, HaveAvatarCount);
		double value = baseValue * (bonusRate / 100.0 + 1);
		// Truncates toward zero: a base of 999 with 12.5 percent gives 999 * 1.125 = 1123.875,
		// which is returned as 1123.
		return (value > 0 ? (int)Math.Floor(value) : (int)Math.Ceiling(value));
		
	}
	
	//!< AVによる攻撃力/防御力増加量
	public int BonusValue(int baseValue, int targetLevel, CardData.eCardType type, CardData.eCardKind kind, int HaveAvatarCount)
	{
		// For the same example the increase is 1123 - 999 = 124; with no bonus it is 0.
		int value = CalcValue(baseValue, targetLevel, type, kind, HaveAvatarCount) - baseValue;
		return value;
		
	}
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
