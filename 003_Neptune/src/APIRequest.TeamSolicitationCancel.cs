using System;
using System.Collections.Generic;
using Galvitia;

/// <summary>
/// API要求 [ギルド招待キャンセル]
/// </summary>
public class APIRequestTeamSolicitationCancel : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0025"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return null; } }

    /// <summary>
    /// Sent as parallel lists; the request carries no response body to parse.
    /// </summary>
    public List<int> teamId;  // teamId - ギルドID
    public List<int> targetUserId;  // targetUserId - 対象ユーザID
    public int check;  // check - 編成確認フラグ

}
