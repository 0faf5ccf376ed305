/*
 * Reward row for a LoginBonusId and LoginCount that grants AssetNum of AssetValue, typed by
 * masterDataManager's asset category enum.
 */
using UnityEngine;
using System;

[Serializable]
public class LoginBonusRewardData : response_BASE
{
	public masterDataManager.eAssetCategory		AssetCategoryId;
	public int				AssetValue;
	public int				AssetNum;
	public int				LoginBonusRewardId;
	public int				LoginBonusId;
	public int				LoginCount;
	public int				PickupFlg;
	public int				LoginBonusGroupId;
}
