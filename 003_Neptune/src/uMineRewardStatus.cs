using System;
using System.Collections.Generic;

/// <summary>
/// 連続訪問報酬ステータスクラス
/// </summary>
[Serializable]
public class uMineRewardStatus : APIResponseBase
{

	/// <summary>
	/// 連続訪問報酬ステータスリスト.
	/// </summary>
	public List<uMineRewardItemData> rewardList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous reward status.
		masterDataManager.Instance.MineRewardStatus = this;
	}
}

/// <summary>
/// 連続訪問報酬クエスト報酬クラス
/// </summary>
public class uMineRewardItemData : APIResponseBase
{
	/// <summary>
	/// 　連続訪問日数 ("欠片/2015-06-06")
	/// </summary>
	public string day;

	/// <summary>
	/// 報酬
	/// </summary>
	public int assetValue;
	/// <summary>
	/// 連続訪問報酬受け取り済み数.
	/// </summary>
	public int num;
	/// <summary>
	/// 連続訪問報酬配布数.
	/// </summary>
	public int numMax;

}
