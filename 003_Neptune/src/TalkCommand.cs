/*
 * Defines the vocabulary of a text-driven talk script: enums for command kinds and for their
 * argument values (screen positions, fades, looping, easing, window kinds, true/false flags), plus
 * string keywords that mark commands, macros, page breaks and branching inside message text.
 * TalkCommandData rows pair one TYPE with up to eight string arguments, and these enums give those
 * arguments a fixed meaning. Every member carries an RsEnumAlias string spelled exactly like its
 * own name. The class holds no instance state; everything it offers is nested types and constants.
 */
using UnityEngine;

/// <summary>
/// TalkCommand.
/// </summary>
public class TalkCommand : MonoBehaviour {
    /// <summary>
    /// BOOLの型定義
    /// </summary>
    public enum BOOL {
		/// <summary>
		/// Fixed at 0 and 1; Unity stores enum fields by their integer value, so renumbering any
		/// enum in this class would change what already saved data means.
		/// </summary>
		[RsEnumAlias("FALSE")] FALSE = 0,
		[RsEnumAlias("TRUE")] TRUE = 1,
    }


    /// <summary>
    /// 表示位置の型定義(DEFAULT以降はマクロ用)
    /// </summary>
    public enum POSITION {
		/// <summary>
		/// Members 0 to 5 are plain screen anchors; the alias string is separate from the
		/// identifier, so renaming a member leaves its alias unchanged and the two can drift apart.
		/// </summary>
		[RsEnumAlias("TOP")] TOP = 0,
		[RsEnumAlias("CENTER")] CENTER = 1,
		[RsEnumAlias("BOTTOM")] BOTTOM = 2,
		[RsEnumAlias("LEFT")] LEFT = 3,
		[RsEnumAlias("RIGHT")] RIGHT = 4,
		[RsEnumAlias("FREE")] FREE = 5,
		/// <summary>
		/// Opens a second range at 100 so these presets never collide with the 0 to 5 anchors; each
		/// following entry counts up by one from here, up to 113.
		/// </summary>
		[RsEnumAlias("DEFAULT")] DEFAULT = 100,
		[RsEnumAlias("CENTER_TOP")] CENTER_TOP = 101,
		[RsEnumAlias("CENTER_BOTTOM")] CENTER_BOTTOM = 102,
		[RsEnumAlias("LOBBY")] LOBBY = 103,
		[RsEnumAlias("CASTLE")] CASTLE = 104,
		[RsEnumAlias("SMITH")] SMITH = 105,
		[RsEnumAlias("COLOSSEUM")] COLOSSEUM = 106,
		[RsEnumAlias("GUILD_INFO")] GUILD_INFO = 107,
		[RsEnumAlias("COIN_PARK")] COIN_PARK = 108,
		[RsEnumAlias("BLACK_MARKET")] BLACK_MARKET = 109,
		[RsEnumAlias("RAID_SUBJUGATION")] RAID_SUBJUGATION = 110,
		[RsEnumAlias("STORY")] STORY = 111,
		[RsEnumAlias("RARERAID_OP")] RARERAID_OP = 112,
		[RsEnumAlias("LOGIN_BONUS_RODRY")] LOGIN_BONUS_RODRY = 113,
		/// <summary>
		/// Placed at 900, well apart from the 101 to 113 run, so new presets can keep counting up
		/// from 113 without reaching it.
		/// </summary>
		[RsEnumAlias("RAID_TUTORIAL")] RAID_TUTORIAL = 900,
    }


    /// <summary>
    /// エフェクトの型定義
    /// </summary>
    public enum EFFECT {
		/// <summary>
		/// Only two fade directions exist, 0 for in and 1 for out.
		/// </summary>
		[RsEnumAlias("FADE_IN")] FADE_IN = 0,
		[RsEnumAlias("FADE_OUT")] FADE_OUT = 1,
    }


    /// <summary>
    /// ループの型定義
    /// </summary>
    public enum LOOP {
		/// <summary>
		/// The on state is 0 and off is 1, the reverse of BOOL, so a stored 0 here means looping is
		/// enabled.
		/// </summary>
		[RsEnumAlias("LOOP_ON")] LOOP_ON = 0,
		[RsEnumAlias("LOOP_OFF")] LOOP_OFF = 1,
    }


    /// <summary>
    /// トゥイーンの型定義
    /// </summary>
    public enum TWEEN {
		/// <summary>
		/// Three easing choices keyed 0 to 2; no other value has a member.
		/// </summary>
		[RsEnumAlias("LINEAR")] LINEAR = 0,
		[RsEnumAlias("ADD")] ADD = 1,
		[RsEnumAlias("DEC")] DEC = 2,
    }


