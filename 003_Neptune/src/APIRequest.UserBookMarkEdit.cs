/*
 * Adds or removes a user bookmark as activity 020201, with no typed reply. PreProc stores the
 * target and the delete flag in a new shared Parameter, replacing any earlier one.
 */
using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザーブックマーク編集
/// </summary>
public class APIRequestUserBookMarkEdit : APIRequestBase
{
	public override string activityId { get { return "020201"; } }
	public override Type responseType { get { return null; } }

	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTargetUserId = targetUserId;
		masterDataManager.Parameter.m_nBookmarkDelete = delete;
	}

	public int targetUserId;
	public int delete;
}
