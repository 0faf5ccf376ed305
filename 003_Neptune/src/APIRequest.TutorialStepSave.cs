using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [TU0003 チュートリアルステップセーブ]
/// </summary>
public class APIRequestTutorialStepSave : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0003"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTutorialStepSave); } }

    /// <summary>
    /// Server-side tutorial step; the response carries no fields.
    /// </summary>
    public int stepId;  // stepId - チュートリアルステップ

}

/// <summary>
/// API応答 [TU0003 チュートリアルステップセーブ]
/// </summary>
public class APIResponseTutorialStepSave : APIResponseBase
{
}
