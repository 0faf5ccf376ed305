using System;

/// <summary>
/// チャットの未読数. Setting the count tells the listeners.
/// </summary>
public class ChatManager : RsSingleton<ChatManager>
{
	private int chatUnreadCnt;

	public Action OnUnreadCntChangeCallback;

	public bool IsOpenChatDialog;

	public int ChatUnreadCnt
	{
		get { return chatUnreadCnt; }
		set
		{
			chatUnreadCnt = value;
			if (OnUnreadCntChangeCallback != null)
			{
				OnUnreadCntChangeCallback();
			}
		}
	}
}
