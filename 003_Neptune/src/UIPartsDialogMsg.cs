/*
 * Sets up a dialog's title, main and sub text and decides which buttons are visible. Boot must run
 * first. It hides both exit buttons, shows either yes/no or the close button by type, lays out the
 * table once, and stores the type that SetButtons reads later. SetExit then switches the dialog to
 * the single exit button, and RemoveAnchor detaches the listed widgets from their anchor targets.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIPartsDialogMsg : MonoBehaviour
{
#region properties

	[SerializeField] private UITable			table			= null;
	
	// ダイアログメッセージ
	[SerializeField] private UILabel			titleLabel		= null;
	[SerializeField] private UILabel			mainLabel		= null;
	[SerializeField] private UILabel			subLabel		= null;

	// {"はい"と"いいえ"}ボタン
	[SerializeField] private UIButtonTween		yesButton		= null;
	[SerializeField] private UILabel			yesLabel		= null;
	[SerializeField] private UIButtonTween		noButton		= null;
	[SerializeField] private UILabel			noLabel			= null;

	// 閉じるボタン
	[SerializeField] private UIButtonTween		closeButton		= null;
	[SerializeField] private UILabel			closeLabel		= null;

	// {"もう一度遊ぶ"と"ここでおしまい"}ボタン
	[SerializeField] private UIButtonTween		exitRetryButton	= null;
	// ここでおしまいボタン
	[SerializeField] private UIButtonTween		exitButton		= null;

	[SerializeField]
	private List<UIWidget>                      anchorWidgetList;

	// ダイアログの種類
	private int									buttonType;

#endregion

	// Getter
	public UILabel GetMainLabel() { return this.mainLabel; }

#region methods

	/*
	 * No.000 - ボタンなし
	 * No.001 - 通常はい/ｲｲｴ
	 * No.002 - ﾆﾝｹﾞﾝ/ｵﾆ
	 * No.003 - ｼﾞﾝﾄﾛｳ/ﾓｳﾆﾝｹﾞﾝ
	 */
	public void Boot(string titleLabel, string mainLabel, string subLabel, int buttonType)
	{
		// ラベル
		if (this.titleLabel != null && titleLabel != null)	{ this.titleLabel.text = titleLabel; }
		// A null argument keeps the label's existing text.
		if (this.mainLabel != null && mainLabel != null)	{ this.mainLabel.text = mainLabel; }
		if (this.subLabel != null && subLabel != null)		{ this.subLabel.text = subLabel; }

		// キャンペーン用のボタン
		if (this.exitRetryButton != null)	{ this.exitRetryButton.gameObject.SetActive(false); }
		// Both exit buttons start hidden on every Boot; only SetExit shows one again.
		if (this.exitButton != null)		{ this.exitButton.gameObject.SetActive(false); }

		// ボタン
		switch (buttonType)
		{
		// closeButton is not null-checked in any branch, so it must be assigned before Boot is
		// called.
		case 0:	// No.000では閉じるボタンのみ
			if (this.yesButton != null)		{ this.yesButton.gameObject.SetActive(false); }
			if (this.noButton != null)		{ this.noButton.gameObject.SetActive(false); }
			this.closeButton.gameObject.SetActive(true);
			break;
		// Types 1 to 3 look the same here: yes and no are shown, and close is hidden.
		case 1:	// No.001,002,003ははいいえボタン
		case 2:
		case 3:
			if (this.yesButton != null)		{ this.yesButton.gameObject.SetActive(true); }
			if (this.noButton != null)		{ this.noButton.gameObject.SetActive(true); }
			this.closeButton.gameObject.SetActive(false);
			break;
		// Any unknown type falls back to the close-only layout of type 0.
		default:// それ以外も閉じるボタンのみ
			if (this.yesButton != null)		{ this.yesButton.gameObject.SetActive(false); }
			if (this.noButton != null)		{ this.noButton.gameObject.SetActive(false); }
			this.closeButton.gameObject.SetActive(true);
			break;
		}

		// table再配置
		if (this.table != null)
		{
			// The table is laid out once and then disabled.
			this.table.Reposition();
			this.table.enabled = false;
		}

		// Stored for SetButtons; before any Boot call it is 0.
		this.buttonType = buttonType;
	}

	public void SetExit()
	{
		if (this.closeButton != null)		{ this.closeButton.gameObject.SetActive(false); }
		if (this.yesButton != null)			{ this.yesButton.gameObject.SetActive(false); }
		if (this.noButton != null)			{ this.noButton.gameObject.SetActive(false); }
		if (this.exitRetryButton != null)	{ this.exitRetryButton.gameObject.SetActive(false); }
		// The retry variant stays hidden, and only the plain exit button is shown.
		if (this.exitButton != null)		{ this.exitButton.gameObject.SetActive(true); }
	}

	public void SetButtons(string _textYes="" , string _textNo="")
	{
		// The yes text goes to both the yes and close labels, because only one of those buttons is
		// visible for a given type.
		if(this.buttonType != 0)
		{
			if (!RsUtil.IsEmpty(_textYes))
			{
				if(this.yesLabel != null)	{ yesLabel.text = _textYes; }
				if(this.closeLabel != null)	{ closeLabel.text = _textYes; }
			}
			if(!RsUtil.IsEmpty(_textNo) && this.noLabel != null)	{ noLabel.text = _textNo; }
		}
		else
		{
			// For type 0 only the yes/close text applies, and any no text is ignored; empty
			// arguments leave labels unchanged.
			if (!RsUtil.IsEmpty(_textYes))
			{
				if(this.yesLabel != null)	{ yesLabel.text = _textYes; }
				if(this.closeLabel != null)	{ closeLabel.text = _textYes; }
			}
		}
	}

	public void RemoveAnchor()
	{
		// Every widget in the list has all four anchor targets cleared, so it no longer follows
		// those targets.
		foreach (UIWidget widget in this.anchorWidgetList)
		{
			widget.bottomAnchor.target = null;
			widget.leftAnchor.target   = null;
			widget.rightAnchor.target  = null;
			widget.topAnchor.target    = null;
		}
	}
	
#endregion
}
