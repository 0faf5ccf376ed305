using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザー掲示板書込
/// </summary>
public class APIRequestUserBbsWrite : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "020102"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return null; } }

    /// <summary>
    /// messageType uses the same values as the board list request, 0 or 10.
    /// </summary>
    public int targetUserId;    // targetUserId - 対象ユーザーID
    public int messageType; // messageType - メッセージタイプ
    public string comment;  // comment - 本文
}
