using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザー掲示板一覧
/// </summary>
public class APIRequestUserBbs : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "020101"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uUserBbs); } }

    /// <summary>
    /// 対象ユーザーID
    /// </summary>
    public int targetUserId;    // targetUserId - 対象ユーザーID
    /// <summary>
    /// メッセージタイプ [初期値：0][ユーザー掲示板メッセージタイプ][0：メッセージ,10：あいさつ]
    /// </summary>
    public int messageType; // messageType - メッセージタイプ
    /// <summary>
    /// ユーザー掲示板によく使うメッセージ保存有無フラグ[初期値：0]
    /// </summary>
    public int noSave;  // noSave - ユーザー掲示板によく使うメッセージ保存有無フラグ

}
