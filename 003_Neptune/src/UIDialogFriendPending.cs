/*
 * Dialog whose back button simply defers to the base UIDialog behaviour.
 */
using UnityEngine;

public class UIDialogFriendPending : UIDialog
{
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
