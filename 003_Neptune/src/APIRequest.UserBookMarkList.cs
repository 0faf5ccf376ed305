/*
 * Requests the user bookmark list as activity 020202, and the reply is parsed as
 * uUserBookmarkList.
 */
using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 ユーザーブックマーク一覧
/// </summary>
public class APIRequestUserBookMarkList : APIRequestBase
{
	public override string activityId { get { return "020202"; } }
	public override Type responseType { get { return typeof(uUserBookmarkList); } }
}
