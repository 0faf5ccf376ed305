/*
 * Friend hub menu that opens UIDialogFriend with a chosen ListType, or opens the search and invite
 * dialogs. OnFocusIn copies the cached pending-application count into the badge, so the decrement
 * made after an approval shows when the menu regains focus. Back goes through
 * RsGUIManager.BackDialog instead of the base handler.
 */
using UnityEngine;

public class UIDialogFriendMenu : UIDialog
{
	[SerializeField]
	private UIBadge badgeApplied;

	protected override void OnFocusIn()
	{
		this.badgeApplied.num = masterDataManager.Instance.Mypage.userNewsCountList.friendApplication;
	}

	private void Oclick_Friend()
	{
		UIDialogFriend uidialogFriend = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true, null, null);
		// ListType is set on the instance that ReqDialog returns, after the dialog has been
		// requested.
		uidialogFriend.ListType = UIDialogFriend.eListType.FRIEND;
	}

	private void Oclick_Appication()
	{
		UIDialogFriend uidialogFriend = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true, null, null);
		uidialogFriend.ListType = UIDialogFriend.eListType.APPLICATION;
	}

	private void Oclick_Unapproved()
	{
		UIDialogFriend uidialogFriend = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true, null, null);
		uidialogFriend.ListType = UIDialogFriend.eListType.UNAPPROVED;
	}

	private void Oclick_BookMark()
	{
		UIDialogFriend uidialogFriend = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true, null, null);
		uidialogFriend.ListType = UIDialogFriend.eListType.BOOKMARK;
	}

	private void OnClick_FriendSearch()
	{
		RsGUIManager.ReqDialog("Others/UIDialogFriendSearchMenu", true, null, null, false);
	}

	private void OnClick_InviteFriend()
	{
		RsGUIManager.ReqDialog("Others/UIDialogFriendInvite", true, null, null, false);
	}

	public override void OnClick_BackButton()
	{
		RsGUIManager.BackDialog(true, true);
	}
}
