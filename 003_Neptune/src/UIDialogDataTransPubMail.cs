/*
 * Registers or changes the mail address and password used for data transfer. A tap first fetches
 * the current registration. If that returns result 1 with a non-empty mail, the response is kept
 * in _oldData and a change request is sent; otherwise an initial registration is sent. Both
 * requests carry the three input values. On success all dialogs are closed and a message is shown
 * whose OK closes them again; a failure shows the server's errorMessage and leaves this dialog
 * open.
 */
#pragma warning disable 109, 162, 168, 183, 219

using UnityEngine;
using System.Collections;

using Neptune.Flow;
using Neptune.Sound;
using Neptune.Common;

public class UIDialogDataTransPubMail : UIDialog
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
	private UIInput Input_PasswdConf = null;

	/// <summary>
	/// Set only before a change request; OnSuccess_Change reads it to tell a mail change from a
	/// password-only change.
	/// </summary>
	private APIResponseDataTransPubMailGet _oldData = null;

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
	
	void OnClick_PubExec()
	{
		APIRequestDataTransPubMailGet request	= new APIRequestDataTransPubMailGet();
		APIAgent.Instance.Access<APIResponseDataTransPubMailGet>(
			request,
			OnSuccess_PubMailGet,
			(x) => { }
		);
	}

	void OnSuccess_PubMailGet(APIResponseDataTransPubMailGet res)
	{
		// A null response, a result other than 1, or an empty mail all lead to the
		// initial-registration branch.
		if( res != null && res.result == 1 && !string.IsNullOrEmpty( res.mail ) )
		{
			// 現在の登録情報を取得成功
			// 登録済みなので、登録変更を実行
			_oldData	= res;
			APIRequestDataTransPubMailChange request	= new APIRequestDataTransPubMailChange();
			request.mail			= Input_Mail.value;
			request.password		= Input_Passwd.value;
			request.confirmPassword	= Input_PasswdConf.value;

			APIAgent.Instance.Access<APIResponseDataTransPubMailChange>(
				request,
				OnSuccess_Change,
				(x) => { }
			);
		}
		else
		{
			// 現在の登録情報を取得できなかった場合は、初期登録とする
			// 初期登録
			APIRequestDataTransPubMail request	= new APIRequestDataTransPubMail();
			request.mail			= Input_Mail.value;
			request.password		= Input_Passwd.value;
			request.confirmPassword	= Input_PasswdConf.value;

			APIAgent.Instance.Access<APIResponseDataTransPubMail>(
				request,
				OnSuccess_Pub,
				(x) => { }
			);
		}
	}

	void OnSuccess_Pub(APIResponseDataTransPubMail res)
	{
		// 初期登録処理
		if( res.result == 1 )
		{
			RsGUIManager.RemoveDialogAll(true, null, false);
			string msg	= masterDataManager.Instance.MessageForKey("DATATRANS_REGMAIL_SENT");
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				msg,
				UIDialog.CommandType.OK,
				x => {
						RsGUIManager.RemoveDialogAll(true, null, false);
					}
			);
		}
		else
		{
			// The failure branch keeps this dialog open and shows the server's error text.
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				res.errorMessage,
				UIDialog.CommandType.OK,
				x => {
					}
			);
		}
	}
	void OnSuccess_Change(APIResponseDataTransPubMailChange res)
	{
		// 登録変更処理
		if( res.result == 1 )
		{
			RsGUIManager.RemoveDialogAll(true, null, false);

			string msg	= null;
			// An address identical to the stored one means only the password changed. Any
			// difference, even in letter case alone, counts as a mail change.
			if( _oldData.mail == Input_Mail.value )
			{
				// メール更新ではない場合は、パスワード更新メッセージ
				msg	= masterDataManager.Instance.MessageForKey("DATATRANS_PASS_CHANGED");
			}
			else
			{
				// メール更新の場合は、メール更新メール送付
				msg	= masterDataManager.Instance.MessageForKey("DATATRANS_CHANGEMAIL_SENT");
			}

			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				msg,
				UIDialog.CommandType.OK,
				x => {
					RsGUIManager.RemoveDialogAll(true, null, false);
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
		// Normalizes each input in place through CorrectUserInputSingleLine; unlike the pull
		// dialogs, no send button is toggled here.
		Input_Mail.value	= InputMessageController.CorrectUserInputSingleLine(Input_Mail.value);
		Input_Passwd.value		= InputMessageController.CorrectUserInputSingleLine(Input_Passwd.value);
		Input_PasswdConf.value		= InputMessageController.CorrectUserInputSingleLine(Input_PasswdConf.value);
	}
}
