using System.Collections.Generic;

/// <summary>
/// 通常ミッション情報一覧応答クラス.
/// </summary>
public class uMissionNormalList : APIResponseBase
{
	/// <summary>
	/// 通常ミッションカテゴリリスト.
	/// </summary>
	public List<uMissionNormalListData> categoryList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous category list.
		masterDataManager.Instance.UserMissionNormalList = this;
	}
}
