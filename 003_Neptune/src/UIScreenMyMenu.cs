/*
 * Menu screen whose buttons open dialogs for presents, settings, friends, help and serial codes.
 * Top pushes the top screen, while Support and Shop perform the same base back action as the back
 * button.
 */
using UnityEngine;

public class UIScreenMyMenu : UIScreen {

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Present()
	{
		RsGUIManager.ReqDialog("UIDialogPresentBox", true);
	}


	private void OnClick_Setting()
	{
		RsGUIManager.ReqDialog("Others/UIDialogSetting", true);
	}

	private void OnClick_Friend()
	{
		RsGUIManager.ReqDialog("UIDialogFriendTop", true);
	}
	
	private void OnClick_Help()
	{
        RsGUIManager.ReqDialog("Others/UIDialogHelpList", true);
	}

	private void OnClick_Code()
	{
		RsGUIManager.ReqDialog("UIDialogSerialCodeList", true );
	}
	
	private void OnClick_Support()
	{
		// Support and Shop both fall back to the base back handling instead of opening screens of
		// their own.
		base.OnClick_BackButton();
	}
	
	private void OnClick_Top()
	{
        RsGUIManager.ReqScreen("UIScreenTop", true);
	}
	
	private void OnClick_Shop()
	{
		base.OnClick_BackButton();
	}
}
