using System;
using UnityEngine;

/// <summary>
/// 二択: two buttons with the titles of two messages of a group. Pressing one hands its index,
/// the group id and its message id to the talk, as the select window does.
/// </summary>
public class UIPartsTalkChoiceWindow : UIPartsTalkBase
{
	[SerializeField] private UIButtonTween[] buttonList = new UIButtonTween[0];
	[SerializeField] private UILabel[] labelList = new UILabel[0];

	public void Initialize(string GroupId, int MessageId1, int MessageId2, Action<int, string, int> InputCallback)
	{
		int[] messageIds = { MessageId1, MessageId2 };
		for (int i = 0; i < buttonList.Length && i < messageIds.Length; i++)
		{
			int index = i;
			if (i < labelList.Length)
			{
				TalkMessageData message = RsSingleton<TalkManager>.Instance.GetTalkMessageData(GroupId, messageIds[i]);
				labelList[i].text = (message != null) ? message.title : string.Empty;
			}
			EventDelegate.Add(buttonList[i].CallbackOnClick, () => InputCallback(index, GroupId, messageIds[index]));
		}
	}
}
