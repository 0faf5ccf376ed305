/*
 * Guild role recruit dialog: OK opens the guild information confirm dialog, and Cancel closes it
 * the same way as the back button.
 */
using UnityEngine;
using UnityEngine.UI;

//==============================
//ギルド役職募集ダイアログ.
//==============================
public class UIDialogGuildPostRecruit : UIDialog
{
	//====================================
	//UIDialog継承メソッド.
	//====================================
	//--------------------------------------
	//OKボタンを押す.
	//--------------------------------------

	private void OnClick_OkButton()
	{
        RsGUIManager.ReqDialog("Guild/UIdialogGuildInformationConfirm");
    }
    
	private void OnClick_CancelButton()
	{
		OnClick_BackButton();
	}
}
