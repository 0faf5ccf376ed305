using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ギルドPvPランキングボーダー情報]
/// </summary>
public class APIRequestTeamRankBorder : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0039"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamRankBorder); } }

    /// <summary>
    /// Selects which league's border data comes back as uTeamRankBorder.
    /// </summary>
    public int leagueId;  // leagueId - リーグID

}
