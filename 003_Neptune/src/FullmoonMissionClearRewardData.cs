/*
 * Serializable reward row linking a mission to an asset category, asset value and count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonMissionClearRewardData : response_BASE
{
	public int FullmoonMissionClearRewardId;
	public int FullmoonId;
	public int FullmoonMissionId;
	public int AssetCategoryId;
	public int AssetValue;
	public int AssetNum;
}
