using System.Collections.Generic;

/// <summary>
/// ユーザージョブ状況情報応答結果クラス.
/// </summary>
public class uJobStatusList : APIResponseBase
{
	/// <summary>
	/// ユーザークラス状況情報リスト.
	/// </summary>
	public List<uJobStatusListData> jobList{ get; set; }

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous status list.
		masterDataManager.Instance.UserJobStatusList = this;
	}
}
