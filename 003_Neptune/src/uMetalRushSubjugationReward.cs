using System.Collections.Generic;

/// <summary>
/// メタルラッシュ討伐報酬応答データクラス
/// </summary>
public class uMetalRushSubjugationReward : APIResponseBase
{
	/// <summary>
	/// 討伐報酬情報リスト.
	/// </summary>
	public List<uMetalRushSubjugationRewardStatus> rewardStatus;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the stored subjugation rewards.
		masterDataManager.Instance.MetalRushSubjugationReward = this;
	}
}
