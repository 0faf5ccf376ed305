/*
 * A serializable row tying an avatar id to a sound-effect kind and file name.
 */
using UnityEngine;
using System;

/// <summary>
/// 戦闘中SEマスター
/// </summary>
[Serializable]
public class BattleSEData : response_BASE
{
	public int AvatarId;
	public string Kindname;
	public string Filename;
}
