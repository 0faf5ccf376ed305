using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ユーザー個別応募情報詳細]
/// </summary>
public class APIRequestTeamUserRecruit : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0012"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamUserRecruit); } }

    /// <summary>
    /// User whose individual application details come back as uTeamUserRecruit.
    /// </summary>
    public int targetUserId;  // targetUserId - 対象ユーザID

}
