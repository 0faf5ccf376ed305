/*
 * Serializable job master row with enums for attack type, rank, job type, name visibility and
 * equip flags, plus read-only properties derived from the stored fields. ExpItemOpenTime parses
 * the expItemOpenTime string, and IsGrowOpen compares the result with the current local time.
 * ExistsMasterBonus and ExistsExtraBonus report whether any of the four values in their set is
 * above zero.
 */
using UnityEngine;
using System;

[Serializable]
public class JobData : response_BASE
{
	public static readonly int	JOB_ID_BOMBER			= 17;   				//ボンバーのID

	public enum ATTACK_TYPE
	{
		[RsEnumAlias("物理")]
		PHYSICAL		= 1,		//!< 物理攻撃
		[RsEnumAlias("魔法")]
		MAGIC			= 2,		//!< 魔法攻撃
	};
	
	public enum JOB_RANK
	{
		[RsEnumAlias("ALL")]
		ALL		= 0,
		[RsEnumAlias("F")]
		F		= 1,
		[RsEnumAlias("E")]
		E		= 2,
		[RsEnumAlias("D")]
		D		= 3,
		[RsEnumAlias("C")]
		C		= 4,
		[RsEnumAlias("B")]
		B		= 5,
		[RsEnumAlias("A")]
		A		= 6,
		[RsEnumAlias("S")]
		S		= 7,
	}
	
	public enum JOB_TYPE
	{
		NORMAL		= 0,		//!< 通常ジョブ
		SPECIAL		= 1,		//!< 特殊ジョブ
		SPECIAL_CRISTAL = 2 ,	//!< ゴッドクリスタルジョブ
	}
	public enum VIEW_CONDITION_TYPE
	{
		NONE		= 0,	//!< 名前見える
		INVISIBLE	= 1,	//!< 名前見えない
		NO_RELEASE	= 2,	//!< 未解放コインパーク
		COIN_PARK	= 3,	//!< コインパーク解放条件
		LOGIN_BONUS	= 4,	//!< ログインボーナス
		FULL_MOON	= 5,	//!< 満月
		WORLD		= 6,	//!< トライフォース

	}

	public int				JobId;						// ジョブ固有のid
	public string			JobName;					// job表示名
	public string			JobDescription; 			// job説明
	public JOB_RANK			JobRank;
	public int				MasterLevel;				// マスターレベル
	public int				MaxLevel;					// 最大
	public int				ExperienceType; 			// 経験値詳細
	public int				MasterBonus11;				// マスターボーナス1-1
	public int				MasterBonus12;				// マスターボーナス1-2
	public int				MasterBonus13;				// マスターボーナス1-3
	public int				MasterBonus14;				// マスターボーナス1-4
	public int				MasterBonus21;				// マスターボーナス2-1
	public int				MasterBonus22;				// マスターボーナス2-2
	public int				MasterBonus23;				// マスターボーナス2-3
	public int				MasterBonus24;				// マスターボーナス2-4
	/// <summary>
	/// True only when NormalAttack is 2; any other stored number, including 1, reads as not magic.
	/// </summary>
	public bool IsMagicAttackType { get { return NormalAttack == (int)ATTACK_TYPE.MAGIC; } }            // 物理、魔法
	public int				NormalAttack;				// ノーマルアタケ 1物理、2魔法 %ここでデータテーブルが存在する
	public int				DefaultSkill;				// デフォルトスキル
	public int				SkillDamageRate;   			// スキル弾ダメージ値(%)
	public string  			GetWay;						// 取得方法（ID）#人名団語彙テーブルに記載
	/// <summary>
	/// Because it is named GetType, this field hides the inherited object.GetType method for
	/// expressions typed as JobData.
	/// </summary>
	public JOB_TYPE			GetType;					// 取得ジョブタイプ
	/// <summary>
	/// Stored as an int, so it matches VIEW_CONDITION_TYPE only through a cast.
	/// </summary>
	public int				ViewConditionType;			// 名前メッセージタイプ
	public int				ViewConditionValue;			// 名前メッセージバリュー
	public string			expItemOpenTime;			// 公開期限
	public System.DateTime ExpItemOpenTime
	{
		get
		{
			System.DateTime dt;
			// An empty, null or unparsable string falls back to one month after now, so IsGrowOpen
			// stays false for such rows; parsing follows the current culture.
			if (!DateTime.TryParse(expItemOpenTime, out dt))
			{
				dt = System.DateTime.Now.AddMonths(1);
			}
			return dt;
		}
	}
	public bool IsGrowOpen
	{
		get
		{
			return (ExpItemOpenTime <= System.DateTime.Now);
		}
	}
	public bool ExistsMasterBonus //ボーナス発生の有無
	{
		get
		{
			// Zero or negative bonus values count as absent.
			if (0 < MasterBonus11) return true;
			if (0 < MasterBonus12) return true;
			if (0 < MasterBonus13) return true;
			if (0 < MasterBonus14) return true;
			return false;
		}
	}
	public bool ExistsExtraBonus //ボーナス発生の有無
	{
		get
		{
			if (0 < MasterBonus21) return true;
			if (0 < MasterBonus22) return true;
			if (0 < MasterBonus23) return true;
			if (0 < MasterBonus24) return true;
			return false;
		}
	}
	public override void DumpLog()
	{
		base.DumpLog();
	}

	/// <summary>
	/// Bits of uJobListData.equipFlg: 0x02 marks the colosseum (PVP) job.
	/// </summary>
	public enum EQUIP_FLG
	{
		PVP = 0x02,
	}
}
