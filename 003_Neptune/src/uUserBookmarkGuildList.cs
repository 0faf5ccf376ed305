/*
 * Holds the user's bookmarked teams as uTeamRecruitData with their limit; PostProc stores the
 * response on masterDataManager.Instance.UserBookmarkGuildList.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザブックマーク情報
/// </summary>
public class uUserBookmarkGuildList : APIResponseBase
{
	// ブックマーク上限数
	public int bookMarkLimit = 0;
	// ブックマークリスト
	public List<uTeamRecruitData> bookMarkList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserBookmarkGuildList = this;
	}
}
