/*
 * Pulls game data into this device using a registered mail address and password. CheckInput cleans
 * both fields and enables the send toggle only when both are non-empty. The send tap asks for
 * confirmation, and only OK sends the request together with OS, model and app version. A response
 * with result 1 closes all dialogs and shows a completion message whose OK clears OAuth state and
 * moves to the reset screen. The forgot-password tap opens the resend dialog.
 */
#pragma warning disable 109, 162, 168, 183, 219

using UnityEngine;
using System.Collections;

using Neptune.Flow;
using Neptune.Sound;
using Neptune.OAuth;
using Neptune.Common;

public class UIDialogDataTransPullMail : UIDialog
{
	/// <summary>
	/// CanvasIn/Out制御
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase canvas	= null;

	[SerializeField]
	private UIInput Input_Mail = null;

	[SerializeField]
	private UIInput Input_Passwd = null;
	[SerializeField]
	private UICompositeToggle Toggle_SendBtn = null;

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

	void OnClick_ForgotPassword()
	{
		// Opens the password-resend dialog; the returned reference is not used afterwards.
		UIDialogDataTransResendPasswd dialog	= RsGUIManager.ReqDialog<UIDialogDataTransResendPasswd>("Others/UIDialogDataTransResendPasswd");
	}

	void OnClick_PullFinalConf()
	{
		string msg	= masterDataManager.Instance.MessageForKey("DATATRANS_FINAL_CONF");
		UIAlertMsg dialog	= UIAlertMsg.ShowDialog(
			"データ引き継ぎ確認",
			msg,
			UIAlert.CommandType.OkCancel,
			x =>
			{
				if( x == RsCommandValue.OK )
				{
					ApiAccess_PullExec();
				}
			});
		dialog.SetButtons("引き継ぐ", "キャンセル");
	}

	void ApiAccess_PullExec()
	{
		APIRequestDataTransPullMail request	= new APIRequestDataTransPullMail();
		request.mail			= Input_Mail.value;
		request.password		= Input_Passwd.value;

		request.osType			= (int)APIAgent.Instance.OsType;
		request.osVersion		= NpDeviceInfo.GetOSVersion();
		request.modelName		= NpDeviceInfo.GetPlatform();
		// Same fixed version string as the code-based pull dialog.
		request.appVersion		= 7100800.ToString();

		APIAgent.Instance.Access<APIResponseDataTransPullMail>(
			request,
			OnSuccess_Pull,
			(x) => { }
		);
	}

	void OnSuccess_Pull(APIResponseDataTransPullMail res)
	{
		// Success requires a non-null response with result 1; any other result shows the
		// response's errorMessage and keeps the dialog open.
		if( res != null && res.result == 1 )
		{
			RsGUIManager.RemoveDialogAll(true, null, false);
			string msg	= masterDataManager.Instance.MessageForKey("DATATRANS_FIN");
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				msg,
				UIDialog.CommandType.OK,
				x => {
					NpOAuth.Instance.Clear();
					RsGUIManager.ReqScreen<UIScreenReset>("UIScreenReset");
				}
			);
		}
		else
		{
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				res.errorMessage,
				UIDialog.CommandType.OK,
				x => {
				}
			);
		}
	}
	
	void CheckInput()
	{
		Input_Mail.value	= InputMessageController.CorrectUserInputSingleLine(Input_Mail.value);
		Input_Passwd.value		= InputMessageController.CorrectUserInputSingleLine(Input_Passwd.value);

		// The send toggle follows the inputs: it is on only when both are non-empty after
		// cleaning.
		if(!string.IsNullOrEmpty(Input_Mail.value) && !string.IsNullOrEmpty(Input_Passwd.value))
		{
			// 反映ボタン有効化
			Toggle_SendBtn.booleanValue = true;
		} else {
			// 反映ボタン無効化
			Toggle_SendBtn.booleanValue = false;
		}
	}
}
