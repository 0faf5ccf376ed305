/*
 * Serializable row for one gacha theme: id, category, name, description, price settings, start and
 * end times kept as strings, and ten loosely typed DisplayData slots. The nested enums and the
 * THEME_ID_* and CATEGORY_ID_* constants give names to stored integer values. Theme ids and
 * category ids are numbered separately; THEME_ID_RARE is 1 while CATEGORY_ID_RARE is 11.
 * GachaCategory, GachaName and GachaDetail are read-only aliases of CategoryId, Name and
 * Description.
 */
using System;
using UnityEngine;


[System.Serializable]
public class GachaThemeData : response_BASE
{
	public enum DISPLAY_BUTTON_TYPE{
		ALL = 0,
		ONLY_SINGLE = 1,
		ONLY_MULTI = 2,
	}

	public enum DISPLAY_GACHA_TYPE{
		MAIN = 0,
		SPECIAL = 1,
	}

	public enum DISPLAY_SCENE_TYPE{
		GACHA_TOP = 1,
		AVATAR_LIST = 2,
	}

	/// <summary>
	/// The PriceType field uses this enum directly, and only the values 1 and 2 have names.
	/// </summary>
	public enum PRICE_TYPE {
		ITEM = 1,
		STAR_PIECE = 2,
	}

	public const int THEME_ID_RARE		=  1;
	public const int THEME_ID_AVATAR	=  2;
	public const int THEME_ID_SR10	    =  3;
	public const int THEME_ID_AVALON	=  4;
	public const int THEME_ID_OMEGA72	=  5;
	/// <summary>
	/// THEME_ID_RAID and THEME_ID_RAID_SILVER share the value 6. The static readonly fields are
	/// read at run time, so unlike the const ones they cannot appear as switch case labels.
	/// </summary>
	public const int THEME_ID_RAID	=  6;
	public static readonly int THEME_ID_RAID_SILVER	=  6;
	public static readonly int THEME_ID_RAID_GOLD	=  7;
	/// <summary>
	/// No constant here has the value 8; the theme ids go from 7 to 9.
	/// </summary>
	public const int THEME_ID_LIMIT_LIGHT =  9;
	public const int THEME_ID_LIMIT_DARK =  10;
	public const int THEME_ID_TYPE_SHOT =  11;
	public const int THEME_ID_SR =  12;
	public const int THEME_ID_STEP_UP_SSR =  13;
	public const int THEME_ID_SSR_TICKET =  14;
	public const int THEME_ID_DREAM =  15;
	public const int THEME_ID_MIXER =  16;
	public const int THEME_ID_STEP_UP_SR =  17;
	/// <summary>
	/// Category ids are listed in theme order rather than numeric order, and together they cover
	/// every value from 11 through 27.
	/// </summary>
	public const int CATEGORY_ID_RARE	=  11;
	public const int CATEGORY_ID_AVATAR	=  12;
	public const int CATEGORY_ID_SR10   =  15;
	public const int CATEGORY_ID_AVALON	=  13;
	public const int CATEGORY_ID_OMEGA72	=  20;
	public const int CATEGORY_ID_RAID	=  16;
	public const int CATEGORY_ID_LIMIT_LIGHT	=  18;
	public const int CATEGORY_ID_TYPE_SHOT		=  19;
	public const int CATEGORY_ID_SR				=  17;
	public const int CATEGORY_ID_STEP_UP	=  14;
	public const int CATEGORY_ID_SSR_TICKET =  23;
	public const int CATEGORY_ID_DREAM =  24;
	public const int CATEGORY_ID_MIXER =  22;
	public const int CATEGORY_ID_ATTRIBUTE =  21;
	public const int CATEGORY_ID_BONUS	=  25;
	public const int CATEGORY_ID_SHEET	=  26;
	public const int CATEGORY_ID_THOUSAND	=  27;


	public int GachaThemeId;
	public int CategoryId;
	public string Name;
	public string Description;
	public int Version;
	public PRICE_TYPE PriceType;
	public int Price;
	public int ItemId;
	public string StartDateTime;
	public string EndDateTime;
	public int DisplayData1;
	public int DisplayData2;
	public int DisplayData3;
	public int DisplayData4;
	public string DisplayData5;
	public string DisplayData6;
	public int DisplayData7;
	public int DisplayData8;
	public int DisplayData9;
	public string DisplayData10;

	/// <summary>
	/// Holds "0" as a string, not the int 0, so it can only be compared with string fields.
	/// </summary>
	public const string OP_NONE = "0";

	public int GachaCategory{
		get{
			return CategoryId;
		}
	}

	public string GachaName{
		get{
			return Name;
		}
	}

	public string GachaDetail{
		get{
			return Description;
		}
	}
}
