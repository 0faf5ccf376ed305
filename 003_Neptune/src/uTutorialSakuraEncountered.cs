using UnityEngine;
using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// 当日データ
/// </summary>
public class uTutorialSakuraEncountered : APIResponseBase
{
	/// <summary> 招待中フラグ 0:招待中ではない、1:招待中 </summary>
	public int invitedFlg = 0;
	/// <summary>
	/// A wrapper that holds the list inside its own rewardList, so the list is read through two
	/// levels.
	/// </summary>
	public uTutorialSakuraEncounteredReward rewardList = null;
	/// <summary>
	/// アプリ内データを更新（上書き）
	/// </summary>
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserTutorialSakuraEncountered = this;
	}
}


/// <summary>
/// 当日受取報酬
/// </summary>
public class uTutorialSakuraEncounteredReward : APIResponseBase
{
	/// <summary>
	/// May be null when the server sends no rewards.
	/// </summary>
	public List<uTutorialSakuraEncounteredRewardData> rewardList = null;
}
