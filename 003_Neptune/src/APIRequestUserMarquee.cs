/*
 * Builds the request for activity 022001, whose reply is parsed as APIResponseUserMarquee. Callers
 * choose a screen with SetCategory, which looks the CATEGORY value up in the static dic and stores
 * the matching key string in displayCategory. Several screens share one key, and every entry set
 * to PROVISIONAL_NAME resolves to the same key as HOME.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIRequestUserMarquee : APIRequestBase
{
	#region APIRequestBase 実装

	/// <summary>
	/// The raid marquee request also uses APIResponseUserMarquee as its reply type, so both
	/// requests feed the same PostProc ordering.
	/// </summary>
	public override string activityId { get { return "022001"; } }
	public override Type responseType { get { return typeof(APIResponseUserMarquee); } }

	#endregion

	/// <summary>
	/// The only shown way to fill this is SetCategory. It stays null until a mapped category is
	/// set, and a later call overwrites an earlier one.
	/// </summary>
	public string displayCategory;

	/// <summary>
	/// Members after HOME take implicit sequential values, so inserting a member renumbers every
	/// member below it. dic is keyed by member rather than by number, so its lookups are
	/// unaffected.
	/// </summary>
	public enum CATEGORY
	{
		HOME = 0,

		QUEST_AREA,
		QUEST_STAGE,
		RAID,
		STORY_TOP,
		STORY_QUEST,

		COLOSSEUM_TOP,
		COLOSSEUM_LEAGUE_TOP_ROOKIE,
		COLOSSEUM_LEAGUE_TOP,
		COLOSSEUM_VS,

		PRESENT_BOX,
		ITEM_LIST,

		GUILD_TOP,
		GUILD_TOP_SUBJUGATION,
		GUILD_POSITION,
		GUILD_SCOUT,
		GUILD_MASTER_MENU,

		GUILDBATTLE_TOP,
		GUILDBATTLE_TOP_SUBJUGATION,

		FULLMOON,
		METAL_RUSH,
		KING_EGG_TOP,
		RODOLI_EVENT,

		JOKER_TOP,
		JOKER_QUEST,

		MINE_BEFORE_QUEST,

		RANKING_GVG_TOTAL,
		RANKING_GVG_WEEK,
		RANKING_GVG_PARSONAL_PT,
		RANKING_GVG_PARSONAL_SUPPORT,
		RANKING_RAID_DAMAGE,
		RANKING_RAID_GUILD,
		RANKING_RAID_PT,
		RANKING_PVP,

		GACHA_RARE,
		GACHA_RAID,
		GACHA_AVATAR,
		GACHA_STEPUP_SR,
		GACHA_HISTORY,
		GACHA_SR10,
		GACHA_AVALON,
		GACHA_LIMIT_LIGHT,
		GACHA_LIMIT_DARK,
		GACHA_OMEGA72,
		GACHA_TYPE_SHOT,
		GACHA_STEPUP_SSR,
		GACHA_DREAM,
		GACHA_SR,
		GACHA_TOP,
		GACHA_TYPESHOT_FIGHTER,
		GACHA_TYPESHOT_MAGICIAN,
		GACHA_TYPESHOT_GALE,
		GACHA_TYPESHOT_MECHANIC,
		GACHA_SSR,
        GACHA_ATTRIBUTE_FIRE_ARMS,
        GACHA_ATTRIBUTE_FIRE_ARMOR,
        GACHA_ATTRIBUTE_ICE_ARMS,
        GACHA_ATTRIBUTE_ICE_ARMOR,
        GACHA_ATTRIBUTE_THUNDER_ARMS,
        GACHA_ATTRIBUTE_THUNDER_ARMOR,
        GACHA_ATTRIBUTE_LIGHT_ARMS,
        GACHA_ATTRIBUTE_LIGHT_ARMOR,
        GACHA_ATTRIBUTE_DARK_ARMS,
        GACHA_ATTRIBUTE_DARK_ARMOR,
        GACHA_BONUS,
        GACHA_SSR_TICKET,
        GACHA_SHEET,
        GACHA_THOUSAND,
        GACHA_LIMIT_1ST,
        GACHA_LIMIT_2ND,
        GACHA_LIMIT_3RD,

		AVALON_WAR,
		GACHA_AVALON_WAR,
	};

	/// <summary>
	/// Maps the category through dic. For example, GACHA_TOP sets displayCategory to
	/// "gachaTopMarquee", and STORY_QUEST sets "storyTopMarquee" just as STORY_TOP does. A value
	/// with no dic entry leaves displayCategory unchanged instead of throwing.
	/// </summary>
	public void SetCategory( CATEGORY category )
	{
		if ( dic.ContainsKey( category ) )
		{
			this.displayCategory = dic[ category ];
		}
	}

	/// <summary>
	/// This must stay declared above dic. Static field initializers run in textual order, so moving
	/// it below dic would store null in every entry that uses it.
	/// </summary>
	static string PROVISIONAL_NAME = "mypageMarquee";

	/// <summary>
	/// Keys must be unique. A repeated key in this initializer makes Dictionary.Add throw while the
	/// type initializes, which breaks every use of the class. Values may repeat, as in the two
	/// JOKER entries that share "questJokerMarquee". A new CATEGORY member needs an entry here, or
	/// SetCategory silently ignores it.
	/// </summary>
	static Dictionary<CATEGORY, string> dic = new Dictionary<CATEGORY, string>()
	{
		{ CATEGORY.HOME, 							"mypageMarquee" },

		{ CATEGORY.QUEST_AREA, 						"questTopAreaMarquee" },
		{ CATEGORY.QUEST_STAGE, 					"questTopStageMarquee" },
		{ CATEGORY.RAID, 							"raidTopMarquee" },
		{ CATEGORY.STORY_TOP, 						"storyTopMarquee" },
		{ CATEGORY.STORY_QUEST, 					"storyTopMarquee" },

		{ CATEGORY.COLOSSEUM_TOP, 					"btMarquee" },
		{ CATEGORY.COLOSSEUM_LEAGUE_TOP_ROOKIE,		"btMarqueeRookie" },
		{ CATEGORY.COLOSSEUM_LEAGUE_TOP,			"btMarqueeSenior" },
		{ CATEGORY.COLOSSEUM_VS,					"btTargetSelectMarquee" },

		{ CATEGORY.PRESENT_BOX, 					PROVISIONAL_NAME },
		{ CATEGORY.ITEM_LIST, 						PROVISIONAL_NAME },

		{ CATEGORY.GUILD_TOP,						"guildTopMarquee" },
		{ CATEGORY.GUILD_TOP_SUBJUGATION,			PROVISIONAL_NAME },
		{ CATEGORY.GUILD_POSITION,					"guildPostListMarquee" },
		{ CATEGORY.GUILD_SCOUT,						"guildGuildScoutMarquee" },
		{ CATEGORY.GUILD_MASTER_MENU,				"guildMasterMenuMarquee" },

		{ CATEGORY.GUILDBATTLE_TOP,					PROVISIONAL_NAME },
		{ CATEGORY.GUILDBATTLE_TOP_SUBJUGATION,		PROVISIONAL_NAME },

		{ CATEGORY.FULLMOON,						"questFmoonMarquee" },
		{ CATEGORY.METAL_RUSH,						"questMetalMarquee" },
		{ CATEGORY.KING_EGG_TOP,					PROVISIONAL_NAME },
		{ CATEGORY.RODOLI_EVENT,					"questRodoriMarquee" },

		{ CATEGORY.JOKER_TOP,						"questJokerMarquee" },
		{ CATEGORY.JOKER_QUEST,						"questJokerMarquee" },

		{ CATEGORY.MINE_BEFORE_QUEST,				"questMineMarquee" },

		// ランキング
		{ CATEGORY.RANKING_GVG_TOTAL,				"rankingGvgTotal" },
		{ CATEGORY.RANKING_GVG_WEEK,				"rankingGvgWeek" },
		{ CATEGORY.RANKING_GVG_PARSONAL_PT,			"rankingGvgParsonalPt" },
		{ CATEGORY.RANKING_GVG_PARSONAL_SUPPORT,	"rankingGvgParsonalSupport" },
		{ CATEGORY.RANKING_RAID_DAMAGE,				"rankingRaidDamage" },
		{ CATEGORY.RANKING_RAID_GUILD,				"rankingRaidGuild" },
		{ CATEGORY.RANKING_RAID_PT,					"rankingRaidPt" },
		{ CATEGORY.RANKING_PVP,						"rankingPvp" },

		// ガチャ
		{ CATEGORY.GACHA_RARE,						"gachaRareMarquee" },
		{ CATEGORY.GACHA_RAID,						"gachaRaidMarquee" },
		{ CATEGORY.GACHA_AVATAR,					"gachaAvatarMarquee" },
		{ CATEGORY.GACHA_STEPUP_SR,					"gachaSRStepupMarquee" },
		{ CATEGORY.GACHA_HISTORY,					"gachaHistoryMarquee" },
		{ CATEGORY.GACHA_SR10,						"gachaSRAllMarquee" },
		{ CATEGORY.GACHA_AVALON,					"gachaAvalonMarquee" },
		{ CATEGORY.GACHA_LIMIT_LIGHT,				"gachaLimitLightMarquee" },
		{ CATEGORY.GACHA_LIMIT_DARK,				"gachaLimitDarkMarquee" },
		{ CATEGORY.GACHA_OMEGA72,					"gachaOmega72Marquee" },
		{ CATEGORY.GACHA_TYPE_SHOT,					"gachaTypeshotMarquee" },
		{ CATEGORY.GACHA_STEPUP_SSR,				"gachaSRRStepupMarquee" },
		{ CATEGORY.GACHA_DREAM,						"gachaDreamMarquee" },
		{ CATEGORY.GACHA_SR,						"gacha10TimesSRConfirmMarquee" },
		{ CATEGORY.GACHA_TOP,						"gachaTopMarquee" },
		{ CATEGORY.GACHA_TYPESHOT_FIGHTER,			"gachaTypeshotWarriorMarquee" },
		{ CATEGORY.GACHA_TYPESHOT_MAGICIAN,			"gachaTypeshotMagicMarquee" },
		{ CATEGORY.GACHA_TYPESHOT_GALE,				"gachaTypeshotGaleMarquee" },
		{ CATEGORY.GACHA_TYPESHOT_MECHANIC,			"gachaTypeshotMachineMarquee" },
		{ CATEGORY.GACHA_SSR,						"gacha10TimesSSRConfirmMarquee" },
        { CATEGORY.GACHA_ATTRIBUTE_FIRE_ARMS,        "gachaAttributeFireArms" },
        { CATEGORY.GACHA_ATTRIBUTE_FIRE_ARMOR,       "gachaAttributeFireArmor" },
        { CATEGORY.GACHA_ATTRIBUTE_ICE_ARMS,         "gachaAttributeIceArms" },
        { CATEGORY.GACHA_ATTRIBUTE_ICE_ARMOR,        "gachaAttributeIceArmor" },
        { CATEGORY.GACHA_ATTRIBUTE_THUNDER_ARMS,     "gachaAttributeThunderArms" },
        { CATEGORY.GACHA_ATTRIBUTE_THUNDER_ARMOR,    "gachaAttributeThunderArmor" },
        { CATEGORY.GACHA_ATTRIBUTE_LIGHT_ARMS,       "gachaAttributeLightArms" },
        { CATEGORY.GACHA_ATTRIBUTE_LIGHT_ARMOR,      "gachaAttributeLightArmor" },
        { CATEGORY.GACHA_ATTRIBUTE_DARK_ARMS,        "gachaAttributeDarkArms" },
        { CATEGORY.GACHA_ATTRIBUTE_DARK_ARMOR,       "gachaAttributeDarkArmor" },
        { CATEGORY.GACHA_BONUS,                      "gachaBonusMarquee" },
        { CATEGORY.GACHA_SSR_TICKET,                 "gachaSSRTicketMarquee" },
        { CATEGORY.GACHA_SHEET,                      "gachaSheetMarquee" },
        { CATEGORY.GACHA_THOUSAND,                   "gachaThousandMarquee" },
        { CATEGORY.GACHA_LIMIT_1ST,                  "gachaLimit1stMarquee" },
        { CATEGORY.GACHA_LIMIT_2ND,                  "gachaLimit2ndMarquee" },
        { CATEGORY.GACHA_LIMIT_3RD,                  "gachaLimit3rdMarquee" },

		{ CATEGORY.AVALON_WAR,						"questAvalonWarMarquee" },
		{ CATEGORY.GACHA_AVALON_WAR,				"gachaAvalonWarMarquee" },
	};
}
