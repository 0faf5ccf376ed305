/*
 * A general message dialog. Every public ShowDialog overload funnels into the eight-argument
 * ShowDialog, which requests an instance from RsGUIManager, chooses a layout in SetupParts, stores
 * the reload flag and lifts the panel above the screen barrier. The server and network error
 * variants set their layout index directly and skip the reload flag. Buttons are collected and
 * enabled once the fade-in ends. Closing disables them and hands off to CloseAction, Callback or
 * the base close, in that order.
 */
using System;
using System.Collections;
using Neptune.Common;
using UnityEngine;

public class UIDialogMsg : UIDialog
{
	/// <summary>
	/// The ordinals match the indexes of the toggle's children: 0 titled, 1 untitled, 2 server
	/// error, 3 and 4 network error.
	/// </summary>
	private enum ToggleParts
	{
		TITLE_EXIST,
		TITLE_NONE,
		SEVER_ERROR,
		NETWORK_ERROR_1ST,
		NETWORK_ERROR_2ND
	}

	[SerializeField]
	private UICompositeToggle toggle;

	[SerializeField]
	private UIPartsDialogMsg partsTitleExist;

	[SerializeField]
	private UIPartsDialogMsg partsTitleNone;

	[SerializeField]
	private UIPartsDialogMsg partsServerError;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	public Action CloseAction;

	public Action<int> Callback;

	private UIPartsDialogMsg partsNow;

	/// <summary>
	/// Set only by the OK button, so OnClick_BackButton can tell an OK close from any other close.
	/// </summary>
	private bool m_isOkBtn;

	private UIDialog.CommandType m_commandType;

	public UIButtonTween[] buttonArray;

	/// <summary>
	/// Static, so it is shared by all instances; the last ShowDialog call decides the value that
	/// any later close passes on to nodeParent.isReload.
	/// </summary>
	private static bool bReload;

	private void SetupParts(string title, string main, string sub, UIDialog.CommandType type, bool isExit = false)
	{
		ToggleParts toggleParts;
		// An empty title selects the untitled layout, so callers hide the title by passing an
		// empty string.
		if (!RsUtil.IsEmpty(title))
		{
			toggleParts = ToggleParts.TITLE_EXIST;
			partsNow = partsTitleExist;
		}
		else
		{
			toggleParts = ToggleParts.TITLE_NONE;
			partsNow = partsTitleNone;
		}
		if (partsNow == null)
		{
			// Logs the texts and the chosen layout when the serialized part for that layout is not
			// set.
			LogHelper.LogError("title = " + title + ", main = " + main + ",sub = " + sub + ", toggleIndexNum = " + toggleParts);
		}
		toggle.indexValue = (int)toggleParts;
		m_commandType = type;
		partsNow.Boot(title, main, sub, (int)type);
		if (isExit)
		{
			partsNow.SetExit();
		}
	}

	private void SetupPartsServerError(string title, string main, string buttonText, bool is2nd)
	{
		// Index 2 is SEVER_ERROR. The server error part takes a single button, and is2nd switches
		// it to the exit form.
		toggle.indexValue = 2;
		partsServerError.Boot(title, main, string.Empty, 0);
		partsServerError.SetButtons(buttonText, string.Empty);
		if (is2nd)
		{
			partsServerError.SetExit();
		}
	}

	private void SetupPartsNetWorkError1st()
	{
		toggle.indexValue = 3;
	}

