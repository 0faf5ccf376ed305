/*
 * Shows the signed-in user's ID in a label each time the dialog is enabled; its help handler opens
 * the help dialog by prefab path.
 */
using UnityEngine;
using Neptune.OAuth;

/// <summary>
/// ヘルプの一覧表示用のダイアログ
/// </summary>
public class UIDialogHelpList : UIDialog 
{
	#region フィールド変数
	[SerializeField] private UILabel	Label_UserId;
	#endregion
	
	#region ダイアログの機能テスト
	
	protected override void OnEnable()
	{
		base.OnEnable();
		Label_UserId.text = "UserId " + NpOAuth.Instance.UserId;
	}
	
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
	
	private void OnClick_Help()
	{
		RsGUIManager.ReqDialog( "Others/UIDialogHelp" );
	}
	#endregion// ダイアログの機能テスト
}
