/*
 * Serializable row naming an object path and type for a gacha theme, with six string values and a
 * delete flag.
 */
using UnityEngine;

[System.Serializable]
public class GachaLocalOpData : response_BASE
{
	public enum OBJECT_TYPE {
		NONE = 0,
		TEXTURE,
		LABEL,
		TOGGLE,
		AVATAR_ID,
		CARD_ID,
		TEXT_MESH,

		MAX
	}

	public int GachaThemeId;
	public string ObjectPath;
	/// <summary>
	/// Stores an OBJECT_TYPE as an int. TEXTURE starts at 1, TEXT_MESH is 6 and MAX is 7.
	/// </summary>
	public int ObjectType;
	public string ObjectValue1;
	public string ObjectValue2;
	public string ObjectValue3;
	public string ObjectValue4;
	public string ObjectValue5;
	public string ObjectValue6;
	public int DeleteFlg;
}
