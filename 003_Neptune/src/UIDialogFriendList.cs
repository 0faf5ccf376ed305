/*
 * Friend list dialog: sort opens the sort dialog, and a friend button clears every dialog, then
 * opens UIScreenMyStatus with _isMyStatus set to false by a listener.
 */
using Neptune.GUI;
using System;
using UnityEngine;

public class UIDialogFriendList : UIDialog
{
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_SortButton(UIButtonTween _v)
	{
		RsGUIManager.ReqDialog("Others/UIDialogFriendSort", true, null, null, false);
	}

	private void OnClick_FriendButton(UIButtonTween _v)
	{
		RsGUIManager.RemoveDialogAll(true, null, false);
		Action<UIScreenMyStatus> listener = delegate(UIScreenMyStatus _myStatus)
		{
			_myStatus._isMyStatus = false;
		};
		RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus", true, false, false, listener);
	}
}
