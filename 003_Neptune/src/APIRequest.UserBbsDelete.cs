using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザー掲示板削除
/// </summary>
public class APIRequestUserBbsDelete : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "020103"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uUserBbsDelete); } }

    /// <summary>
    /// ユーザー掲示板ID
    /// </summary>
    public int userBbsId;   // userBbsId - ユーザー掲示板ID

}
