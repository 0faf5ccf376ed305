using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ユーザーBit項目カテゴリ単位取得]
/// </summary>
public class APIRequestUserBitStatus: APIRequestBase
{

	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "021701"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uBitStatus); } }

    /// <summary>
    /// カテゴリID
    /// </summary>
    public int categoryId;     // categoryId - カテゴリID

}
