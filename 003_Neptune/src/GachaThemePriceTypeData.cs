/*
 * Serializable price option for a gacha theme. It pairs a price type and an asset kind with a
 * price, item id, version and delete flag.
 */
using System;
using UnityEngine;


[System.Serializable]
public class GachaThemePriceTypeData : response_BASE
{

	/// <summary>
	/// STAR_PIECE and NORMAL both equal 2, so the two names compare equal.
	/// </summary>
	public enum PRICE_TYPE {
		ITEM = 1,	//	アイテム
		STAR_PIECE = 2,		//	ピース
		NORMAL = 2,			//	通常
	}

	public enum ASSET_VALUE {
		ITEM = 0,
		RED_CRYSTAL = 1,
		BLUE_CRYSTAL =2,
		/// <summary>
		/// KPT takes the value 3 implicitly, following BLUE_CRYSTAL.
		/// </summary>
		KPT,
	}

	public int GachaThemePriceTypeId;
	public int GachaThemeId;
	public PRICE_TYPE PriceType;
	public ASSET_VALUE AssetValue;
	public int Price;
	public int ItemId;
	public int Version;
	public int DeleteFlg;
}
