/*
 * Fills one timeline table row from either a notice or a history entry. Notices can carry a
 * redirect; they get the link sprite, cyan text, and a transition on tap. History rows show a
 * parsed time and no link.
 */
using System;
using UnityEngine;

public class UIPartsSocialTimelineList : MonoBehaviour
{
	private uUserTimelineData MessageItem;

	private uUserTimelineHistoryData HistoryItem;

	[SerializeField]
	private UILabel labelMsg;

	[SerializeField]
	private UISprite spriteNewIcon;

	[SerializeField]
	private UILabel Label_DateTime;

	[SerializeField]
	private UIWidget widgetRecommendUser;

	[SerializeField]
	private UIWidget widgetMain;

	[SerializeField]
	private UISprite spriteLink;

	public void ApplyParam(uUserTimelineData _item)
	{
		MessageItem = _item;
		Label_DateTime.gameObject.SetActive(true);
		Label_DateTime.text = _item.createTimeStr;
		// A new notice narrows the message to 420 and moves it right to make room for the new
		// icon; otherwise it is 480 wide.
		if (_item.isNew == 1)
		{
			spriteNewIcon.gameObject.SetActive(true);
			labelMsg.width = 420;
			RsUtil.SetLocalPosX(labelMsg.gameObject.transform, -234f);
		}
		else
		{
			spriteNewIcon.gameObject.SetActive(false);
			labelMsg.width = 480;
			RsUtil.SetLocalPosX(labelMsg.gameObject.transform, -297f);
		}
		// A 1490 entry swaps the main widget for the recommended-user widget.
		if (MessageItem.redirectId == 1490)
		{
			widgetMain.gameObject.SetActive(false);
			widgetRecommendUser.gameObject.SetActive(true);
		}
		if (MessageItem != null && MessageItem.redirectId != 0)
		{
			spriteLink.gameObject.SetActive(true);
			RsUtil.SetLocalPosX(Label_DateTime.gameObject.transform, 271f);
			labelMsg.text = $"[00ffff]{_item.message}";
		}
		else
		{
			labelMsg.text = $"{_item.message}";
		}
	}

	public void ApplyParam(uUserTimelineHistoryData _item)
	{
		HistoryItem = _item;
		Label_DateTime.gameObject.SetActive(true);
		// The history time is parsed from createTime, whereas notices use the preformatted
		// createTimeStr.
		Label_DateTime.text = DateTime.Parse(_item.createTime).ToString("M/d H:mm");
		spriteNewIcon.gameObject.SetActive(false);
		labelMsg.width = 460;
		RsUtil.SetLocalPosX(labelMsg.gameObject.transform, -297f);
		labelMsg.text = $"{_item.message}";
	}

	/// <summary>
	/// Only a notice with a redirect navigates; on return to UIScreenSocialTop, that screen is
	/// refreshed.
	/// </summary>
	private void OnClick_Transiiton()
	{
		if (MessageItem != null && MessageItem.redirectId != 0)
		{
			TimelineManager.ReqTransitionFromIdOrWebViewPath(MessageItem.redirectId, delegate
			{
				UIScreen currentScreen = RsGUIManager.currentScreen2;
				if (currentScreen != null && currentScreen.name == "UIScreenSocialTop")
				{
					((UIScreenSocialTop)currentScreen).Reflesh();
				}
			});
		}
	}
}
