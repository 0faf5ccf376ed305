using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チーム掲示板
/// </summary>
public class uTeamBbs : APIResponseBase
{
	// 現在ページ
	public int page = 0;
	// 最大ページ
	public int maxPage = 1;
	// チーム掲示板の投稿が存在しないときは、0
	public int lastTeamBbsId = 0;
	/// <summary>
	/// Stays null when the board has no posts; lastTeamBbsId is 0 in that case.
	/// </summary>
	public List<uTeamBbsData> teamBbsData = null;
	
	public override void DumpLog() {
		base.DumpLog();
	}
}

/// <summary>
/// チーム掲示板データ
/// </summary>
public class uTeamBbsData : APIResponseBase
{
	/// <summary>
	/// ID
	/// </summary>
	public int teamBbsId = 0;
	/// <summary>
	///対象者ID
	/// </summary>
	public int targetTeamId = 0;
	/// <summary>
	/// ユーザーのID
	/// </summary>
	public int userId = 0;
	/// <summary>
	/// 投稿タイプ
	/// 1(ゲストユーザーが投稿)
	/// 2(チームメンバーが投稿)
	/// </summary>
	public int messageType = 0;
	/// <summary>
	/// メッセージ(最大100文字)
	/// </summary>
	public string comment = "";
	/// <summary>
	/// 最終投稿時間
	/// </summary>
	public string createTime = "";
	/// <summary>
	/// Poster profile, and it can be null, so callers must check before reading it.
	/// </summary>
	public uUserStatusData userData = null;
}
