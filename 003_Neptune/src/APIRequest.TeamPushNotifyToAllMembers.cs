using System;
using Galvitia;

/// <summary>
/// APIリクエスト [ギルド対戦待機][ギルド遠征待機] 『全員に参戦確認』プッシュ通知送信
/// </summary>
public class APIRequestTeamPushNotifyToAllMembers: APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0119"; } }
    /// <summary>
    /// レスポンスのデータ型
    /// </summary>
    public override Type responseType { get { return null; } }

    /// <summary>
    /// Sent to every member of this guild; no response body is parsed.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    public string comment;  // comment - プッシュ通知文言
    /// <summary>
    /// Same check flag as the other guild requests; passed through unchanged.
    /// </summary>
    public int check;  // check - 入出撃状況確認フラグ

}
