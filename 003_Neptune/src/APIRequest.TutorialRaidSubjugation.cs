using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [0602 レイトボス詳細情報調査]
/// </summary>
public class APIRequestTutorialRaidSubjugation : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0602"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTutorialRaidBossSubjugation); } }

    /// <summary>
    /// ユーザーレイドボスID
    /// </summary>
    public int userRaidbossId;  // userRaidbossId - ユーザーレイドボスID

}