    /// <summary>
    /// TYPEの型定義
    /// </summary>
    public enum TYPE {
		/// <summary>
		/// Command kinds are grouped by subject in blocks of ten, e.g. 21 to 27 for SPINE, 41 to 47
		/// for TEX and 51 to 55 for CHARA, while 1 to 18 covers message flow, waiting, sound and
		/// branching. TalkCommandData stores this enum, so these numbers must stay put.
		/// </summary>
		[RsEnumAlias("NONE")] NONE = 0,
		[RsEnumAlias("WAIT")] WAIT = 1,
		[RsEnumAlias("MSG_SPEED")] MSG_SPEED = 2,
		[RsEnumAlias("MSG_DRAW")] MSG_DRAW = 3,
		[RsEnumAlias("MSG_INPUT")] MSG_INPUT = 4,
		[RsEnumAlias("GRP_JUMP")] GRP_JUMP = 5,
		[RsEnumAlias("MSG_SETTING")] MSG_SETTING = 6,
		[RsEnumAlias("MSG_SHAKE")] MSG_SHAKE = 7,
		[RsEnumAlias("WAIT_INPUT")] WAIT_INPUT = 8,
		[RsEnumAlias("SE_PLAY")] SE_PLAY = 9,
		[RsEnumAlias("BGM_PLAY")] BGM_PLAY = 10,
		[RsEnumAlias("NEXT_EVENT")] NEXT_EVENT = 11,
		[RsEnumAlias("NEXT_MESSAGE")] NEXT_MESSAGE = 12,
		[RsEnumAlias("VOICE_PLAY")] VOICE_PLAY = 13,
		[RsEnumAlias("WAIT_FORCE")] WAIT_FORCE = 14,
		[RsEnumAlias("SELECT")] SELECT = 15,
		[RsEnumAlias("CHOICE")] CHOICE = 16,
		[RsEnumAlias("REWARD")] REWARD = 17,
		[RsEnumAlias("RELEASE")] RELEASE = 18,
		[RsEnumAlias("SPINE_LOAD")] SPINE_LOAD = 21,
		[RsEnumAlias("SPINE_UNLOAD")] SPINE_UNLOAD = 22,
		[RsEnumAlias("SPINE_MOTION")] SPINE_MOTION = 23,
		[RsEnumAlias("SPINE_MOVE")] SPINE_MOVE = 24,
		[RsEnumAlias("SPINE_SCALE")] SPINE_SCALE = 25,
		[RsEnumAlias("SPINE_SKIN")] SPINE_SKIN = 26,
		[RsEnumAlias("SPINE_WINK")] SPINE_WINK = 27,
		[RsEnumAlias("TEX_LOAD")] TEX_LOAD = 41,
		[RsEnumAlias("TEX_UNLOAD")] TEX_UNLOAD = 42,
		[RsEnumAlias("TEX_MOVE")] TEX_MOVE = 43,
		[RsEnumAlias("TEX_SCALE")] TEX_SCALE = 44,
		[RsEnumAlias("TEX_EFFECT")] TEX_EFFECT = 45,
		[RsEnumAlias("TEX_BG_LOAD")] TEX_BG_LOAD = 46,
		[RsEnumAlias("TEX_ROTATE")] TEX_ROTATE = 47,
		[RsEnumAlias("CHARA_LOAD")] CHARA_LOAD = 51,
		[RsEnumAlias("CHARA_UNLOAD")] CHARA_UNLOAD = 52,
		[RsEnumAlias("CHARA_MOVE")] CHARA_MOVE = 53,
		[RsEnumAlias("CHARA_SCALE")] CHARA_SCALE = 54,
		[RsEnumAlias("CHARA_EFFECT")] CHARA_EFFECT = 55,
		[RsEnumAlias("CHARA_EX_LOAD")] CHARA_EX_LOAD = 61,
		[RsEnumAlias("CHARA_EX_UNLOAD")] CHARA_EX_UNLOAD = 62,
		[RsEnumAlias("CHARA_EX_MOVE")] CHARA_EX_MOVE = 63,
		[RsEnumAlias("CHARA_EX_EFFECT")] CHARA_EX_EFFECT = 64,
		[RsEnumAlias("CHARA_EX_LIP")] CHARA_EX_LIP = 65,
		[RsEnumAlias("CHARA_EX_WINK")] CHARA_EX_WINK = 66,
		[RsEnumAlias("CHARA_EX_SHAKE")] CHARA_EX_SHAKE = 67,
		[RsEnumAlias("THUM_LOAD")] THUM_LOAD = 71,
		[RsEnumAlias("THUM_UNLOAD")] THUM_UNLOAD = 72,
		[RsEnumAlias("THUM_EFFECT")] THUM_EFFECT = 73,
		[RsEnumAlias("THUM_SCALE")] THUM_SCALE = 74,
		[RsEnumAlias("QUEST_HEADER")] QUEST_HEADER = 81,
		[RsEnumAlias("QUEST_TAP_START")] QUEST_TAP_START = 82,
		[RsEnumAlias("PREFAB_LOAD")] PREFAB_LOAD = 83,
		[RsEnumAlias("PREFAB_UNLOAD")] PREFAB_UNLOAD = 84,
		[RsEnumAlias("EFFECT_LOAD")] EFFECT_LOAD = 91,
		[RsEnumAlias("EFFECT_UNLOAD")] EFFECT_UNLOAD = 92,
		[RsEnumAlias("LABEL_LOAD")] LABEL_LOAD = 101,
		[RsEnumAlias("LABEL_UNLOAD")] LABEL_UNLOAD = 102,
		[RsEnumAlias("LABEL_EFFECT")] LABEL_EFFECT = 103,
		[RsEnumAlias("ANIM_AREA_OP_LOAD")] ANIM_AREA_OP_LOAD = 111,
		[RsEnumAlias("ANIM_AREA_OP_UNLOAD")] ANIM_AREA_OP_UNLOAD = 112,
		[RsEnumAlias("RAID_WANTED_LOAD")] RAID_WANTED_LOAD = 121,
		[RsEnumAlias("RAID_WANTED_UNLOAD")] RAID_WANTED_UNLOAD = 122,
		[RsEnumAlias("RAID_WANTED_MOVE")] RAID_WANTED_MOVE = 123,
		[RsEnumAlias("RAID_WANTED_SCALE")] RAID_WANTED_SCALE = 124,
		[RsEnumAlias("RAID_WANTED_WEEK_POINT")] RAID_WANTED_WEEK_POINT = 125,
		[RsEnumAlias("ANIM_RAID_WANTED_LOAD")] ANIM_RAID_WANTED_LOAD = 126,
		[RsEnumAlias("ANIM_RAID_WANTED_UNLOAD")] ANIM_RAID_WANTED_UNLOAD = 127,
		[RsEnumAlias("BALLOON_LOAD")] BALLOON_LOAD = 131,
		[RsEnumAlias("BALLOON_UNLOAD")] BALLOON_UNLOAD = 132,
		[RsEnumAlias("BALLOON_EFFECT")] BALLOON_EFFECT = 133,
		[RsEnumAlias("ANIM_GET_ITEM_LOAD")] ANIM_GET_ITEM_LOAD = 141,
		[RsEnumAlias("ANIM_GET_ITEM_UNLOAD")] ANIM_GET_ITEM_UNLOAD = 142,
		[RsEnumAlias("TIMELINE")] TIMELINE = 151,
		[RsEnumAlias("POINTING_LOAD")] POINTING_LOAD = 161,
		[RsEnumAlias("POINTING_UNLOAD")] POINTING_UNLOAD = 162,
		[RsEnumAlias("POINTING_EFFECT")] POINTING_EFFECT = 163,
		[RsEnumAlias("ASSET_LOAD")] ASSET_LOAD = 171,
		[RsEnumAlias("ASSET_UNLOAD")] ASSET_UNLOAD = 172,
		[RsEnumAlias("ASSET_MOVE")] ASSET_MOVE = 173,
		[RsEnumAlias("ASSET_SCALE")] ASSET_SCALE = 174,
		[RsEnumAlias("ASSET_EFFECT")] ASSET_EFFECT = 175,
		[RsEnumAlias("TEXT_DIALOG_LOAD")] TEXT_DIALOG_LOAD = 181,
		[RsEnumAlias("TEXT_DIALOG_UNLOAD")] TEXT_DIALOG_UNLOAD = 182,
		[RsEnumAlias("TEXT_DIALOG_EFFECT")] TEXT_DIALOG_EFFECT = 183,
		[RsEnumAlias("ARROW_LOAD")] ARROW_LOAD = 191,
		[RsEnumAlias("ARROW_UNLOAD")] ARROW_UNLOAD = 192,
		[RsEnumAlias("ARROW_EFFECT")] ARROW_EFFECT = 193,
		[RsEnumAlias("PICKUP_LOAD")] PICKUP_LOAD = 201,
		[RsEnumAlias("PICKUP_UNLOAD")] PICKUP_UNLOAD = 202,
		[RsEnumAlias("PICKUP_NOBLACK_LOAD")] PICKUP_NOBLACK_LOAD = 203,
		[RsEnumAlias("SCROLL_PAGE_LOAD")] SCROLL_PAGE_LOAD = 211,
		[RsEnumAlias("LECTURE_LOAD")] LECTURE_LOAD = 221,
		[RsEnumAlias("CHECK_LOAD")] CHECK_LOAD = 231,
		[RsEnumAlias("CHECK_UNLOAD")] CHECK_UNLOAD = 232,
		[RsEnumAlias("BELT_LOAD")] BELT_LOAD = 241,
		[RsEnumAlias("BELT_UNLOAD")] BELT_UNLOAD = 242,
		[RsEnumAlias("OBJ_CLONE")] OBJ_CLONE = 251,
		[RsEnumAlias("OBJ_DELETE")] OBJ_DELETE = 252,
		[RsEnumAlias("PICKUP_CIRCLE_LOAD")] PICKUP_CIRCLE_LOAD = 261,
		[RsEnumAlias("PICKUP_CIRCLE_UNLOAD")] PICKUP_CIRCLE_UNLOAD = 262,
		[RsEnumAlias("TOUCH_LOAD")] TOUCH_LOAD = 271,
		/// <summary>
		/// Its value is 2710, ten times TOUCH_LOAD's 271, so numerically it falls outside the 271
		/// to 274 block even though it is declared beside it; TOUCH_UNLOAD_AUTO is likewise 2720.
		/// </summary>
		[RsEnumAlias("TOUCH_LOAD_AUTO")] TOUCH_LOAD_AUTO = 2710,
		[RsEnumAlias("TOUCH_UNLOAD")] TOUCH_UNLOAD = 272,
		[RsEnumAlias("TOUCH_UNLOAD_AUTO")] TOUCH_UNLOAD_AUTO = 2720,
		[RsEnumAlias("TOUCH_EFFECT")] TOUCH_EFFECT = 273,
		[RsEnumAlias("TOUCH_MOVE")] TOUCH_MOVE = 274,
		[RsEnumAlias("SHOW_MSG_LOAD")] SHOW_MSG_LOAD = 281,
		[RsEnumAlias("SP_SETTING")] SP_SETTING = 291,
    }


