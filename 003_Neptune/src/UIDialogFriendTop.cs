/*
 * Lets the player close this friend dialog or open the friend invite dialog.
 */
using UnityEngine;

public class UIDialogFriendTop : UIDialog
{
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_InviteFriend()
	{
		RsGUIManager.ReqDialog("UIDialogFriendInvite");
	}
}
