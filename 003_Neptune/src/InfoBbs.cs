/*
 * Holds the user message-board data returned by the API. uUserBbs carries received and sent lists
 * of uUserBbsData, and uUserBbsDelete carries the number of deleted messages. Each container's
 * PostProc stores the whole response object on masterDataManager.Instance, replacing whichever one
 * was stored there before, so later readers see the latest response.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ユーザ掲示板送受信情報
/// </summary>
public class uUserBbs : APIResponseBase
{
	public List<uUserBbsData> receiveList;
	public List<uUserBbsData> sendList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserBbs = this;
	}
}

/// <summary>
/// ユーザ掲示板コメントデータ
/// </summary>
[Serializable]
public class uUserBbsData : APIResponseBase
{
	public int userBbsId;                   // ユーザ掲示板ID
	public int userId;					    // ユーザID
	public int targetUserId;                // 送信相手のユーザID
	public int messageType;                 // メッセージ種別ID

	public string comment;                  // ユーザコメント
	public string createTime;               // コメント送信日時

	public string nickname;                 // ニックネーム
	public int jobAvatarId;                 // アバター画像ID
	public int level;                       // ユーザレベル

	public int isFriend;       	            // フレンド情報
	public int isTeamMember;     	        // チーム所属フラグ

	public int btRank;						// バトルリーグランク

	public string teamName;					// チーム名
	public int totalStatus;					// 全ステータス値

	public leaderEquipmentData leaderEquipment;

	/// <summary>
	/// Returns whatever the inherited Clone produces, cast back to uUserBbsData so callers need no
	/// cast of their own.
	/// </summary>
	public uUserBbsData Copy()
	{
		return (uUserBbsData)this.Clone();
	}

	public int isNew; // NEW
}

/// <summary>
/// ユーザ掲示板削除データ
/// </summary>
public class uUserBbsDelete : APIResponseBase
{
	/// <summary>
	/// 削除したメッセージ数
	/// </summary>
	public int deleteCnt									{get;set;}

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserBbsDelete = this;
	}
}
