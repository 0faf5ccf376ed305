/*
 * Serializable row for one gacha top entry: id, category, name, detail, version and five display
 * slots. The nested enums name the values for banner size, banner type, message type and category.
 * The GACHA_TOP_ID_* constants name GachaTopId values and use the same numbers as GachaThemeData's
 * const THEME_ID_* values, from 1 to 17 with no 7 or 8.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GachaTopData : response_BASE
{
    /// <summary>
    /// NONE (0) means no banner size. The sizes are numbered 1 to 4, with LL added last as 4 rather
    /// than placed next to L.
    /// </summary>
    public enum DISPLAY_BANNER_SIZE {
        NONE            = 0,
        L               = 1,
        M               = 2,
        S               = 3,
        LL              = 4,
    }

    /// <summary>
    /// NONE (0) means no banner type, and the four currency-like types follow as 1 to 4.
    /// </summary>
    public enum DISPLAY_BANNER_TYPE {
        NONE            = 0,
        D_STONE         = 1,
        P_STONE         = 2,
        CRYSTAL_RED     = 3,
        CRYSTAL_BLUE    = 4,
    }

	public enum DISPLAY_MSG {
		NONE	= 0,
		TYPE_1	= 1,
		TYPE_2	= 2,
		TYPE_3	= 3,
		TYPE_4	= 4,
	}

	/// <summary>
	/// GachaTopCategory is a plain int, and only the values 1 and 2 match a member of this enum
	/// when cast.
	/// </summary>
	public enum CATEGORY_TYPE {
		GACHA		= 1,
		BLACK_MARKET	= 2,
	}
	public const int GACHA_TOP_ID_RARE		=  1;
	public const int GACHA_TOP_ID_AVATAR	=  2;
	public const int GACHA_TOP_ID_SR10	    =  3;
	public const int GACHA_TOP_ID_AVALON	=  4;
	public const int GACHA_TOP_ID_OMEGA72	=  5;
	public const int GACHA_TOP_ID_RAID	=  6;
	public const int GACHA_TOP_ID_LIMIT_LIGHT =  9;
	public const int GACHA_TOP_ID_LIMIT_DARK =  10;
	public const int GACHA_TOP_ID_TYPE_SHOT =  11;
	public const int GACHA_TOP_ID_SR =  12;
	public const int GACHA_TOP_ID_STEP_UP_SSR =  13;
	public const int GACHA_TOP_ID_SSR_TICKET =  14;
	public const int GACHA_TOP_ID_DREAM =  15;
	public const int GACHA_TOP_ID_MIXER =  16;
	public const int GACHA_TOP_ID_STEP_UP_SR =  17;

	public int GachaTopId;
	public int GachaTopCategory;
	public string GachaTopName;
	public string GachaTopDetail;
	public int Version;
	public int DisplayData1;
	public int DisplayData2;
	public int DisplayData3;
	/// <summary>
	/// DisplayData4 is the only string display slot; the others are ints.
	/// </summary>
	public string DisplayData4;
	public int DisplayData5;
}
