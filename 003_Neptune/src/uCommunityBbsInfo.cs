using System;
using System.Collections.Generic;

//掲示板情報
[Serializable]
public class uCommunityBbsInfo : APIResponseBase
{
	/// <summary>
	/// One page of a thread: its header data plus that page's comments.
	/// </summary>
	public uCommunityBbsInfoViewData threadViewData;

	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserCommunityBbsInfo= this;
	}
}

//スレッド表示データ
public class uCommunityBbsInfoViewData : APIResponseBase
{
	/// <summary>
	/// ページ番号
	/// </summary>
	public int page;
	/// <summary>
	/// 最大ページ番号
	/// </summary>
    public int maxPage;
    /// <summary>
    /// スレッド情報
    /// </summary>
    public uCommunityBbsInfoThreadData threadData;

	/// <summary>
	/// コメント一覧
	/// </summary>
	public List<uCommunityBbsInfoComment> commentList;

}

//スレッド情報
public class uCommunityBbsInfoThreadData : APIResponseBase
{
	/// <summary>
	/// 板ID
	/// </summary>
	public string communityBbsId;
	/// <summary>
	/// 板カテゴリID
	/// </summary>
	public int communityBbsCategory;
	/// <summary>
	/// スレッド名
	/// </summary>
    public string communityBbsName;
	/// <summary>
	/// スレッド本文
	/// </summary>
	public string communityBbsComment;
	/// <summary>
	/// スレッドID
	/// </summary>
	public string communityBbsThreadId;
	/// <summary>
	/// スレッド数
	/// </summary>
	public int threadNum;
	/// <summary>
	/// 返信数
	/// </summary>
	public int communityBbsResId;
	/// <summary>
	/// 更新時間
	/// </summary>
    public string updateTime;

	/// <summary>
	/// Values compared by IsOfferThread and IsOfferThreadComment through an int cast of the raw
	/// category.
	/// </summary>
	public enum eBbsCategory : int
	{
		NONE = 0,//未設定
		GUILD_MEMBER_RECRUIT = 1,//ギルドメンバー募集掲示板
	}

}

//スレッドコメント情報
public class uCommunityBbsInfoComment : APIResponseBase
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
	/// <summary>
	/// ユーザーデータ
	/// </summary>
	public uCommunityBbsInfoUserData userData;
	/// <summary>
	/// チームデータ
	/// </summary>
	public uCommunityBbsInfoTeamData teamData;
	//カテゴリ	CommunityBbsCommentトリガー仕様追加対応
	public int communityBbsCategory;

	//募集スレッドのコメントかどうか
	public bool IsOfferThreadComment
	{
		get
		{
			// Same category test as uCommunityBbs.IsOfferThread, applied to a single comment.
			return communityBbsCategory == (int)uCommunityBbsInfoThreadData.eBbsCategory.GUILD_MEMBER_RECRUIT;
		}
	}

	/// <summary>
	/// メッセージ種類 (messageType)
	/// </summary>
	public enum MESSAGE_TYPE
	{
		TEXT = 1,		// テキスト
		STAMP = 2,		// スタンプ
		ITEM_INFO = 3,	// アイテム情報
	}

	/// <summary>
	/// 投稿種類 (chatFlg)
	/// </summary>
	public enum POST_TYPE
	{
		Eigan = 1,
	}
}

//ユーザーデータ
public class uCommunityBbsInfoUserData : APIResponseBase
{
	/// <summary>
	/// ユーザーID
	/// </summary>
	public int userId;
	/// <summary>
	/// ニックネーム
	/// </summary>
	public string nickname;
	/// <summary>
	/// 職情報一覧データ
	/// </summary>
	public uJobListData jobData;

}

//チームデータ
public class uCommunityBbsInfoTeamData : APIResponseBase
{
	/// <summary>
	/// チームID
	/// </summary>
	public int teamId;
	/// <summary>
	/// チーム名
	/// </summary>
	public string teamName;

}
