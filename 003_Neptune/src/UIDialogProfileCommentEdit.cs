/*
 * Edits the profile comment. Init loads the stored comment, shows it with a remaining count
 * against m_initCount, and fades in. Each edit is corrected and rejected if the label grows too
 * tall. Post sends the text, or the default greeting when empty. On success the dialog fades out,
 * closes and reports, and the stored description is updated when OK is pressed.
 */
using System.Collections;
using UnityEngine;

public class UIDialogProfileCommentEdit : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	protected UILabel labelComment;

	[SerializeField]
	protected UILabel labelLimitCount;

	[SerializeField]
	protected UIInput inputComment;

	[SerializeField]
	private UICompositeToggle Toggle_labelComment;

	public string m_Comment;

	private string userComment;

	/// <summary>
	/// Character budget for the remaining counter; with 12 characters it shows 38 left.
	/// </summary>
	public int m_initCount = 50;

	/// <summary>
	/// Last accepted text, restored when an edit makes the label too tall.
	/// </summary>
	private string m_beforeComment = string.Empty;

	public UIDialogProfileCommentEdit()
	{
	}

	private bool onInsertValidate(string text)
	{
		// Hands the check to IsEnableChange with this input's label, the candidate text and the
		// numbers 4 and 50.
		return InputMessageController.IsEnableChange(this.inputComment.label, text, 4, 50);
	}

	protected override IEnumerator Init()
	{
		this.canvas.CanvasIn();
		LogHelper.Log("debug comment=" + masterDataManager.profileWork.UserComment);
		this.m_Comment = InputMessageController.CorrectStringForDisplay(masterDataManager.profileWork.UserComment);
		this.labelComment.text = this.m_Comment;
		this.inputComment.value = this.m_Comment;
		this.inputComment.defaultText = masterDataManager.Instance.UserStatus.playerInfo.nickname + "です。よろしくお願いします！";
		this.m_beforeComment = this.m_Comment;
		this.labelLimitCount.text = "残り" + (this.m_initCount - this.m_Comment.Length) + "文字";
		yield return null;
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	public void CommentChanged()
	{
		LogHelper.Log("UserComment=" + this.inputComment.value);
		string comment = this.inputComment.value;
		comment = InputMessageController.CorrectUserInput(comment);
		if (RsUtil.IsNullOrEmpty(comment))
		{
			this.Toggle_labelComment.booleanValue = true;
		}
		else
		{
			this.Toggle_labelComment.booleanValue = false;
		}
		// A label taller than 96 rejects the edit, and the field goes back to the last accepted
		// text.
		if (this.labelComment != null && this.labelComment.height > 96)
		{
			comment = this.m_beforeComment;
		}
		this.inputComment.value = comment;
		this.m_beforeComment = comment;
		// Counted from the field after any revert, so a rejected edit leaves the count unchanged.
		this.labelLimitCount.text = "残り" + (this.m_initCount - this.inputComment.value.Length) + "文字";
	}

	public void OnClick_Post()
	{
		LogHelper.Log("OnClick_Post");
		this.userComment = this.inputComment.value;
		if (RsUtil.IsNullOrEmpty(this.userComment))
		{
			// An empty comment is posted as the default greeting built in Init.
			this.userComment = this.inputComment.defaultText;
		}
		APIRequestUserCommentEdit aPIRequestUserCommentEdit = new APIRequestUserCommentEdit();
		aPIRequestUserCommentEdit.description = InputMessageController.CorrectStringForAPI(this.userComment);
		APIAgent.Instance.Access(aPIRequestUserCommentEdit, delegate(APIResponseUserCommentEdit res)
		{
			if (res.errorListKey == null)
			{
				this.cbSuccessForCommentEdit();
			}
			else
			{
				this.cbErrorForCommentEdit();
			}
		}, delegate(APIError e)
		{
			this.cbErrorForCommentEdit();
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForCommentEdit()
	{
		LogHelper.Log("cbSuccessForCommentEdit");
		this.FadeOut();
		UIDialogMsg.ShowDialog(string.Empty, "ユーザープロフィールを変更しました", UIDialog.CommandType.OK, delegate(int x)
		{
			if (x == RsCommandValue.OK)
			{
				// The description is stored only when OK is chosen, converted for display from
				// userComment.
				masterDataManager.Instance.UserProfile.userData.description = InputMessageController.CorrectStringForDisplay(this.userComment);
			}
		});
	}

	private void FadeOut()
	{
		RsUtil.StartCoroutineSafe(this, this.co_FadeOut());
	}

	private IEnumerator co_FadeOut()
	{
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		this.OnClick_BackButton();
		yield break;
	}

	/// <summary>
	/// Errors leave the dialog open with its text intact.
	/// </summary>
	private void cbErrorForCommentEdit()
	{
	}
}
