using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザーあいさつ一覧
/// </summary>
public class APIRequestUserAreList : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "020402"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uUserAreList); } }

    /// <summary>
    /// User whose greetings are listed.
    /// </summary>
    public int targetUserId;    // targetUserId - 対象ユーザーID

}
