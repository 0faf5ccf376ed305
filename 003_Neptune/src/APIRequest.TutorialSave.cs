using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [TU0001 チュートリアルセーブ]
/// </summary>
public class APIRequestTutorialSave : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0001"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTutorialSave); } }

    /// <summary>
    /// ステータスID
    /// </summary>
    public int statusId;  // statusId - ステータスID

}

/// <summary>
/// API応答 [TU0001 チュートリアルセーブ]
/// </summary>
public class APIResponseTutorialSave : APIResponseBase
{
}
