/*
 * Receives the board thread list and caches this response on the manager singleton after the call.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 掲示板一覧取得
/// </summary>
[Serializable]
public class uCommunityBbsList : APIResponseBase
{
	public List<uCommunityBbs> threadList;

	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserCommunityBbsList = this;
	}

}
