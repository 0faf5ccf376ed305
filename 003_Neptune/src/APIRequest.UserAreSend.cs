using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザーあいさつ送信
/// </summary>
public class APIRequestUserAreSend : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "020401"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return null; } }

    /// <summary>
    /// Sends a greeting to this user; no response body.
    /// </summary>
    public int targetUserId;    // targetUserId - 対象ユーザーID

}
