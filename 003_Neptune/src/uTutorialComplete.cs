using UnityEngine;
using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チュートリアル報酬
/// </summary>
public class uTutorialComplete : APIResponseBase
{
	/// <summary> アセット情報 </summary>
	// -> CurrentHomePageData.tutorialClearReward
	public List<TutorialAssetInfo> tutorialClearReward = null;
	
	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Replaces the cached tutorial reward.
		masterDataManager.Instance.TutorialComplete = this;
	}
}

public class TutorialAssetInfo : APIResponseBase
{
	/// <summary>
	/// Reward category, with assetValue as the item and assetNum as the amount.
	/// </summary>
	public masterDataManager.eAssetCategory assetCategoryId;
	/// <summary> 値 </summary>
	public int assetValue = 0;
	/// <summary> 数 </summary>
	public int assetNum = 0;
}


public class uTutorialFriend : APIResponseBase
{
	/// <summary>
	/// Result stored for the tutorial friend step.
	/// </summary>
	public bool result = false;
	/// <summary>
	///  アプリ内データを更新（上書き）
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.TutorialFriend = this;
	}
}
