/*
 * Presents an invite-code entry dialog in the tutorial. The save toggle starts deactivated, and on
 * submit it is activated only for non-empty text. Apply with text, cancel, and
 * AccessSendInviteCode all close the dialog through OnClick_BackButton. In the shown code,
 * AccessSendInviteCode only logs before closing.
 */
using System.Collections;
using UnityEngine;

public class UIDialogTutorialInviteCode : UIDialog
{
	[SerializeField]
	private UIInput labelInputName = null;
	[SerializeField]
	private UICompactToggle toggleSaveButton = null;

	private int m_DeckNum;

	protected override IEnumerator Init ()
	{
		// Starts with save deactivated, so apply has no effect until a name is entered.
		this.toggleSaveButton.Deactive(true, true);
		EventDelegate.Add( this.labelInputName.onSubmit, new EventDelegate( this, "OnSubmit_Name" ) );
		yield return null;
	}

	/// <summary>
	/// 名前入力で委譲された処理.
	/// </summary>
	private void OnSubmit_Name()
	{
		if ((labelInputName.text != null) && (labelInputName.text != string.Empty))
		{
			this.toggleSaveButton.Active(true, true);
		}
		else
		{
			this.toggleSaveButton.Deactive(true, true);
		}
	}

	private void OnChange_Name()
	{
	}

	/// <summary>
	/// 保存ボタンが押されました.
	/// </summary>
	private new void OnClick_ApplyButton ()
	{
		// Empty or null text leaves the dialog open.
		if ((labelInputName.text != null) && (labelInputName.text != string.Empty))
		{
			this.AccessSendInviteCode();
		}
	}

	private void OnClick_CancelButton ()
	{
		this.OnClick_BackButton();
	}

	public void AccessSendInviteCode()
	{
		LogHelper.Log("AccessSendInviteCode");
		this.OnClick_BackButton();
	}

	private void cbSuccessForSendInviteCode ()
	{
		this.OnClick_BackButton();
	}

	private void cbErrorForSendInviteCode ()
	{
		// Calls AccessSendInviteCode, which logs and closes the dialog.
		this.AccessSendInviteCode();
	}
}
