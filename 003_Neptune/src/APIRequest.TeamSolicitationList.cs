using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ギルド勧誘一覧]
/// </summary>
public class APIRequestTeamSolicitationList : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0011"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamSolicitationList); } }

}
