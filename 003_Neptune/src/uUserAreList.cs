/*
 * Holds greeting messages exchanged between users. uUserAreList carries received and sent lists of
 * uUserAreData, and its PostProc stores the whole response on
 * masterDataManager.Instance.UserAreList, replacing any earlier one. uUserAreData has no logic of
 * its own, only the message fields and the sender's profile fields.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザあいさつメッセージ送受信情報
/// </summary>
public class uUserAreList : APIResponseBase
{
	public List<uUserAreData> receiveList;
	public List<uUserAreData> sendList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserAreList = this;
	}
}

/// <summary>
/// ユーザあいさつデータ
/// </summary>
public class uUserAreData : APIResponseBase
{
	public int userGreetId;                 // ユーザ間メッセージID
	public int userId;						// ユーザID
	public int targetUserId;                // 送信相手のユーザID
	public string createTime;               // コメント送信日時
	public string nickname;                 // ニックネーム
	public int level;                       // ユーザレベル
	public int totalStatus;                 // 全ステータス値
	public int jobAvatarId;                 // アバター画像ID
	public int btRank;						// バトルリーグランク
}
