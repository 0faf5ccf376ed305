/*
 * Confirms and sends a nickname change. Init starts UISupporter auto-play, and the fade-in routine
 * finishes it. Pressing change fires Callback, sends the edit request, then requests user status,
 * and the success message appears only when both succeed. Any failure closes the dialog.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogProfileChangeUserNameConfirm : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	public UILabel labelUserName;

	[SerializeField]
	private UICompositeToggle toggleFree;

	[SerializeField]
	public UILabel labelCrystalNum;

	public Action Callback;

	public Action nameUpdateCallback;

	private bool isFree;

	/// <summary>
	/// Set on the first press and never cleared, so one dialog sends at most one request.
	/// </summary>
	private bool m_isClick;

	public UIDialogProfileChangeUserNameConfirm()
	{
	}

	protected override IEnumerator Init()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		this.canvas.CanvasIn();
		if (this.toggleFree)
		{
			// As in the rename dialog, a free-change flag above zero means the rename is free.
			this.isFree = (masterDataManager.Instance.UserStatus.playerInfo.nicknameFreeChangeFlg > 0);
			this.toggleFree.booleanValue = this.isFree;
		}
		// The crystal label is filled one frame after the canvas comes in.
		yield return null;
		if (this.labelCrystalNum != null)
		{
			this.labelCrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.co_StartInitAnim());
	}

	private IEnumerator co_StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		yield return null;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	public void OnClick_ChangeUserName()
	{
		LogHelper.Log("OnClick_ChangeUserName");
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		if (this.Callback != null)
		{
			// Runs before the request, so when the rename dialog set it, that dialog fades out and
			// closes while the call is in flight.
			this.Callback();
		}
		APIRequestUserNicknameEdit reqestMng = new APIRequestUserNicknameEdit();
		reqestMng.nickname = this.labelUserName.text;
		APIAgent.Instance.Access(reqestMng, delegate(APIResponseUserNicknameEdit res)
		{
			if (res.errorListKey == null)
			{
				APIRequestUserStatus request = new APIRequestUserStatus();
				// The user status request runs only after the edit succeeds, and its error also
				// counts as a failure.
				APIAgent.Instance.AccessHidden<uUserStatus>(request, delegate(uUserStatus res2)
				{
					this.cbSuccessForNickNameEdit();
				}, delegate(APIError e2)
				{
					this.cbErrorForNickNameEdit();
				});
			}
			else
			{
				this.cbErrorForNickNameEdit();
			}
		}, delegate(APIError e)
		{
			this.cbErrorForNickNameEdit();
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForNickNameEdit()
	{
		this.FadeOut();
		// nameUpdateCallback runs and the dialog closes only when OK is chosen.
		UIDialogMsg.ShowDialog(string.Empty, "ユーザー名が変更されました", UIDialog.CommandType.OK, delegate(int x)
		{
			if (x == RsCommandValue.OK)
			{
				if (this.nameUpdateCallback != null)
				{
					this.nameUpdateCallback();
				}
				base.OnClick_BackButton();
			}
		});
	}

	/// <summary>
	/// Unlike the rename dialog's version, this fade does not close the dialog; closing happens
	/// from the message callback or the error path.
	/// </summary>
	private void FadeOut()
	{
		RsUtil.StartCoroutineSafe(this, this.co_FadeOut());
	}

	private IEnumerator co_FadeOut()
	{
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		yield break;
	}

	private void cbErrorForNickNameEdit()
	{
		base.OnClick_BackButton();
	}
}
