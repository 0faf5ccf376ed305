/*
 * Asks the server to send a password reset for the entered mail address. A tap sends the current
 * Input_Mail value. A result of 1 closes all dialogs and shows a sent message; any other result or
 * a null response shows an error message from master data. Failed requests run an empty callback,
 * and CheckInput only normalizes the field.
 */
#pragma warning disable 109, 162, 168, 183, 219

using UnityEngine;
using System.Collections;

using Neptune.Flow;
using Neptune.Sound;
using Neptune.Common;

public class UIDialogDataTransResendPasswd : UIDialog
{
	/// <summary>
	/// CanvasIn/Out制御
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase canvas	= null;

	[SerializeField]
	private UIInput Input_Mail = null;

	protected override IEnumerator Init()
	{
		// アニメーション可能に
		canvas.CanvasIn();

		yield break;
	}
	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
	
	void OnClick_ResendPasswd()
	{
		APIRequestDataTransPubMailForget request	= new APIRequestDataTransPubMailForget();
		request.mail			= Input_Mail.value;

		APIAgent.Instance.Access<APIResponseDataTransPubMailForget>(
			request,
			OnSuccess_Resend,
			(x) => { }
		);
	}

	void OnSuccess_Resend(APIResponseDataTransPubMailForget res)
	{
		if( res != null && res.result == 1 )
		{
			RsGUIManager.RemoveDialogAll(true, null, false);
			string msg	= masterDataManager.Instance.MessageForKey("DATATRANS_RESETPASS_SENT");
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				msg,
				UIDialog.CommandType.OK,
				x => {
				}
			);
		}
		else
		{
			// The error text comes from master data rather than from the response, so this branch
			// also covers a null response.
			string msg	= masterDataManager.Instance.MessageForKey("DATATRANS_RESETPASS_ERR");
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				msg,
				UIDialog.CommandType.OK,
				x => {
				}
			);
		}
	}
	
	void CheckInput()
	{
		Input_Mail.value	= InputMessageController.CorrectUserInputSingleLine(Input_Mail.value);
	}
}
