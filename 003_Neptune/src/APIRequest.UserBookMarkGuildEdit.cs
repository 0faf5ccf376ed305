/*
 * Adds or removes a team bookmark as activity 020211, with no typed reply. PreProc puts
 * targetTeamId and the delete flag into a new shared Parameter, replacing any earlier one.
 */
using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザーギルドブックマーク編集
/// </summary>
public class APIRequestUserBookMarkGuildEdit : APIRequestBase
{
	public override string activityId { get { return "020211"; } }
	public override Type responseType { get { return null; } }
	
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTargetTeamId = targetTeamId;
		masterDataManager.Parameter.m_nBookmarkDelete = delete;
	}

	public int targetTeamId;
	public int delete;
}
