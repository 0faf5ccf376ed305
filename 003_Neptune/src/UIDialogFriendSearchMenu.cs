/*
 * Lets the player choose how to look for friends and moves them to the next dialog. Each choice
 * closes this menu with OnClick_BackButton before opening the next one. ID and name searches open
 * the same search dialog and differ only in the DialogType set on it. Recommend and bookmark first
 * send an API request, and only its success callback closes the menu and opens the result dialog.
 * The result dialog's Init waits until DialogType is no longer NONE, so setting it right after
 * ReqDialog is what lets that dialog continue.
 */
using UnityEngine;

public class UIDialogFriendSearchMenu : UIDialog
{
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_SearchIDButton()
	{
		OnClick_BackButton();
		UIDialogFriendSearch uIDialogFriendSearch = RsGUIManager.ReqDialog<UIDialogFriendSearch>("Others/UIDialogFriendSearch");
		uIDialogFriendSearch.DialogType = UIDialogFriendSearch.eDialogFriendSearchType.ID;
	}

	private void OnClick_SearchNameButton()
	{
		OnClick_BackButton();
		UIDialogFriendSearch uIDialogFriendSearch = RsGUIManager.ReqDialog<UIDialogFriendSearch>("Others/UIDialogFriendSearch");
		uIDialogFriendSearch.DialogType = UIDialogFriendSearch.eDialogFriendSearchType.NAME;
	}

	private void OnClick_SearchNarrowButton()
	{
		OnClick_BackButton();
		// The narrow dialog gets no DialogType here, so its mode stays at its default, ID.
		UIDialogFriendSearchNarrow uIDialogFriendSearchNarrow = RsGUIManager.ReqDialog<UIDialogFriendSearchNarrow>("Others/UIDialogFriendSearchNarrow");
	}

	private void OnClick_SearchRecommendButton()
	{
		APIRequestFriendSearchRecommend aPIRequestFriendSearchRecommend = new APIRequestFriendSearchRecommend();
		// The menu stays open until the reply arrives, and the error callback does nothing, so a
		// failed request leaves the player on this menu.
		APIAgent.Instance.Access<uFriendSearch>(aPIRequestFriendSearchRecommend, cbSuccessForSearch, cbErrorForSearch);
	}

	private void cbSuccessForSearch(uFriendSearch res)
	{
		OnClick_BackButton();
		UIDialogFriendSearchResult uIDialogFriendSearchResult = RsGUIManager.ReqDialog<UIDialogFriendSearchResult>("Others/UIDialogFriendSearchResult");
		uIDialogFriendSearchResult.DialogType = UIDialogFriendSearchResult.eDialogFriendSearchResultType.RECOMMEND;
	}

	private void cbErrorForSearch(APIError e)
	{
	}

	private void OnClick_SearchBookMarkButton()
	{
		APIRequestUserBookMarkList aPIRequestUserBookMarkList = new APIRequestUserBookMarkList();
		// Both delegates ignore their arguments, so the bookmark list itself is not passed to the
		// result dialog from here.
		APIAgent.Instance.Access<uUserBookmarkList>(aPIRequestUserBookMarkList, delegate
		{
			cbSuccessForBookMarkList();
		}, delegate
		{
			cbErrorForBookMarkList();
		});
	}

	private void cbSuccessForBookMarkList()
	{
		OnClick_BackButton();
		UIDialogFriendSearchResult uIDialogFriendSearchResult = RsGUIManager.ReqDialog<UIDialogFriendSearchResult>("Others/UIDialogFriendSearchResult");
		uIDialogFriendSearchResult.DialogType = UIDialogFriendSearchResult.eDialogFriendSearchResultType.BOOKMARK;
	}

	private void cbErrorForBookMarkList()
	{
	}
}
