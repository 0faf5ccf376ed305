using System.Collections.Generic;

/// <summary>
/// メタルラッシュクエストランキング応答クラス.
/// </summary>
public class uMetalRushRankingList : APIResponseBase
{
	/// <summary>
	/// メタルラッシュクエストランキングリスト.
	/// </summary>
	public List<uMetalRushRankingData> ranking;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous ranking list.
		masterDataManager.Instance.MetalRushRankingList = this;
	}
}
