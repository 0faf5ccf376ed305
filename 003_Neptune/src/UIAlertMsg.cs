/*
 * Shows modal message dialogs through static entry points, in several layouts. The general
 * ShowDialog overloads all end in the eight-argument ShowDialog, which gets an instance from
 * RsGUIManager.ReqAlert, hides the loading indicator and calls SetupParts. The server-error and
 * network-error entry points instead call their own setup methods. Each setup picks a
 * UICompositeToggle index and a UIPartsDialogMsg depending on
 * masterDataManager.Instance.IsLoadFont: with fonts loaded it uses the plain parts and the
 * ToggleParts value, and otherwise it uses the _First parts and that value plus 5. Closing passes
 * the static bReload flag to the parent node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neptune.Common;
using UnityEngine;
using Chopin;
using UnityEngine.UI;

//---------------------------------------------------
// 通知ダイアログ先頭で表示するUI用の場所
// 
//---------------------------------------------------
public class UIAlertMsg : UIAlert
{
	#region Enums

	/// <summary>
	/// Values are toggle indices for the font-loaded layouts. The pre-font layouts sit five slots
	/// further on, so TITLE_NONE (1) becomes index 6 when fonts are not loaded.
	/// </summary>
	private enum ToggleParts
	{
		TITLE_EXIST,
		TITLE_NONE,
		SEVER_ERROR,
		NETWORK_ERROR_1ST,
		NETWORK_ERROR_2ND,
	}

	#endregion // Enums

	#region SerializeField

	// for Alert
	[SerializeField] UICompositeToggle toggle;
	/// <summary>
	/// Parts used once masterDataManager reports fonts loaded. partsNetworkError12 is booted only
	/// by the first network-error setup.
	/// </summary>
	[SerializeField] UIPartsDialogMsg partsTitleExist;
	[SerializeField] UIPartsDialogMsg partsTitleNone;
	[SerializeField] UIPartsDialogMsg partsServerError;
	[SerializeField] UIPartsDialogMsg partsNetworkError12;
	[SerializeField] UICanvasWidgetBase canvas;

	// for Alert
	[SerializeField] UIPartsDialogMsg partsTitleExist_First;
	/// <summary>
	/// Counterparts used while IsLoadFont is false, and each is chosen at the same point as its
	/// plain twin.
	/// </summary>
	[SerializeField] UIPartsDialogMsg partsTitleNone_First;
	[SerializeField] UIPartsDialogMsg partsServerError_First;
	[SerializeField] UIPartsDialogMsg partsNetworkError12_First;

	#endregion // SerializeField

	#region Field

	/// <summary>
	/// When set, OnClick_BackButton flags the parent and calls this instead of closing through the
	/// base class. It takes priority over Callback.
	/// </summary>
	public System.Action CloseAction;

	//追加
	public System.Action<int> Callback;

	private bool isExit = false;
	/// <summary>
	/// Set only by SetupParts and read by SetButtons. The server-error and network-error setups
	/// leave it unchanged.
	/// </summary>
	private UIPartsDialogMsg partsNow = null;

	#endregion // Field

	/// <summary>
	/// Static, so it is shared by every instance. Each ShowDialog call overwrites it, and any
	/// dialog closed later passes the latest value. For example, if A is shown with reload true and
	/// then B with false, closing A passes false.
	/// </summary>
	private static bool bReload = false;

	/// <summary>
	/// The layout is chosen by whether the title is empty per RsUtil.IsEmpty, then split by font
	/// state.
	/// </summary>
	private void SetupParts(string title, string main, string sub, CommandType type, bool isExit = false)
	{
		ToggleParts index;
		if (!RsUtil.IsEmpty(title))
		{
			index = ToggleParts.TITLE_EXIST;
			if(masterDataManager.Instance.IsLoadFont) {
				partsNow = partsTitleExist;
			}else
			{
				partsNow = partsTitleExist_First;
			}
		}
		else
		{
			index = ToggleParts.TITLE_NONE;
			if(masterDataManager.Instance.IsLoadFont) {
				partsNow = partsTitleNone;
			}
			else
			{
				partsNow = partsTitleNone_First;
			}
		}
		// An unset part is reported with its arguments and chosen toggle index.
		if (partsNow == null)
		{
			LogHelper.LogError(
				$"title = {title}, main = {main},sub = {sub}, toggleIndexNum = {index}");
		}
		if(masterDataManager.Instance.IsLoadFont) {
			toggle.indexValue = ((int)index);
		}else {
			// The offset selects the pre-font slot, for example TITLE_EXIST (0) becomes 5.
			toggle.indexValue = ((int)index) + 5;
		}
		partsNow.Boot(title, main, sub, (int)type);
		if(isExit) partsNow.SetExit();
	}

	/// <summary>
	/// Always boots with CommandType.OK and an empty sub message, then relabels the first button
	/// with buttonText and clears the second. When is2nd is true, SetExit is applied to the same
	/// variant that was booted.
	/// </summary>
	private void SetupPartsServerError(string title, string main, string buttonText, bool is2nd){
		if(masterDataManager.Instance.IsLoadFont) {
			toggle.indexValue = ((int)ToggleParts.SEVER_ERROR);
			partsServerError.Boot(title, main, string.Empty, (int)CommandType.OK);
			partsServerError.SetButtons(buttonText, string.Empty);
		} else {
			toggle.indexValue = ((int)ToggleParts.SEVER_ERROR) + 5;
			partsServerError_First.Boot(title, main, string.Empty, (int)CommandType.OK);
			partsServerError_First.SetButtons(buttonText, string.Empty);
		}
		isExit = is2nd;
		if(is2nd){
			if(masterDataManager.Instance.IsLoadFont) {
				partsServerError.SetExit();
			} else {
				partsServerError_First.SetExit();
			}
		}
	}
	private void SetupPartsNetWorkError1st(string title, string main){
		if(masterDataManager.Instance.IsLoadFont) {
			toggle.indexValue = ((int)ToggleParts.NETWORK_ERROR_1ST);
			partsNetworkError12.Boot(title, main, string.Empty, (int)CommandType.OK);
		}else {
			toggle.indexValue = ((int)ToggleParts.NETWORK_ERROR_1ST) + 5;
			partsNetworkError12_First.Boot(title, main, string.Empty, (int)CommandType.OK);
		}
	}

	/// <summary>
	/// Only switches the toggle and boots nothing, so the slot shows whatever content that part
	/// already holds.
	/// </summary>
	private void SetupPartsNetWorkError2nd(){
		if(masterDataManager.Instance.IsLoadFont) {
			toggle.indexValue = ((int)ToggleParts.NETWORK_ERROR_2ND);
		} else {
			toggle.indexValue = ((int)ToggleParts.NETWORK_ERROR_2ND) + 5;
		}
	}
	//---------------------------------------------------
	// アラートを出す
	//---------------------------------------------------
	#region アラートを出す

	#region Animation

	/// <summary>
	/// 初期化時Animation
	/// </summary>
	protected override IEnumerator Init()
	{
		// Only the canvas-in step runs here. The fade-in waits for OnShown.
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	/// <summary>
	/// Returns the Coroutine so a caller can yield on it before closing.
	/// </summary>
	public Coroutine FadeOut()
	{
		return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
	}

	#endregion // Animation

	/// <summary>
	/// Looks up message text by key. With no entry, it shows an untitled "!" dialog with the
	/// Barrier tag and no reload. A stored title of "0" is cleared, so that entry gets the
	/// TITLE_NONE layout.
	/// </summary>
	public static UIAlertMsg ShowDialogForKey(string _key, System.Action<int> _act = null)
	{
		SimpleMessageData data = masterDataManager.Instance.GetSimpleMessageForKey(_key);	// 通知の内容
		if( data == null )
		{
			return ShowDialog(string.Empty, "!", string.Empty, CommandType.OK, _act, false, UIScreen.Tag.Barrier, false);
		}
		if(data.MessageTitle == "0")
		{
			data.MessageTitle = string.Empty;
		}
		UIAlertMsg ret = ShowDialog(data.MessageTitle, data.Message, string.Empty, CommandType.OK, _act );
		return ret;
	}

	/// <summary>
	/// 【追加場所起動】
	/// コマンドを「OKボタンのみ」で表示
	/// </summary>
	/// <param name="_title"></param>
	/// <param name="_message"></param>
	/// <returns></returns>
	public static UIAlertMsg ShowDialog(string _title, string _message)
	{
		return ShowDialog(_title, _message, string.Empty, CommandType.OK, null, false, UIScreen.Tag.None, false);
	}
	/// <summary>
	/// These short overloads fill omitted arguments with an empty sub message, CommandType.OK, no
	/// callback, no reload, UIScreen.Tag.None and isExit false.
	/// </summary>
	public static UIAlertMsg ShowDialog(string _title, string _message, string _subMessage)
	{
		return ShowDialog(_title, _message, _subMessage, CommandType.OK, null, false, UIScreen.Tag.None, false);
	}
	public static UIAlertMsg ShowDialog(string _title, string _message, CommandType _type, System.Action<int> _act)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, false, UIScreen.Tag.None, false);
	}
	public static UIAlertMsg ShowDialog(string _title, string _message, string _subMessage, CommandType _type, System.Action<int> _act)
	{
		return ShowDialog(_title, _message, _subMessage, _type, _act, false, UIScreen.Tag.None, false);
	}
	public static UIAlertMsg ShowDialog(string _title, string _message, CommandType _type, System.Action<int> _act, bool _reload, bool isExit = false)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload, UIScreen.Tag.None, isExit);
	}
	public static UIAlertMsg ShowDialog(string _title, string _message, CommandType _type, System.Action<int> _act, bool _reload, UIScreen.Tag _tag)
	{
		return ShowDialog(_title, _message, string.Empty, _type, _act, _reload, _tag, false);
	}
	public static UIAlertMsg ShowDialog(string _title, string _message, string _subMessage, CommandType _type, System.Action<int> _act, bool _reload)
	{
		return ShowDialog(_title, _message, _subMessage, _type, _act, _reload, UIScreen.Tag.None, false);
	}

	/// <summary>
	/// Requests the prefab named "UIAlertMsg" with the button callback. Every caller checks the
	/// result through Unity's bool conversion before configuring it.
	/// </summary>
	private static UIAlertMsg GetMsgBase(System.Action<int> _act, UIScreen.Tag _tag = UIScreen.Tag.None){
		UIAlertMsg ret = RsGUIManager.ReqAlert<UIAlertMsg>("UIAlertMsg", false, _act);
		return ret;
	}
	/// <summary>
	/// The size value is appended in parentheses on the last line, for example 512 gives "(512)",
	/// and the dialog is flagged with isExit.
	/// </summary>
	public static UIAlertMsg ShowDialogMemoryError(int mem){
		string message = "端末の空き容量が不足しているため\n容量を減らしてから\nアプリの起動をしてください\n(" + mem + ")"; 
		return ShowDialog(string.Empty, message, string.Empty, CommandType.OK, null, false, UIScreen.Tag.None, true);
	}
	public static UIAlertMsg ShowDialogServerError(string title, string main, System.Action<int> act, string buttonText = "OK", bool is2nd = false){
		UIAlertMsg ret = GetMsgBase( act );
		if( ret )
		{
		ret.SetupPartsServerError(title, main, buttonText, is2nd);
		}
		return ret;
	}
	public static UIAlertMsg ShowDialogNetworkError1st(string title, string main, System.Action<int> act){
		UIAlertMsg ret = GetMsgBase( act );
		if( ret )
		{
		ret.SetupPartsNetWorkError1st(title, main);
			return ret;
	}
		return ret;
	}
	public static UIAlertMsg ShowDialogNetworkError2nd(System.Action<int> act){
		UIAlertMsg ret = GetMsgBase( act );
		if( ret )
		{
		ret.SetupPartsNetWorkError2nd();
		}
		return ret;
	}

	/// <summary>
	/// Order matters: the loading indicator is hidden first, then the parts are set up, then the
	/// static reload flag is stored. None of this happens if no instance was obtained.
	/// </summary>
	public static UIAlertMsg ShowDialog(string _title, string _message, string _subMessage, CommandType _type, System.Action<int> _act, bool _reload, UIScreen.Tag _tag, bool isExit = false)
	{
		UIAlertMsg ret = GetMsgBase( _act ,_tag);
		if( ret )
		{
			UIDialogLoadingConnect.SetForceHide();
			ret.SetupParts(_title, _message, _subMessage, _type, isExit);
			UIAlertMsg.bReload = _reload;
		}
		return ret;
	}

	#endregion // アラートを出す

	/// <summary>
	/// Forwards to whichever part SetupParts last chose.
	/// </summary>
	public void SetButtons(string _textYes = "", string _textNo = "")
	{
		partsNow.SetButtons( _textYes, _textNo );
	}

	/// <summary>
	/// [追加場所起動用]cmdにOKが単独で来るケースは無いので、疎通確認用に仕込んでおく
	/// </summary>
	private void OnClick_OKButton()
	{
		// OK is handled exactly as a back press.
		OnClick_BackButton();
	}


	/// <summary>
	/// Priority is CloseAction, then Callback, then the base close. In the Callback branch the
	/// button index comes from UIButtonTween.lastButtonClicked, and this method neither flags the
	/// parent nor closes the dialog itself.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (CloseAction != null)
		{
			if( nodeParent )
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
			if( nodeParent )
			{
				nodeParent.isBacked = true;
				nodeParent.isReload = bReload;
			}
			base.OnClick_BackButton();
		}
	}

	/// <summary>
	/// Always flags the parent and closes through the base handler, ignoring CloseAction and
	/// Callback.
	/// </summary>
	public void Close()
	{
		if( nodeParent )
		{
			nodeParent.isBacked = true;
			nodeParent.isReload = bReload;
		}
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Logs a warning, then quits through NpDeviceInfo.DeviceExit.
	/// </summary>
	private void OnClick_EndGame()
	{
		LogHelper.LogWarning("@@@ DeviceExit()");
		NpDeviceInfo.DeviceExit();
	}
}