    /// <summary>
    /// ウィンドウ種別の型定義
    /// </summary>
    public enum WINDOW_TYPE {
		/// <summary>
		/// DEFAULT is 0 here but 100 in POSITION, so the two same-named members do not share a
		/// value.
		/// </summary>
		[RsEnumAlias("DEFAULT")] DEFAULT = 0,
		[RsEnumAlias("ON_NAME")] ON_NAME = 1,
		[RsEnumAlias("OFF_NAME")] OFF_NAME = 2,
		[RsEnumAlias("SLIM")] SLIM = 3,
		[RsEnumAlias("FACE")] FACE = 4,
		[RsEnumAlias("SP")] SP = 5,
    }


    // キーワード定義
    public const string KEYWORD_START_COMMAND		= "[";					// 引数の記述開始
    /// <summary>
    /// Same text as KEYWORD_END_MACRO, so a closing bracket alone cannot tell a command from a
    /// macro; which one is open has to be known from how it began.
    /// </summary>
    public const string KEYWORD_END_COMMAND			= "]";					// 引数の記述終了
    /// <summary>
    /// The first character is the yen sign, not a backslash, so message text must contain that
    /// exact character to hit this marker.
    /// </summary>
    public const string KEYWORD_NEXT_PAGE			= "¥p";				// 改ページ（画面遷移）
    /// <summary>
    /// Starts with KEYWORD_START_COMMAND, so text opening a macro also matches the command opener;
    /// checking for this two-character form first keeps a macro from being read as a command.
    /// </summary>
    public const string KEYWORD_START_MACRO			= "[#";				// マクロの記述開始
    public const string KEYWORD_END_MACRO			= "]";					// マクロの記述終了
    public const string KEYWORD_SELECT_RANDOM		= "RANDOM";				// ランダム分岐
    /// <summary>
    /// Same text as the alias of TYPE.SELECT.
    /// </summary>
    public const string KEYWORD_SELECT_GROUP		= "SELECT";				// 条件分岐
    public const string KEYWORD_SP_SETTING_BG		= "BACKMASK";			// SPのBACKグループ名
}
