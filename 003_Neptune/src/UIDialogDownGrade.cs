using UnityEngine;


/// <summary>
/// Downgrade notice dialog. Its overrides only pass through to UIDialog.
/// </summary>
public class UIDialogDownGrade : UIDialog
{
	public UIDialogDownGrade ()
	{
	}

	#region unity method
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable ()
	{
		base.OnEnable ();
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	protected override void OnDisable ()
	{
		base.OnDisable ();
	}
	#endregion

	#region callback

	/// <summary>
	/// Raises the shown event.
	/// </summary>
	protected override void OnShown ()
	{
		base.OnShown ();
	}

	/// <summary>
	/// Raises the hidden event.
	/// </summary>
	protected override void OnHidden ()
	{
		base.OnHidden ();
	}

	/// <summary>
	/// Raises the click back button event.
	/// </summary>
	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}
	#endregion

	#region function

	private void ButtonResult()
	{
		// Opens the help page section in a web view dialog with an OK command.
		UIDialogWebView.ShowDialog("お知らせ", "help/HelpView/?helpId=5&isWebViewLaunch=1&id=section06", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
	#endregion
}
