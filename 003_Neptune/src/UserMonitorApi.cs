/*
 * Monitor response whose PostProc stores it in masterDataManager. Reward entries keep raw asset
 * fields, and their helpers cast assetCategoryId to masterDataManager.eAssetCategory. They pass it
 * to AssetSupport with assetValue, plus assetNum for the name with count, to get the display name,
 * the name with count, or the description.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
#region 実際にDLするデータ構造
public class uUserMonitor : APIResponseBase{

	public int monitoringFlg;
	/// <summary>
	/// Despite its name, this field holds a single uUserMonitorData, which carries the monitorId
	/// and the actual list of reward entries.
	/// </summary>
	public uUserMonitorData rewardList;

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserMonitor = this;
    }
}

public class uUserMonitorData : APIResponseBase{
	
	public int monitorId;
	public List<uUserMonitorRewardData> rewardList;
}

public class uUserMonitorRewardData : APIResponseBase{
	public int extendRewardId;
	public string primaryKey;
	public int primaryId;
	public string prizeMessage;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;

	public string GetRewardName()
	{
		// Only category and value are passed here, so the count is not included;
		// GetRewardNameWithNum adds assetNum.
		return AssetSupport.GetRewardName ((masterDataManager.eAssetCategory)this.assetCategoryId, this.assetValue);
	}
	public string GetRewardNameWithNum()
	{
		return AssetSupport.GetAssetNameAndNum ((masterDataManager.eAssetCategory)this.assetCategoryId, this.assetValue, this.assetNum);
	}
	public string GetRewardDescription()
	{
		return AssetSupport.GetAssetDescription((masterDataManager.eAssetCategory)this.assetCategoryId, this.assetValue);
	}
}

#endregion
