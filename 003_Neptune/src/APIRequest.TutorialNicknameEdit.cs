using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [TU0401 ニックネーム編集]
/// </summary>
public class APIRequestTutorialNicknameEdit : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0401"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return null; } }

    /// <summary>
    /// No response type; nothing local is updated here.
    /// </summary>
    public string nickname;  // nickname - ニックネーム

}
