/*
 * Holds joker quest marquee messages, each a format string plus its arguments, and stores the
 * response in masterDataManager when it is received.
 */
using System.Collections.Generic;

public class uJokerQuestMarquee : APIResponseBase
{

	public List<uMarqueeMessageData> messageList;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.JokerQuestMarquee = this;
	}

	public uMarqueeMessageData GetMessage(int index)
	{
		// Returns null for a null list, an out-of-range index or a null entry instead of throwing.
		if (this.messageList == null || index < 0 || index >= messageList.Count) return null;

		var msg = messageList[index];
		if (msg == null) return null;

		return msg;
	}
}

public class uMarqueeMessageData : APIResponseBase
{
	/// <summary>
	/// 出力テンプレート 
	/// "{0}がジョーカー襲撃で{1}個の報酬をゲットしました"
	/// </summary>
	public string format;

	/// <summary>
	/// 出力に使用するオブジェクト配列
	/// ["ハント太郎","さくら餅"]
	/// </summary>
	public object[] args;
}
