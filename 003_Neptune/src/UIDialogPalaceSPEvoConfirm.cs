using UnityEngine;

/// <summary>
/// 宮殿　作成済み確認ダイアログ.
/// </summary>
public class UIDialogPalaceSPEvoConfirm : UIDialog {
	/// <summary>
	/// 戻る.
	/// </summary>
	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// OK.
	/// </summary>
	private void OnClick_Ok ()
	{
		// Closes every open dialog, not only this one.
		RsGUIManager.RemoveDialogAll();
	}
}
