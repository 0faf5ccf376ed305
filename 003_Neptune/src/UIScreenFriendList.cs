/*
 * Friend list screen: the friend button opens UIScreenMyStatus with _isMyStatus off, the sort
 * button opens the friend sort dialog, and back defers to UIScreen.
 */
using UnityEngine;
using System;

public class UIScreenFriendList : UIScreen
{
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_SortButton()
	{
		RsGUIManager.ReqDialog("Others/UIDialogFriendSort", true, null, null, false);
	}

	private void OnClick_FriendButton(UIButtonTween _v)
	{
		Action<UIScreenMyStatus> action = (_myStatus) =>
		{
			_myStatus._isMyStatus = false;
		};
		RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus", true, false, false, action);
	}
}
