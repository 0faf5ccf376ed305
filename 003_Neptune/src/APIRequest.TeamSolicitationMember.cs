using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [未加入者一覧]
/// </summary>
public class APIRequestTeamSolicitationMember : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0016"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamSolicitationMember); } }

}
