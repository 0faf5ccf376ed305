/*
 * Comment-entry dialog. Init empties the input, shows the placeholder toggle and writes the
 * remaining-character label. CommentChanged runs on each edit and updates the placeholder, the
 * counter and whether the edit button is on. Onclick_Yes passes the raw input text to Callback and
 * closes through the back-button path.
 */
using UnityEngine;
using System.Collections;

public class UIDialogWorldChatEdit : UIDialog {
	[SerializeField]
	UICanvasWidgetBase canvas;

	[SerializeField]
	UIInput inputComment;
	[SerializeField]
	UICompositeToggle Toggle_labelComment;
	[SerializeField]
	UICompositeToggle Toggle_CommentEditBtn;
	[SerializeField]
	UILabel Label_LimitCount;
	[HideInInspector]
	public int LimitCount = 100;

	[HideInInspector]
	public System.Action<string> Callback;

	string m_beforeComment;
	string m_textComment = string.Empty;

	protected override IEnumerator Init(){
		m_beforeComment = string.Empty;

		Toggle_CommentEditBtn.booleanValue = false;

		// m_beforeComment is empty here, so the counter starts at LimitCount.
		m_textComment = m_beforeComment;
		inputComment.@value = string.Empty;
		Toggle_labelComment.booleanValue = true;
		int remaining = LimitCount - m_textComment.Length;
		if (Label_LimitCount != null) {
			Label_LimitCount.text = "最大" + LimitCount + "文字 (残り" + remaining + "文字)";
		}

		canvas.CanvasIn ();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		this.StartCoroutineSafe(canvas.FadeIn (false));
	}
		
	public void CommentChanged(){
		string convCmt = inputComment.value;
		convCmt = InputMessageController.CorrectUserInput (convCmt);
		// The placeholder decision uses the corrected text, while the counter and button below use
		// the raw input.
		if (RsUtil.IsNullOrEmpty (convCmt) == true) {
			Toggle_labelComment.booleanValue = true;
		} else {
			Toggle_labelComment.booleanValue = false;
		}

		m_textComment = inputComment.value;
		// With LimitCount 100 and 30 characters the label says 70 remain. Longer input gives a
		// negative number.
		int remaining = LimitCount - m_textComment.Length;
		if (Label_LimitCount != null) {
			Label_LimitCount.text = "最大" + LimitCount + "文字 (残り" + remaining + "文字)";
		}

		// The button turns on whenever the input differs from the starting text. Because that text
		// is empty, this means whenever anything is typed.
		Toggle_CommentEditBtn.booleanValue = (m_beforeComment != inputComment.value);
	}

	void Onclick_Yes(){
		if (Callback != null) {
			// The raw, uncorrected input is what the callback receives.
			Callback (this.inputComment.value);
		}
		// 自身を閉じる
		base.OnClick_BackButton ();
	}
}
