using System.Collections.Generic;

/// <summary>
/// メタルラッシュクエストランキング応答クラス.
/// </summary>
public class uMetalRushRankingDataList : APIResponseBase
{
	/// <summary>
	/// メタルラッシュランキングクエストリスト.
	/// </summary>
	public List<uMetalRushRankingData> ranking;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Uses the same row type as uMetalRushRankingList but is stored in a separate slot.
		masterDataManager.Instance.MetalRushRankingDataList = this;
	}
}
