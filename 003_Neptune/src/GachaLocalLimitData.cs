/*
 * Serializable layout and effect settings for a gacha theme at a bonus level. The X and Y offsets
 * are stored as strings and turned into Vector3 positions on request, with z fixed at 0.
 * StringToFloat is the shared parser: it tries a float first, then an int, and falls back to 0.
 */
using System;
using UnityEngine;


[System.Serializable]
public class GachaLocalLimitData : response_BASE
{
	public const int SIZE_S		= 144;
	public const int SIZE_M		= 174;
	public const int SIZE_L		= 200;
	public const int BLOCK_W	= 50;

	public int GachaThemeId;
	public int BonusLevel;
	public int SizeType;
	public int Line;
	public int Block;
	public int ShowGetNum;
	public string GetNumOffsetX;
	public string GetNumOffsetY;
	public int EffectType;
	public string EffectOffsetX;
	public string EffectOffsetY;
    public string AssetbundlePath;
	public int DisplayData1;
	public int DisplayData2;

	public Vector3 GetNumOffsetPosition() {
		return new Vector3 (StringToFloat(GetNumOffsetX),
		                    StringToFloat(GetNumOffsetY), 0f );
	}

	public Vector3 EffectOffsetPosition() {
		return new Vector3 (StringToFloat(EffectOffsetX),
		                    StringToFloat(EffectOffsetY), 0f );
	}

	/// <summary>
	/// Null, empty or unparsable text gives 0f and nothing throws. For example, "12.5" gives 12.5
	/// and "abc" gives 0f.
	/// </summary>
	private float StringToFloat(string str)
	{
		float value = 0f;
		int ivalue = 0;

		if (float.TryParse (str, out value)) {
			return value;
		} else if (int.TryParse (str, out ivalue)) {
			return ivalue;
		} else {
			return 0f;
		}
	}
}
