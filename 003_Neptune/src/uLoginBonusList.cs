using System.Collections.Generic;

/// <summary>
/// 累積ボーナス一覧応答クラス.
/// </summary>
public class uLoginBonusList : APIResponseBase
{
	/// <summary>
	/// 累積ボーナス一覧.
	/// </summary>
	public List<uLoginBonusListData> groupList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the stored bonus groups.
		masterDataManager.Instance.LoginBonusList = this;
	}
}
