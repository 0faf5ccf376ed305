/*
 * Requests the team bookmark list as activity 020212, and the reply is parsed as
 * uUserBookmarkGuildList.
 */
using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザーギルドブックマーク一覧
/// </summary>
public class APIRequestUserBookMarkGuildList : APIRequestBase
{
	public override string activityId { get { return "020212"; } }
	public override Type responseType { get { return typeof(uUserBookmarkGuildList); } }
}
