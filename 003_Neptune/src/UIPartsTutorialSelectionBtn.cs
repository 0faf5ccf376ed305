using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial's choices in a talk: one button for each choice of the select command, labelled
/// with the choice message's title. Pressing one hands its index, group id and message id to the
/// talk, as the select window does.
/// </summary>
public class UIPartsTutorialSelectionBtn : MonoBehaviour
{
	[SerializeField]	private	UIButtonTween[]	buttonList = new UIButtonTween[0];	//! 選択肢ボタン
	[SerializeField]	private	UILabel[]		labelList = new UILabel[0];			//! 選択肢の文言

	/// <summary>
	/// Buttons beyond the choices are hidden.
	/// </summary>
	public void Boot(Action<int, string, int> _callback, List<string> _groupIdList, List<int> _messageIdList)
	{
		for (int i = 0; i < buttonList.Length; i++)
		{
			bool isUse = (i < _groupIdList.Count);
			buttonList[i].gameObject.SetActive(isUse);
			if (!isUse)
			{
				continue;
			}
			int index = i;
			if (i < labelList.Length)
			{
				TalkMessageData message = TalkManager.Instance.GetTalkMessageData(_groupIdList[i], _messageIdList[i]);
				labelList[i].text = (message != null) ? message.title : string.Empty;
			}
			EventDelegate.Add(buttonList[i].CallbackOnClick, () => _callback(index, _groupIdList[index], _messageIdList[index]));
		}
	}
}
