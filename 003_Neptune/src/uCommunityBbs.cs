/// <summary>
/// 掲示板一覧取得
/// </summary>
public class uCommunityBbs : APIResponseBase
{
	/// <summary>
	/// 親スレッドID
	/// </summary>
	public int communityBbsThreadId;
	/// <summary>
	/// 板ID
	/// </summary>
	public int communityBbsId;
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
	/// 板名称
	/// </summary>
	public string communityBbsName;
	/// <summary>
	/// 板コメント
	/// </summary>
	public string communityBbsComment;
	/// <summary>
	/// カテゴリ 1:募集掲示板
	/// </summary>
	public int communityBbsCategory;        //APIでの戻り値には無かったがAPIからコメント取得の場合に出力なる
	/// <summary>
	/// 最新スレッドのコメント
	/// </summary>
	public uCommunityBbsComment comment;

	//募集掲示板かどうか
	public bool IsOfferThread
	{
		// True only for category 1, guild member recruitment; 0 and any other value give false.
		get
		{
			return communityBbsCategory == (int)uCommunityBbsInfoThreadData.eBbsCategory.GUILD_MEMBER_RECRUIT;
		}
	}
}


/// <summary>
/// Latest comment shown in a board list entry; unlike uCommunityBbsInfoComment it has no team data
/// or category.
/// </summary>
public class uCommunityBbsComment : APIResponseBase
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
	/// Poster's nickname and job data for display beside the comment.
	/// </summary>
	public uCommunityBbsInfoUserData userData;

}
