/*
 * Pulls game data from another account using a user id and a transfer code. CheckInput cleans both
 * fields and enables the send toggle only when both are non-empty. The send tap asks for final
 * confirmation, and only OK runs the request. A response with no errorListKey closes all dialogs
 * and shows a completion message whose OK clears OAuth state and requests the reset screen.
 */
#pragma warning disable 109, 162, 168, 183, 219

using UnityEngine;
using System.Collections;

using Neptune.Flow;
using Neptune.Sound;
using Neptune.OAuth;
using Neptune.Common;

public class UIDialogDataTransPullCode : UIDialog
{
	/// <summary>
	/// CanvasIn/Out制御
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase canvas	= null;

	[SerializeField]
	private UIInput Input_userCode = null;

	[SerializeField]
	private UIInput Input_transferCode = null;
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
		// The terms agreement is stored and saved before the request is sent, so it persists even
		// if the transfer fails.
		RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse	= true;
		RsSingleton<SaveDataManager>.Instance.Save();

		APIRequestDataTransPullCode request	= new APIRequestDataTransPullCode();
		request.transferUserId	= Input_userCode.value;
		request.transferCode	= Input_transferCode.value;

		request.osType			= (int)APIAgent.Instance.OsType;
		request.osVersion		= NpDeviceInfo.GetOSVersion();
		request.modelName		= NpDeviceInfo.GetPlatform();
		// The version is sent as the decimal string "7100800".
		request.appVersion		= 7100800.ToString();

		APIAgent.Instance.Access<APIResponseDataTransPullCode>(
			request,
			OnSuccess_Pull,
			(x) => { }
		);
	}

	void OnSuccess_Pull(APIResponseDataTransPullCode res)
	{
		// Success is judged only by a null errorListKey; any other response shows nothing here.
		if( res.errorListKey == null )
		{
			RsGUIManager.RemoveDialogAll(true, null, false);
			string msg	= masterDataManager.Instance.MessageForKey("DATATRANS_FIN");
			UIDialogMsg dialog	= UIDialogMsg.ShowDialog(
				string.Empty,
				msg,
				UIDialog.CommandType.OK,
				x => {
					// OAuth state is cleared first, then the reset screen is requested.
					NpOAuth.Instance.Clear();
					RsGUIManager.ReqScreen<UIScreenReset>("UIScreenReset");
				}
			);
		}
	}
	
	// 入力チェック
	void CheckInput()
	{
		Input_userCode.value	= InputMessageController.CorrectUserInputSingleLine(Input_userCode.value);
		Input_transferCode.value	= InputMessageController.CorrectUserInputSingleLine(Input_transferCode.value);

		if(!string.IsNullOrEmpty(Input_userCode.value) && !string.IsNullOrEmpty(Input_transferCode.value))
		{
			// 反映ボタン有効化
			Toggle_SendBtn.booleanValue = true;
		} else {
			// 反映ボタン無効化
			Toggle_SendBtn.booleanValue = false;
		}
	}
}
