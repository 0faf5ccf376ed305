/*
 * Serializable item master row, plus the enums and fixed ids that code uses to classify items.
 * Each row carries an id, title, description, category, sub-category, rarity, holding limits, a
 * view category, three effect ints, a version and a priority. The enums type those fields, so a
 * stored number maps straight onto a member. The fixed item ids sit beside the row as static
 * readonly and const ints, and several of them share values with enum members.
 */
using UnityEngine;
using System;

[Serializable]
// アイテムマスター
// 武具や素材は現在不使用
public class ItemData : response_BASE
{
	public enum eItemCategory
	{
		NONE = 0,	
		RECOVERY = 1,	// 回復アイテム
		G_RECOVERY = 2,	// ギルド回復アイテム
		FUSION = 3,	// 育成
		SKILL_FUSION = 4,	// スキルストーン
		JOB = 5,	// ジョブ開放条件系
		EVOLUTION = 6,	// アバター進化条件アイテム
		DIVIDE	= 7,	// スキル分解設計図
		POINT	= 8		// ポイント系アイテム
	}
	public enum eItemSubCategory
	{
		NORMAL = 0,	// 通常
		EVNET = 1,	// イベント
	}
	public enum eRecipeType
	{
		NONE = 0,
		R = 60,
		RR = 61,
		SR = 62,
		SSR = 63,
	}
	/// <summary>
	/// These ids are static readonly, so unlike the const ids below they cannot be used as case
	/// labels or attribute arguments; const values are also copied into callers at compile time.
	/// </summary>
	static public readonly int	ID_MINE_ORE			= 75;	//!< 鉱石ID（鍛冶場召喚効果付き）
	static public readonly int	ID_MINE_BRONZE		= 1;	//!< 銅鉱石ID
	static public readonly int	ID_MINE_SILVER		= 2;	//!< 銀鉱石ID
	static public readonly int	ID_MINE_GOLD		= 3;	//!< 金鉱石ID
	static public readonly int	ID_MINE_DIAMOND		= 4;	//!< ダイヤモンド鉱石ID
	static public readonly int	ID_MINE_MITHRIL		= 5;	//!< ミスリル鉱石ID
	static public readonly int	ID_SKILLSTONE_R		= 7;	//!< 職業スキル獲得アイテム：R
	static public readonly int	ID_SKILLSTONE_RR	= 8;	//!< 職業スキル獲得アイテム：RR
	static public readonly int	ID_SKILLSTONE_SR	= 9;	//!< 職業スキル獲得アイテム：SR
	static public readonly int	ID_SKILLSTONE_SSR	= 10;	//!< 職業スキル獲得アイテム：SSR
	
	public enum eItemId
	{
		RAINBOW_ORB		= 30,
		DIMENTION_STONE	= 33,
	}
	
	public const int ID_FULLMOON_R				= 13;	//!< 満月の石欠片：R
	public const int ID_FULLMOON_RR				= 14;	//!< 満月の石欠片：RR
	public const int ID_FULLMOON_SR				= 15;	//!< 満月の石欠片：SR
	public const int ID_FULLMOON_SSR			= 16;	//!< 満月の石欠片：SSR
	public enum	eItemEffectTargetRecovery
	{
		NONE=0,		//!< 効果対象なし
		AP = 1,		//!< ライフポイント
		BP = 2,		//!< バトルポイント
		GBP = 3,	//!< ギルドバトルポイント
	};
	public enum eItemRarity
	{
		[RsEnumAlias("なし")] NONE	= 0,
		[RsEnumAlias("N")]	STAR1	= 1,
		[RsEnumAlias("R")]	STAR2	= 2,
		[RsEnumAlias("RR")]	STAR3	= 3,
		[RsEnumAlias("SR")]	STAR4	= 4,
		[RsEnumAlias("SSR")]STAR5	= 5,
		[RsEnumAlias("LR")]	STAR6	= 6,
		[RsEnumAlias("GR")]STAR7	= 7,
	}
	public enum eItemViewCategory
	{
		NONE = 0,		// 表示無し
		RECOVERY = 1,	// 回復アイテム
		RECIPE = 2,		// レシピ
		APPLE = 3,		// アップルブレイバー
		ALLOY = 4,		// オリハルコン(創卵時取得)
		SKILL_STONE = 5,// スキルストーン
		FULLMOON = 6,	// 満月の石
		EVOLUTION = 7,	// 青き兵狼を超えし力
		TICKET = 8,		// ギルドチュートリアルチケット
		/// <summary>
		/// MAX takes the implicit value 9, one past TICKET, so it can bound loops over the view
		/// categories.
		/// </summary>
		MAX
	}
	public enum eOwndCoinType
	{
		NONE = 0,
		/// <summary>
		/// RARE_COIN (67) and GUILD_COIN (69) hold the same numbers as ID_GOLD_MEDAL and
		/// ID_PLATINUM_MEDAL below.
		/// </summary>
		RARE_COIN	= 67,	// レアコイン
		BATTLE_COIN	= 71,	// バトルコイン
		GUILD_COIN	= 69,		// ギルドコイン
		BLACK_MEDAL	= 72,		// ブラックメダル
	}
	public enum eElixerItemId
	{
		LIFE_ELIXER = 18,		// ライフエリクサー
		MINI_LIFE_ELIXER = 19,	// ミニライフエリクサー
		BATTLE_ELIXER = 20,		// バトルエリクサー
		G_BATTLE_ELIXER = 21,	// ギルドバトルエリクサー
		MINI_BATTLE_ELIXER = 27,// ミニバトルエリクサー
		F_MINI_LIFE_ELIXER = 28,// フルムーンミニライフエリクサー
		F_MINI_BATTLE_ELIXER = 29,// フルムーンミニバトルエリクサー
		F_LIFE_ELIXER = 31,	// フルムーンライフエリクサー
		F_BATTLE_ELIXER = 32,	// フルムーンバトルエリクサー
	}
	static public readonly int	ID_HERO_PROOF	= 45;	//!< 勇者証
	static public readonly int	ID_ORACLE		= 44;	//!< オラクル
	public const int	ID_GOLD_MEDAL	= 67;	//!< ゴールドメダルID
	public const int	ID_PLATINUM_MEDAL = 69;	//!< プラチナメダルID

	public const int ID_AVALON_WAR_HOLY_WATER_FREE = 120;	//!< アヴァロン聖水(無料)
	public const int ID_AVALON_WAR_HOLY_WATER_PAY = 121;	//!< アヴァロン聖水(有料)
	public const int ID_AVALON_WAR_GACHA_STONE = 122;	//!< アヴァロン抽選石
		
	public int					ItemId;
	public string				ItemTitle;
	public string 				ItemDescription;
	public eItemCategory		ItemCategory;
	public eItemSubCategory		ItemSubCategory;
	public eItemRarity			Rare;
	public int 					ItemLifeMax;			// 持ち上限値(0で無限)
	public int 					itemLifeMaxView;		// 持ち上限値表示用(0で無し)
	public eItemViewCategory	ViewItemCategory;
	/// <summary>
	/// EffectTarget is stored as an int rather than as eItemEffectTargetRecovery, so comparing the
	/// two needs a cast.
	/// </summary>
	public int					EffectTarget;
	public int					EffectLot;
	public int					EffectValue;
    public int              Version;                 // バージョンデータ
	public int              Priority;                 // 優先度(50000-59999)
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
