using System.Collections.Generic;

/// <summary>
/// ギルド経験値倍加　キャンペーン受取可能報酬取得結果
/// </summary>
public class APIResponseCampaignJExp : APIResponseBase {
	/// <summary>職業コードごとの達成度の配列</summary>
	public List<JobPerData> jobPerList;

	/// <summary>
	/// Caches the per-job rates for later lookup.
	/// </summary>
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.CampaignJExp = this;
	}
}

/// <summary>
/// 職業別の経験値獲得倍率
/// </summary>
public class JobPerData : APIResponseBase {
	/// <summary>職業コード</summary>
	public int jobId;

	/// <summary>gvgの割合(%)</summary>
	public int gvgPer;

	/// <summary>pvpの割合(%)</summary>
	public int pvpPer;

	/// <summary>raidの割合(%)</summary>
	public int raidPer;
}
