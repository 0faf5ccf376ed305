/*
 * Serializable row pairing a gacha theme id with a top avatar id and a version.
 */
using UnityEngine;

[System.Serializable]
public class GachaLocalAvalonInfoData : response_BASE
{
	public int GachaThemeId;
	public int TopAvatarId;
	public int Version;
}
