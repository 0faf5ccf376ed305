using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [1101 会話イベント終了処理]
/// </summary>
public class APIRequestTutorialTalkEventEnd : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0101"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTutorialTalkEventEnd); } }

    /// <summary>
    /// 会話イベントID
    /// </summary>
    public int talkEventId;  // talkEventId - 会話イベントＩＤ

}

/// <summary>
/// API応答 [1101 会話イベント終了処理]
/// </summary>
public class APIResponseTutorialTalkEventEnd : APIResponseBase
{
}
