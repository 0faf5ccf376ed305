using UnityEngine;

public partial class masterDataManager : MonoBehaviour
{
	/// <summary>
	/// Asset category ids as the server sends them. CARD 1, MONEY 2, ITEM 3, JOB 5, STAR_PIECE 11,
	/// CARD_LIMIT 12, ABILITY 18 and DECK_COST 26 are the ids the code compares against; the other
	/// members take ids above those.
	/// </summary>
	public enum eAssetCategory
	{
		NONE			= 0,
		CARD			= 1,	// カード
		MONEY			= 2,	// お金(マナ)
		ITEM			= 3,	// アイテム
		JOB				= 5,	// ジョブ
		STAR_PIECE		= 11,	// クリスタル
		CARD_LIMIT		= 12,	// カード所持数
		ABILITY			= 18,	// アビリティ(マテリアル)
		DECK_COST		= 26,	// デッキ配置可能コスト
		FRIEND_POINT	= 27,
		AVATAR,
		EQUIP_LIMIT,
		ABILITY_LIMIT,
		FRIEND_LIMIT,
		CHAT_STAMP,
		STAMINA,
		EXP,
		DROP,
		TEAM_POINT,
		RUSH_STOCK,
		MISAKI_BONUS,
		MIRAGE_COMP,
		ITEM_CHARGE,
		FULLMOON_FEVER,
		SPARM,
		CARD_GACHA_MANA,
	}

	public enum eTeamAssetCategory
	{
		NONE	= 0,
		TROPHY	= 1,
	}

	/// <summary>
	/// None is 0, the value that the fields without an initializer start with.
	/// </summary>
	public enum ProcessType
	{
		None = 0,
		Attack,
		AllArms,
		Enhance,
		SkillEnhance,
		LimitBreak,
		LimitBreakMaterial,
		Decomposition,
		DeckEdit,
		DeckSelectSummon,
		DeckAutoEditBySummon,
		Profile,
		RainbowOrbExchange,
		TicketExchange,
		TutorialGacha,
		RaidAppear1st,
		RaidAppear2nd,
		RaidNormalAttack,
		RaidCommandAttack,
		RaidCommandAttackTutorialGuy,
		RaidUpdate,
		RaidComplete,
		RaidOpCardDetailStatus,
		PvPNormalAttack,
		GvG1stInitialize,
		GvGInitialize,
		GvGCameraInitialize,
		GvGAddPLayer,
		GvGNormalAttack,
		GvGCommandAttack,
		GvGAttackPLayer,
		GvGAttackEnemy,
		GvGCounterAttackPlayer,
		GvGCounterAttackEnemy,
		GvGBackwardCheer,
		GvGBackwardCheerAll,
		GvGTrapTriggered,
		GvGOverDriveStart,
		GvGOverDriveEnd,
	}

	/// <summary>
	/// The attribute and type members show their alias in the auto equip dialog, taken from
	/// CardData.eCardAttribute and CardData.eCardType.
	/// </summary>
	public enum eAutoPriorityType
	{
		TOTAL_VALUE = 0,
		PHYSICS_VALUE,
		MAGIC_VALUE,
		[RsEnumAlias("火")]
		FIRE,
		[RsEnumAlias("氷")]
		ICE,
		[RsEnumAlias("雷")]
		THUNDER,
		[RsEnumAlias("光")]
		LIGHT,
		[RsEnumAlias("闇")]
		DARK,
		[RsEnumAlias("戦士")]
		FIGHTER,
		[RsEnumAlias("魔導")]
		MAGIC,
		[RsEnumAlias("疾風")]
		SPEED,
		[RsEnumAlias("機工")]
		MACHINE,
	}

	public enum eTransitionFromLocation
	{
		None = 0,
		Quest,
		Raid,
		FullMoon,
		PVP,
		GuildBattle,
	}

	public class EventTimeInfo
	{
	}
}