	private void SetupPartsNetWorkError2nd()
	{
		toggle.indexValue = 4;
	}

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		// Reset on each Init, so an earlier OK press does not carry over into this showing.
		m_isOkBtn = false;
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, PlayFadeIn());
	}

	private IEnumerator PlayFadeIn()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		// buttonArray is filled only here, after the fade-in, so every button found under the
		// dialog is enabled only once it is fully shown.
		buttonArray = GetComponentsInChildren<UIButtonTween>();
		SetEnableAllButton(isEnable: true);
	}

	public UnityEngine.Coroutine FadeOut()
	{
		return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
	}

	public static UIDialogMsg ShowDialogForKey(string _key, Action<int> _act = null)
	{
		SimpleMessageData simpleMessageForKey = masterDataManager.Instance.GetSimpleMessageForKey(_key);
		if (simpleMessageForKey == null)
		{
			// An unknown key still shows a dialog, untitled with the text "!" and under the
			// Barrier tag, rather than returning nothing.
			return ShowDialog(string.Empty, "!", string.Empty, UIDialog.CommandType.OK, _act, _reload: false, UIScreen.Tag.Barrier);
		}
		// A title of "0" in the message data means no title; it is cleared so that SetupParts
		// picks the untitled layout.
		if (simpleMessageForKey.MessageTitle == "0")
		{
			simpleMessageForKey.MessageTitle = string.Empty;
		}
		return ShowDialog(simpleMessageForKey.MessageTitle, simpleMessageForKey.Message, string.Empty, UIDialog.CommandType.OK, _act, _reload: false);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message)
	{
		return ShowDialog(_title, _message, string.Empty, UIDialog.CommandType.OK, null, _reload: false);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, string _subMessage)
	{
		return ShowDialog(_title, _message, _subMessage, UIDialog.CommandType.OK, null, _reload: false);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, UIDialog.CommandType _type, Action<int> _act = null)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload: false);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, string _subMessage, UIDialog.CommandType _type, Action<int> _act = null)
	{
		return ShowDialog(_title, _message, _subMessage, _type, _act, _reload: false);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, UIDialog.CommandType _type, Action<int> _act, bool _reload, bool isExit = false)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload, UIScreen.Tag.None, isExit);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, UIDialog.CommandType _type, Action<int> _act, bool _reload, UIScreen.Tag _tag)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload, _tag);
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, string _subMessage, UIDialog.CommandType _type, Action<int> _act, bool _reload)
	{
		return ShowDialog(_title, _message, _subMessage, _type, _act, _reload, UIScreen.Tag.None);
	}

	private static UIDialogMsg GetMsgBase(Action<int> _act, UIScreen.Tag _tag = UIScreen.Tag.None)
	{
		return RsGUIManager.ReqDialogWithTag<UIDialogMsg>("UIDialogMsg", false, _act, _tag);
	}

	public static UIDialogMsg ShowDialogServerError(string title, string main, Action<int> act, string buttonText = "OK", bool is2nd = false)
	{
		UIDialogMsg msgBase = GetMsgBase(act);
		if ((bool)msgBase)
		{
			msgBase.SetupPartsServerError(title, main, buttonText, is2nd);
			msgBase.SetFrontOf(RsSingleton<RsGUIManager>.Instance.ScreenBarrier);
			// Adds 9999 to the panel's current depth so the dialog draws above other panels; the
			// other show methods do the same.
			msgBase.gameObject.GetComponent<UIPanel>().depth += 9999;
		}
		return msgBase;
	}

	public static UIDialogMsg ShowDialogNetworkError1st(Action<int> act)
	{
		UIDialogMsg msgBase = GetMsgBase(act);
		if ((bool)msgBase)
		{
			msgBase.SetupPartsNetWorkError1st();
			msgBase.SetFrontOf(RsSingleton<RsGUIManager>.Instance.ScreenBarrier);
			msgBase.gameObject.GetComponent<UIPanel>().depth += 9999;
		}
		return msgBase;
	}

	public static UIDialogMsg ShowDialogNetworkError2nd(Action<int> act)
	{
		UIDialogMsg msgBase = GetMsgBase(act);
		if ((bool)msgBase)
		{
			msgBase.SetupPartsNetWorkError2nd();
			msgBase.SetFrontOf(RsSingleton<RsGUIManager>.Instance.ScreenBarrier);
			msgBase.gameObject.GetComponent<UIPanel>().depth += 9999;
		}
		return msgBase;
	}

	public static UIDialogMsg ShowDialog(string _title, string _message, string _subMessage, UIDialog.CommandType _type, Action<int> _act, bool _reload, UIScreen.Tag _tag, bool isExit = false)
	{
		UIDialogMsg msgBase = GetMsgBase(_act, _tag);
		if ((bool)msgBase)
		{
			UIDialogLoadingConnect.SetForceHide();
			msgBase.SetupParts(_title, _message, _subMessage, _type, isExit);
			bReload = _reload;
			msgBase.SetFrontOf(RsSingleton<RsGUIManager>.Instance.ScreenBarrier);
			msgBase.gameObject.GetComponent<UIPanel>().depth += 9999;
		}
		return msgBase;
	}

	public void SetButtons(string _textYes = "", string _textNo = "")
	{
		partsNow.SetButtons(_textYes, _textNo);
	}

	public void SetEnableAllButton(bool isEnable)
	{
		foreach (UIButtonTween uIButtonTween in buttonArray)
		{
			UISupporter.SetEnableButtonTween(uIButtonTween, isEnable);
		}
	}

	private void OnClick_OKButton()
	{
		SetEnableAllButton(isEnable: false);
		m_isOkBtn = true;
		OnClick_BackButton();
	}

	public override void OnClick_BackButton()
	{
		SetEnableAllButton(isEnable: false);
		// On a close that did not come through OK, for a command type other than value 0, a
		// lastButtonClicked of 1 is rewritten to 5 before any callback reads it. Pressing OK sets
		// m_isOkBtn first, so that path keeps 1.
		if (!m_isOkBtn && m_commandType != 0 && UIButtonTween.lastButtonClicked == 1)
		{
			UIButtonTween.lastButtonClicked = 5;
		}
		// CloseAction wins over Callback. Only the CloseAction path and the default path mark
		// nodeParent as backed with the reload flag, and the Callback path does not close the
		// dialog here.
		if (CloseAction != null)
		{
			if ((bool)nodeParent)
			{
				nodeParent.isBacked = true;
				nodeParent.isReload = bReload;
			}
			CloseAction();
		}
		else if (Callback != null)
		{
			Callback(UIButtonTween.lastButtonClicked);
		}
		else
		{
			if ((bool)nodeParent)
			{
				nodeParent.isBacked = true;
				nodeParent.isReload = bReload;
			}
			base.OnClick_BackButton();
		}
	}

	public void Close()
	{
		// Closes at once, skipping CloseAction, Callback and the button disabling in
		// OnClick_BackButton.
		if ((bool)nodeParent)
		{
			nodeParent.isBacked = true;
			nodeParent.isReload = bReload;
		}
		base.OnClick_BackButton();
	}

	private void OnClick_EndGame()
	{
		LogHelper.LogWarning("@@@ DeviceExit()");
		NpDeviceInfo.DeviceExit();
	}
}
