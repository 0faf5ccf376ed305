using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [チュートリアルミッション開始]
/// </summary>
public class APIRequestTutorialMissionStart : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0501"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uQuestMissionStart); } }

    /// <summary>
    /// 冒険数
    /// </summary>
    public int count;    // count - 冒険数

}

/// <summary>
/// API要求 [チュートリアルミッション結果]
/// </summary>
public class APIRequestTutorialMissionResult : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0502"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uQuestMissionResult); } }

    /// <summary>
    /// turnStart and turnEnd bound the range of turns this result covers.
    /// </summary>
    public int count;  // count - 冒険数
    public int actionId;  // actionId - ミッションID
    public int turnStart;  // turnStart - ターン開始位置
    public int turnEnd;  // turnEnd - ターン終了位置

}
