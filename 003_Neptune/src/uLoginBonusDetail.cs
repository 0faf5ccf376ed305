using System.Collections.Generic;

/// <summary>
/// Detail of login bonus rewards.
/// </summary>
public class uLoginBonusDetail : APIResponseBase
{
	/// <summary>
	/// 累積ボーナス詳細.
	/// </summary>
	public List<uLoginBonusDetailData> rewardList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous detail.
		masterDataManager.Instance.LoginBonusDetail = this;
	}
}
