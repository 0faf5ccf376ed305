using System.Collections.Generic;

/// <summary>
/// ミッション報酬情報一覧応答クラス.
/// </summary>
public class uMissionRewardList : APIResponseBase
{
	/// <summary>
	/// ミッション報酬リスト.
	/// </summary>
	public List<uRewardListData> rewardList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous reward list.
		masterDataManager.Instance.UserMissionRewardList = this;
	}
}
