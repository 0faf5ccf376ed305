/*
 * Master data row that names the skeleton file of one avatar id.
 */
using UnityEngine;
using System;

/// <summary>
/// アバターのスケルトン情報
/// </summary>
[Serializable]
public class AvatarSkeletonData : response_BASE
{
	public int AvatarId;
	public string Filename;
}
