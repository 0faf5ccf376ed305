/*
 * Runs the main menu dialog, where each button handler opens one destination. Some handlers open a
 * web page dialog with a fixed title and path. Others request another dialog, which opens on top
 * of this one, or a new screen, and most screen requests then close this menu through the
 * back-button path. The ask-form button gets its URL from the server before opening it. Going to
 * the title runs the optional Callback first and then forces the move to the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMenu : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	public Action Callback;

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

	/// <summary>
	/// Only calls the base, so OnClick_BackButton and base.OnClick_BackButton close the menu the
	/// same way here.
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// OnClick_Info and OnClick_Code open the same page path with the pager frame; only their
	/// titles differ.
	/// </summary>
	private void OnClick_Info()
	{
		UIDialogWebView.ShowDialog("お知らせ一覧", "information/InformationList/?category=1&displayPlaceBit=4", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER, false, false);
	}

	private void OnClick_Faq()
	{
		UIDialogWebView.ShowDialog("よくある質問", "simpleView/Index?page=Faq&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_Present()
	{
		RsGUIManager.ReqDialog("Others/UIDialogPresentBox");
	}

	private void OnClick_Item()
	{
		RsGUIManager.ReqDialog("Others/UIDialogItemList");
	}

	private void OnClick_Friend()
	{
		RsGUIManager.ReqDialog("Others/UIDialogFriendMenu");
	}

	private void OnClick_Code()
	{
		UIDialogWebView.ShowDialog("お知らせ", "information/InformationList/?category=1&displayPlaceBit=4", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER, false, false);
	}

	private void OnClick_Settings()
	{
		RsGUIManager.ReqDialog("Others/UIDialogSetting");
	}

	private void OnClick_Shop()
	{
		RsGUIManager.ReqDialog("Others/UIDialogShop");
	}

	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpList/?isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// The new screen is requested before the menu closes itself; the screen handlers below follow
	/// the same order.
	/// </summary>
	private void OnClick_TopPage()
	{
		RsGUIManager.ReqScreen("UIScreenTop");
		base.OnClick_BackButton();
	}

	private void OnClick_Invite()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "information/InformationEventView", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER, false, false);
	}

	/// <summary>
	/// Only closes the menu.
	/// </summary>
	private void OnClick_Logbo()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Profile()
	{
		// Points the shared profile target at the player's own id before the profile dialog is
		// requested. UIDialogMessage reads the same profileWork.TargetUserId when it loads a
		// board.
		masterDataManager.profileWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile");
	}

	private void OnClick_Quest()
	{
		RsGUIManager.ReqScreen("Quest/UIScreenWorldQuestList");
		base.OnClick_BackButton();
	}

	private void OnClick_Colosseum()
	{
		RsGUIManager.ReqScreen("Colosseum/UIScreenColosseumTop");
		OnClick_BackButton();
	}

	private void OnClick_Social()
	{
		RsGUIManager.ReqScreen("UIScreenSocialTop");
		OnClick_BackButton();
	}

	public void OnClick_Castle()
	{
		RsGUIManager.ReqScreen("Town/UIScreenCastleTop");
		OnClick_BackButton();
	}

	private void OnClick_CoinPark()
	{
		RsGUIManager.ReqScreen("Town/UIScreenCoinExchangeTop");
		OnClick_BackButton();
	}

	private void OnClick_Black()
	{
		RsGUIManager.ReqScreen("Town/UIScreenBlackMarketTop");
		OnClick_BackButton();
	}

	private void OnClick_Omega()
	{
	}

	private void OnClick_Status()
	{
		RsGUIManager.ReqDialog("UIDialogHomeRankPopup");
	}

	/// <summary>
	/// Unlike the other dialog buttons, this one also closes the menu after requesting the notice
	/// dialog.
	/// </summary>
	private void OnClick_Notice()
	{
		RsGUIManager.ReqDialog("Others/UIDialogNotice");
		OnClick_BackButton();
	}

	private void OnClick_OfficialSite()
	{
		Application.OpenURL("http://game-official.example");
	}

	private void OnClick_CaptureInformation()
	{
		RsGUIManager.ReqDialog("Others/UIDialogCaptureInformation");
	}

	private void OnClick_AskForm()
	{
		// The URL comes from the server response and is opened only when it is non-null. A failed
		// request reaches the empty error delegate, so nothing happens.
		APIRequestSystemGetCompassUrl aPIRequestSystemGetCompassUrl = new APIRequestSystemGetCompassUrl();
		APIAgent.Instance.Access(aPIRequestSystemGetCompassUrl, delegate(uCompassUrl res)
		{
			if (res.compassUrl != null)
			{
				Application.OpenURL(res.compassUrl);
			}
		}, delegate
		{
		});
	}

	private void OnClick_GotoTitle()
	{
		// Callback is optional and runs before ForceMoveTop.
		if (Callback != null)
		{
			Callback();
		}
		UISupporter.ForceMoveTop();
	}
}
