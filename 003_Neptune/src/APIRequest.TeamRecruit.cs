using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
///  API要求 [ギルド募集内容詳細]
/// </summary>
public class APIRequestTeamRecruit : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0026"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamRecruit); } }

    /// <summary>
    /// Guild whose recruiting details are returned as uTeamRecruit.
    /// </summary>
    public int teamId;  // teamId - ギルドID

}
