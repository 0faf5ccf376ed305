using System;
using System.Collections.Generic;

/// <summary>
/// 掲示板の新着コメント一覧取得
/// </summary>
[Serializable]
public class uCommunityBbsNewCommentList : APIResponseBase
{
	public List<uCommunityBbsNewComment> newCommentList;

	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserCommunityBbsNewCommentList = this;
	}

}

/// <summary>
/// The audit fields mirror the stored row; a nonzero deleteFlg marks a deleted comment and
/// deleteTime holds its time.
/// </summary>
public class uCommunityBbsNewComment : APIResponseBase
{
	/// <summary>
	/// コメントID
	/// </summary>
	public int communityBbsCommentId;
	/// <summary>
	/// 親スレッドID
	/// </summary>
	public int communityBbsThreadId;
	/// <summary>
	/// 返信数
	/// </summary>
	public int communityBbsResId;
	/// <summary>
	/// ユーザーID
	/// </summary>
	public int userId;
	/// <summary>
	/// メッセージ種類
	/// </summary>
	public int messageType;
	/// <summary>
	/// コメント
	/// </summary>
	public string comment;
	/// <summary>
	/// 作成日時
	/// </summary>
	public string createTime;
	public int createUserId;
	public string createActivityId;
	public string updateTime;
	public int updateUserId;
	public string updateActivityId;
	public string deleteTime;
	public int deleteUserId;
	public int deleteFlg;

	public uCommunityBbsInfoUserData userData;
	/// <summary>
	/// The parent thread is attached so a new comment can be shown with its thread name.
	/// </summary>
	public uCommunityBbsInfoThreadData threadData;

}
