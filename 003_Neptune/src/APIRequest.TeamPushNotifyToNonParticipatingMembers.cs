using System;
using Galvitia;

/// <summary>
/// APIリクエスト [ギルド対戦待機][ギルド遠征待機] 『未参戦者に参戦確認』プッシュ通知送信
/// </summary>
public class APIRequestTeamPushNotifyToNonParticipatingMembers: APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0120"; } }
    /// <summary>
    /// レスポンスのデータ型
    /// </summary>
    public override Type responseType { get { return null; } }

    /// <summary>
    /// Targets only members not yet participating; the server decides who that is.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    public string comment;  // comment - プッシュ通知文言
    /// <summary>
    /// Passed through unchanged, as in the all-members variant.
    /// </summary>
    public int check;  // check - 入出撃状況確認フラグ

}
