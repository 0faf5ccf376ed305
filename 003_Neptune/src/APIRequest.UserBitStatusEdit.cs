using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ユーザーBit項目編集]
/// </summary>
public class APIRequestUserBitStatusEdit : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "021702"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return null; } }

    /// <summary>
    /// status holds the whole bit value for this entry as unsigned.
    /// </summary>
    public int bitStatusId; // bitStatusId - BitステータスID
    public uint status;     // status - BitステータスID値

}
