using System;
using System.Collections.Generic;
using Galvitia;

/// <summary>
/// APIリクエスト [ギルド対戦待機][ギルド遠征待機] プッシュ通知送信
/// </summary>
public class APIRequestTeamPushNotify: APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0115"; } }
    /// <summary>
    /// レスポンスのデータ型
    /// </summary>
    public override Type responseType { get { return null; } }

    /// <summary>
    /// Only the users listed in targetUserIds receive the push text.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    /// <summary>
    /// Declared as object items so the JSON writer emits a plain array; fill it with int user IDs.
    /// </summary>
    public List<object> targetUserIds;  // targetUserIds - Int配列
    public string comment;  // comment - プッシュ通知文言

}
