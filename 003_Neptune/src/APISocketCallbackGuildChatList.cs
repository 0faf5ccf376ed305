using MiniJSON;
using System.Collections.Generic;
using Rising;

/// <summary>
/// Api socket callback guild chat list.
/// </summary>
public class APISocketCallbackGuildChatList : APISocketCallbackBase
{
	/// <summary>
	/// ギルドチャット情報
	/// </summary>
	public List<APISocketCallbackGuildChat> teamBbsData;

	/// <summary>
	/// レスポンスを確認するためのリクエストパラメータ
	/// </summary>
	public APISocketCallbackGuildChatList_RequestParam requestParam;
}

/// <summary>
/// Api socket callback guild chat list_ request parameter.
/// </summary>
public class APISocketCallbackGuildChatList_RequestParam : APISocketCallbackBase
{
	// 取る一番後ろのgachatId
	public int teamBbsId;
	
	// 上限
	public int limit;
	
	// 1:新規ユーザー+指定ID以降 2:指定ID以降
	public int type;
}
