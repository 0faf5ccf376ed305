/*
 * Serializable row listing up to five discharge entries for a gacha theme, each spread over five
 * flat fields: name, rate, rare, kira and avatar. GetCntxList turns them into
 * GachaLocalDischargeCntx objects in slot order and stops at the first slot whose name is the
 * string "0". GachaLocalDischargeCntx keeps the values, with kira and avatar cast to enums where
 * -1 means ignore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GachaLocalDischargeData : response_BASE
{
	public int GachaThemeId;
	public int GachaTypeId;
	public string GachaTitle;
	public string Data1Name;
	/// <summary>
	/// Rates stay strings, and GachaLocalDischargeCntx copies them as text without parsing.
	/// </summary>
	public string Data1Rate;
	public int Data1Rare;
	public int Data1Kira;
	public int Data1Avatar;
	public string Data2Name;
	public string Data2Rate;
	public int Data2Rare;
	public int Data2Kira;
	public int Data2Avatar;
	public string Data3Name;
	public string Data3Rate;
	public int Data3Rare;
	public int Data3Kira;
	public int Data3Avatar;
	public string Data4Name;
	public string Data4Rate;
	public int Data4Rare;
	public int Data4Kira;
	public int Data4Avatar;
	public string Data5Name;
	public string Data5Rate;
	public int Data5Rare;
	public int Data5Kira;
	public int Data5Avatar;


	/// <summary>
	/// Slots after the first "0" name are dropped even if filled. With Data1Name "A", Data2Name "B"
	/// and Data3Name "0", the result has two entries and slots 4 and 5 are never read. A null name
	/// is not "0", so it still gets an entry.
	/// </summary>
	public List<GachaLocalDischargeCntx> GetCntxList(){
		List<GachaLocalDischargeCntx> ret = new List<GachaLocalDischargeCntx>();

		// A "0" in slot 1 yields an empty list, not null.
		if (Data1Name == "0") {
			return ret;
		}
		ret.Add(new GachaLocalDischargeCntx(Data1Name,Data1Rate,Data1Rare,Data1Kira,Data1Avatar));

		if (Data2Name == "0") {
			return ret;
		}
		ret.Add(new GachaLocalDischargeCntx(Data2Name,Data2Rate,Data2Rare,Data2Kira,Data2Avatar));

		if (Data3Name == "0") {
			return ret;
		}
		ret.Add(new GachaLocalDischargeCntx(Data3Name,Data3Rate,Data3Rare,Data3Kira,Data3Avatar));

		if (Data4Name == "0") {
			return ret;
		}
		ret.Add(new GachaLocalDischargeCntx(Data4Name,Data4Rate,Data4Rare,Data4Kira,Data4Avatar));

		if (Data5Name == "0") {
			return ret;
		}
		ret.Add(new GachaLocalDischargeCntx(Data5Name,Data5Rate,Data5Rare,Data5Kira,Data5Avatar));

		return ret;
	}
}

public class GachaLocalDischargeCntx{
	public enum KIRA{
		IGNORE		= -1,
		NO_KIRA		=  0,
		ONLY_KIRA	=  1,
	}
	public enum AVATAR{
		IGNORE		= -1,
		NO_AVATAR	=  0,
		ONLY_AVATAR	=  1,
	}
	public string name;
	public string rate;
	public int rare;
	public KIRA kira;
	public AVATAR avatar;

	/// <summary>
	/// The int-to-enum casts are unchecked, so a kira or avatar of 2 is stored as an unnamed enum
	/// value rather than rejected.
	/// </summary>
	public GachaLocalDischargeCntx(string name,string rate,int rare,int kira,int avatar){
		this.name = name;
		this.rate = rate;
		this.rare = rare;
		this.kira = (KIRA)kira;
		this.avatar = (AVATAR)avatar;
	}
}
