/*
 * Holds bookmarked users as uFriendListData with their limit; PostProc stores the response on
 * masterDataManager before calling SocialEventManager.ExecuteSocialDataChange, so that call
 * already sees the new list.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザブックマーク情報
/// </summary>
public class uUserBookmarkList : APIResponseBase
{
	// ブックマーク上限数
	public int bookMarkLimit = 0;
	// ブックマークリスト
	public List<uFriendListData> bookMarkList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserBookmarkList = this;

		SocialEventManager.ExecuteSocialDataChange();
	}
}
