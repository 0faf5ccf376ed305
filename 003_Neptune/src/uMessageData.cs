/*
 * Carries one message with its TYPE, the sender's nickname and a creation-time string.
 */
using UnityEngine;

public class uMessageData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public enum TYPE {
		NONE,
		USER_BBS,
		GUILD_CHAT,
		FRIEND,
		YELL
	}

	public int id;
	public string message;
	public TYPE type;
	public string createTime;
	public string nickName;
}
