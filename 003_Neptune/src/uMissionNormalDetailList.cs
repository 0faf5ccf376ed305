using System.Collections.Generic;

/// <summary>
/// 通常ミッション詳細情報応答結果クラス.
/// </summary>
public class uMissionNormalDetailList : APIResponseBase
{
	/// <summary>
	/// 通常ミッション一覧の通常ミッションカテゴリID.
	/// </summary>
	public int normalMissionCategoryId;
	/// <summary>
	/// 通常ミッションリスト.
	/// </summary>
	public List<uMissionNormalDetailListData> missionList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous detail list.
		masterDataManager.Instance.UserMissionNormalDetailList = this;
	}
}
