using UnityEngine;

/// <summary>
/// 街CP特別イベント.
/// </summary>
public class UIMonsterSubjugation {
	/// <summary>
	/// Homeに戻る.
	/// </summary>
	public static void OnClick_Home()
	{
		// Returns to the my page screen.
		UISupporter.ReqScreenMyPage();
	}

	/// <summary>
	/// ヘルプ.
	/// </summary>
	public static void OnClick_Help()
	{
		// Help opens in a web view with an OK-only command.
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", UIDialog.CommandType.OK, null);
	}

	/// <summary>
	/// キャッスルに戻る.
	/// </summary>
	public static void OnClick_Castle()
	{
		RsGUIManager.ReqScreen("Town/UIScreenCastleTop", true);
	}
}
