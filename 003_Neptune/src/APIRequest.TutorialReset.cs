using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [TU0000 チュートリアルリセット]
/// </summary>
public class APIRequestTutorialReset : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0000"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTutorialReset); } }
}

/// <summary>
/// API応答 [TU0000 チュートリアルリセット]
/// </summary>
public class APIResponseTutorialReset : APIResponseBase
{
}
