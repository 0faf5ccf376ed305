using MiniJSON;
using Rising;

/// <summary>
/// Api socket callback guild chat del.
/// </summary>
public class APISocketCallbackGuildChatDel : APISocketCallbackBase
{
	// 0:削除成功 1:削除した結果、Bbsが0件となった 9:既に削除済
	public int result;

	// 削除したレストボードのID
	public int teamBbsId;
}
