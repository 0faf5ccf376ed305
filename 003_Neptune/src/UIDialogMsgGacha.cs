/*
 * A message dialog for gacha screens, loaded from its own prefab. All public ShowDialog overloads
 * end in the seven-argument one. That overload fills the title, message and sub-message labels,
 * shrinks the window sprite for each one left empty, gives short messages a fixed centred height,
 * labels the button and forces a fixed panel depth. Closing first fades the canvas out, then marks
 * nodeParent as backed with the static reload flag and runs the base close.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogMsgGacha : UIDialog
{
	[SerializeField]
	private UILabel labelTitle;

	[SerializeField]
	private UILabel labelMessage;

	[SerializeField]
	private UILabel labelSubMessage;

	[SerializeField]
	private UISprite sprWindow;

	[SerializeField]
	private UISprite sprButton1;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	/// <summary>
	/// Static, so it is shared by all instances; the latest ShowDialog call sets the value that
	/// FadeOut passes to nodeParent.isReload.
	/// </summary>
	private static bool bReload;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public static UIDialogMsgGacha ShowDialogForKey(string _key, Action<int> _act = null)
	{
		SimpleMessageData simpleMessageForKey = masterDataManager.Instance.GetSimpleMessageForKey(_key);
		if (simpleMessageForKey == null)
		{
			return ShowDialog(string.Empty, "!", string.Empty, UIDialog.CommandType.OK, _act, _reload: false, UIScreen.Tag.Barrier);
		}
		// A title of "0" in the message data is cleared to mean no title, and the window then
		// shrinks by the title's height.
		if (simpleMessageForKey.MessageTitle == "0")
		{
			simpleMessageForKey.MessageTitle = string.Empty;
		}
		return ShowDialog(simpleMessageForKey.MessageTitle, simpleMessageForKey.Message, string.Empty, UIDialog.CommandType.OK, _act, _reload: false);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message)
	{
		return ShowDialog(_title, _message, string.Empty, UIDialog.CommandType.OK, null, _reload: false);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, string _subMessage)
	{
		return ShowDialog(_title, _message, _subMessage, UIDialog.CommandType.OK, null, _reload: false);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, UIDialog.CommandType _type, Action<int> _act)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload: false);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, string _subMessage, UIDialog.CommandType _type, Action<int> _act)
	{
		return ShowDialog(_title, _message, _subMessage, _type, _act, _reload: false);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, UIDialog.CommandType _type, Action<int> _act, bool _reload)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, UIDialog.CommandType _type, Action<int> _act, bool _reload, UIScreen.Tag _tag)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload, _tag);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, string _subMessage, UIDialog.CommandType _type, Action<int> _act, bool _reload)
	{
		return ShowDialog(_title, _message, _subMessage, _type, _act, _reload, UIScreen.Tag.None);
	}

	public static UIDialogMsgGacha ShowDialog(string _title, string _message, string _subMessage, UIDialog.CommandType _type, Action<int> _act, bool _reload, UIScreen.Tag _tag)
	{
		UIDialogMsgGacha uIDialogMsgGacha = RsGUIManager.ReqDialogWithTag<UIDialogMsgGacha>("Gacha/UIDialogMsgGacha", false, _act, _tag);
		if ((bool)uIDialogMsgGacha)
		{
			if ((bool)uIDialogMsgGacha.labelTitle)
			{
				uIDialogMsgGacha.labelTitle.text = _title;
			}
			if ((bool)uIDialogMsgGacha.labelMessage)
			{
				uIDialogMsgGacha.labelMessage.text = _message;
			}
			if ((bool)uIDialogMsgGacha.labelSubMessage)
			{
				uIDialogMsgGacha.labelSubMessage.text = _subMessage;
			}
			if ((bool)uIDialogMsgGacha.sprWindow)
			{
				UISprite uISprite = uIDialogMsgGacha.sprWindow;
				// Only an exact empty string shrinks the window; a null text does not compare
				// equal to string.Empty. For example, an empty title on a 40-pixel label lowers
				// the top anchor offset by 40.
				if ((bool)uIDialogMsgGacha.labelTitle && _title == string.Empty)
				{
					uISprite.topAnchor.absolute -= uIDialogMsgGacha.labelTitle.height;
				}
				if ((bool)uIDialogMsgGacha.labelMessage && _message == string.Empty)
				{
					uISprite.topAnchor.absolute -= uIDialogMsgGacha.labelMessage.height;
				}
				if ((bool)uIDialogMsgGacha.labelSubMessage && _subMessage == string.Empty)
				{
					// An empty sub-message raises the bottom anchor offset by that label's height,
					// trimming the window from below.
					uISprite.bottomAnchor.absolute += uIDialogMsgGacha.labelSubMessage.height;
				}
			}
			// Messages no taller than 136 are centred and clamped to exactly 136. For example, a
			// 100-pixel message grows to 136, while a 200-pixel one keeps its height and pivot.
			if (uIDialogMsgGacha.labelMessage.height <= 136)
			{
				uIDialogMsgGacha.labelMessage.pivot = UIWidget.Pivot.Center;
				uIDialogMsgGacha.labelMessage.overflowMethod = UILabel.Overflow.ClampContent;
				uIDialogMsgGacha.labelMessage.height = 136;
			}
			uIDialogMsgGacha.sprButton1.GetComponentInChildren<UILabel>().text = "閉じる";
			bReload = _reload;
			// Unlike UIDialogMsg, the depth is set to a fixed 99999 rather than added to the
			// current value.
			uIDialogMsgGacha.gameObject.GetComponent<UIPanel>().depth = 99999;
		}
		return uIDialogMsgGacha;
	}

	public void SetButtons(string _textYes = "", string _textNo = "")
	{
		// Only the first button is relabelled, and an empty _textYes keeps the label set in
		// ShowDialog.
		if (!RsUtil.IsEmpty(_textYes) && (bool)sprButton1 && (bool)sprButton1.GetComponentInChildren<UILabel>())
		{
			sprButton1.GetComponentInChildren<UILabel>().text = _textYes;
		}
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		// The base close runs only after the fade-out finishes, so the dialog stays visible until
		// then.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
		if ((bool)nodeParent)
		{
			nodeParent.isBacked = true;
			nodeParent.isReload = bReload;
		}
		base.OnClick_BackButton();
	}
}
