/*
 * Opens the help dialog and fills its title and message, either with text passed in or with a
 * master-data message looked up by key.
 */
using UnityEngine;

public class UIDialogHelp : UIDialog
{
	[SerializeField] private UILabel labelTitle;
	[SerializeField] private UILabel labelMessage;
	
	public static UIDialogHelp ShowDialog( string _key, System.Action<int> _act = null)
	{
		SimpleMessageData _smd = masterDataManager.Instance.GetSimpleMessageForKey( _key ); 
		// A key with no entry still opens the dialog, with fixed placeholder text.
		if( _smd == null )
		{
			string title = "ヘルプ準備中";
			string message = "ヘルプ準備中です";
			return ShowDialog(title, message, _act );
		}
		return ShowDialog( _smd.MessageTitle, _smd.Message, _act );
	}
	
	
	public static UIDialogHelp ShowDialog( string _title, string _message, System.Action<int> _act = null )
	{
		UIDialogHelp dialog = RsGUIManager.ReqDialog<UIDialogHelp>("UIDialogHelp", _act: _act);
		
		// The title and message are set only when the request returned a live dialog; otherwise
		// null is returned.
		if( dialog )
		{
			dialog.labelTitle.text = _title;
			dialog.labelMessage.text = _message;
		}
		
		return dialog;
	}
}
