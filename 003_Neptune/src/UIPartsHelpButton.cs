/*
 * Opens help on click. A non-empty Key shows the help for that key; otherwise Title and Message
 * are shown as given.
 */
using UnityEngine;

[RequireComponent(typeof(UIButtonTween))]
public class UIPartsHelpButton : MonoBehaviour
{
	[SerializeField]
	private string Key;			// 取得対象のヘルプキーが明確な場合に指定.

	[SerializeField]
	private string Title;		// キーを指定できない場合に
	[SerializeField]
	private string Message;		// 指定しているパラメータをそのまま表示する.

	private void OnClick_HelpButton()
	{
		if ( Key != null && Key != string.Empty ) {
			UIDialogHelp.ShowDialog( Key );			// キー指定で
		} else {
			UIDialogHelp.ShowDialog( Title, Message );	// 直接指定
		}
	}
}
