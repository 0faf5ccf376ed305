using System.Collections.Generic;

/// <summary>
/// ユーザージョブ情報応答結果クラス.
/// </summary>
public class uJobList : APIResponseBase
{
	/// <summary>
	/// ユーザージョブ情報.
	/// </summary>
	public List<uJobListData> userJobList{ get; set; }

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// The list must be stored first, because RefreshJobData runs afterwards and the job data
		// it rebuilds should reflect this list.
		masterDataManager.Instance.UserJobList = this;
		masterDataManager.Instance.RefreshJobData();
	}
}
