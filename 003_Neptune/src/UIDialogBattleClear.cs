/*
 * Dialog whose test button sends the player to my page.
 */
using UnityEngine;


public class UIDialogBattleClear : UIDialog
{
	private void OnClick_TestButton()
	{
		UISupporter.ReqScreenMyPage( null );
	}
}
