using UnityEngine;
using System.Collections;

/// <summary>
/// Previews a team board message with banned words masked and posts it on Yes.
/// </summary>
public class UIDialogMessageListTextInput : UIDialog
{
	/// <summary>
	/// メッセージ
	/// </summary>
	public string message;
	/// <summary> ラベルメッセージ </summary>
	[SerializeField] private UILabel LabelMessage;
	/// <summary> 文字修正メッセージ </summary>
	[SerializeField] private GameObject Warning;

	/// <summary> 表示用メッセージ </summary>
	private string viewMsg = string.Empty;
	/// <summary> APIで送るメッセージ </summary>
	private string sendMsg = string.Empty;

	//-----------------------------------------------------


	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override IEnumerator Init()
	{
		yield return null;
		SetView();
	}
	/// <summary>
	/// 表示準備
	/// </summary>
	private void SetView()
	{
		bool isNgHit = false;
		// The true flag gives the masked text for display and false the text to send; a difference
		// from the input means a banned word was hit.
		viewMsg = InputMessageController.CorrectStringForNgWord(message, true);
		sendMsg = InputMessageController.CorrectStringForNgWord(message, false);
		if (message != viewMsg)
		{
			isNgHit = true;
		}
		Warning.SetActive(isNgHit);
		LabelMessage.text = viewMsg;
	}

	/// <summary>
	/// 送信ボタン
	/// </summary>
	private void OnClick_YesButton()
	{
		//メッセージ送信
		var request = new APIRequestTeamBbsEdit();
		request.comment = InputMessageController.CorrectStringForAPI(sendMsg);
		// Sends messageType 1 on every call.
		request.messageType = 1;
		APIAgent.Instance.Access<APIResponseRequestTeamStoreBuy>(
			request,
			(res) => {
				cbSuccessForCommunityWrite();
			},
			(e) => {
				cbErrorForCommunityWrite();
			}
		);
	}

	/// <summary>
	/// コミュニティメッセージ送信成功時のコールバック
	/// </summary>
	private void cbSuccessForCommunityWrite()
	{
		// Closes this dialog only after a successful post; on failure it stays open with no
		// message.
		RsGUIManager.BackDialog(true, true);
	}

	/// <summary>
	/// コミュニティメッセージ送信失敗時のコールバック
	/// </summary>
	private void cbErrorForCommunityWrite()
	{
		//エラー処理しない
	}
}
