/*
 * Serializable reward row linking a stage to an asset category, asset value and count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonStageClearRewardData : response_BASE
{
	public int FullmoonStageClearRewardId;
	public int FullmoonId;
	public int FullmoonStageId;
	public int AssetCategoryId;
	public int AssetValue;
	public int AssetNum;
}
