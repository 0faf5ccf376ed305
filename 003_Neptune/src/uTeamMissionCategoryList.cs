using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チームミッションカテゴリ一括取得
/// </summary>
public class uTeamMissionCategoryList : APIResponseBase
{
	/// <summary>
	///  登録情報
	/// </summary>
	public List<uTeamMissionCategoryListData> categoryList = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Overwrites the cached category list.
		masterDataManager.Instance.TeamMissionCategoryList = this;
	}
}

/// <summary>
/// チームミッションカテゴリ一括取得
/// </summary>
public class uTeamMissionCategoryListData : APIResponseBase
{
	/// <summary>
	///  チームミッションカテゴリID
	/// </summary>
	public int teamMissionCategoryId = 0;

	/// <summary>
	///  カテゴリ名
	/// </summary>
	public string categoryName = "";
	
	/// <summary>
	/// 概要
	/// </summary>
	public string description = "";
}
