/*
 * Composes a one-line message to the profile's target user. Each edit is normalized, rejected if
 * the label grows past 96 high, and counted against characterLimit; it also decides whether the
 * confirm toggle is active. Sending batches a board write and a push notification in one access.
 * On success a message dialog fires OnWrittenMessage, refreshes the opening dialog and closes this
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogProfileMessageSend : UIDialog
{
	[SerializeField]
	protected UIInput inputMessage;

	[SerializeField]
	protected UILabel labelMessage;

	[SerializeField]
	protected UILabel labelLimitedCount;

	[SerializeField]
	protected UILabel lableConfirmMsg;

	/// <summary>
	/// Set by the opening dialog so its list can be rebuilt after sending.
	/// </summary>
	public UIDialogProfileOthersMassage m_originDialog;

	[SerializeField]
	private UICompactToggle toggleConfirm;

	public int m_initCount = 50;

	private string m_beforeComment = string.Empty;

	public UIDialogProfileMessageSend()
	{
	}

	public event Action OnWrittenMessage;

	protected override IEnumerator Init()
	{
		this.inputMessage.isSelected = true;
		// Starts at the full limit because the field begins empty, and Init resets m_beforeComment
		// to match.
		this.labelLimitedCount.text = "残り" + this.inputMessage.characterLimit + "文字";
		this.lableConfirmMsg.text = masterDataManager.profileWork.UserName + "にメッセージを送信します";
		this.m_beforeComment = string.Empty;
		yield return null;
		yield break;
	}

	public void MessageChanged()
	{
		LogHelper.Log("UserComment=" + this.inputMessage.value);
		this.inputMessage.value = InputMessageController.CorrectUserInputSingleLine(this.inputMessage.value);
		string comment = this.inputMessage.value;
		if (this.labelMessage != null && this.labelMessage.height > 96)
		{
			comment = this.m_beforeComment;
		}
		this.inputMessage.value = comment;
		this.m_beforeComment = comment;
		// With a limit of 50 and 20 characters, 30 remain.
		this.labelLimitedCount.text = "残り" + (this.inputMessage.characterLimit - comment.Length) + "文字";
		// The confirm toggle is active only while the field holds text.
		if (string.IsNullOrEmpty(this.inputMessage.value))
		{
			this.toggleConfirm.Deactive(true, true);
		}
		else
		{
			this.toggleConfirm.Active(true, true);
		}
	}

	private bool onInsertValidate(string text)
	{
		return InputMessageController.IsEnableChange(this.inputMessage.label, text, 4, 50);
	}

	public void OnClick_MessageSend()
	{
		LogHelper.Log("OnClick_MessageSend");
		string message = this.inputMessage.value;
		if (string.IsNullOrEmpty(message))
		{
			// An empty message sends nothing, which matches the inactive confirm toggle.
			return;
		}
		// Both requests carry the same target id and text, and one callback covers the batch.
		List<APIRequestBase> requests = new List<APIRequestBase>();
		APIRequestUserBbsWrite bbsWrite = new APIRequestUserBbsWrite();
		bbsWrite.targetUserId = masterDataManager.profileWork.TargetUserId;
		bbsWrite.messageType = 1;
		bbsWrite.comment = message;
		requests.Add(bbsWrite);
		APIRequestFriendPushNotifyFree pushNotify = new APIRequestFriendPushNotifyFree();
		List<object> targetUserIds = new List<object>();
		targetUserIds.Add(masterDataManager.profileWork.TargetUserId);
		pushNotify.targetUserIds = targetUserIds;
		pushNotify.comment = message;
		requests.Add(pushNotify);
		APIAgent.Instance.Access<APIResponseBase>(requests, delegate(APIResponseBase res)
		{
			if (res.errorListKey == null)
			{
				this.cbSuccessForUserBbsWrite();
			}
			else
			{
				// An error key is only logged, and the dialog stays open.
				LogHelper.Log("debug_log @@@@@ errorListKey : " + res.errorListKey);
			}
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForUserBbsWrite()
	{
		UIDialogMsg.ShowDialog(string.Empty, "送信しました", UIDialog.CommandType.OK, delegate(int x)
		{
			// These run after OK on the sent notice; the opener's refresh re-runs its Init to
			// fetch again.
			if (this.OnWrittenMessage != null)
			{
				this.OnWrittenMessage();
			}
			if (this.m_originDialog != null)
			{
				this.m_originDialog.RefleshData();
			}
			this.OnClick_BackButton();
		});
	}
}
