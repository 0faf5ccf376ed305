/*
 * Searches for a user by typed ID or user name and opens the result dialog on success. DialogType
 * sets the mode and updates the title and description at once. OnClick_Search builds a request for
 * that mode. For a name search it keeps the request in tmpUserName and hands it to the result
 * dialog, which reuses it to load later pages.
 */
using UnityEngine;

public class UIDialogFriendSearchNarrow : UIDialog
{
	public enum eDialogFriendSearchType
	{
		ID,
		NAME
	}

	[SerializeField]
	private GameObject TitleID;

	[SerializeField]
	private GameObject TitleName;

	[SerializeField]
	private UILabel LabelDescription;

	[SerializeField]
	private UIInput TextInput;

	private eDialogFriendSearchType m_DialogType;

	/// <summary>
	/// Holds the first-page name request so the result dialog can resend it with a new offset and
	/// limit.
	/// </summary>
	private APIRequestFriendSearchUserName tmpUserName;

	/// <summary>
	/// SetView runs inside the setter, so the serialized title and label fields must already be
	/// assigned when a caller sets the mode.
	/// </summary>
	public eDialogFriendSearchType DialogType
	{
		set
		{
			m_DialogType = value;
			SetView();
		}
	}

	private void SetView()
	{
		if (m_DialogType == eDialogFriendSearchType.ID)
		{
			TitleID.SetActive(true);
			TitleName.SetActive(false);
			LabelDescription.text = "ID入力";
		}
		else
		{
			TitleID.SetActive(false);
			TitleName.SetActive(true);
			LabelDescription.text = "ユーザー名入力";
		}
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Search()
	{
		APIAccessParameter aPIAccessParameter = new APIAccessParameter();
		if (m_DialogType == eDialogFriendSearchType.ID)
		{
			APIRequestFriendSearchUserCode aPIRequestFriendSearchUserCode = new APIRequestFriendSearchUserCode();
			int result = 0;
			// TryParse leaves result at 0 when the text is not a number, so input such as "abc" is
			// sent as "00000000".
			int.TryParse(TextInput.value, out result);
			// Pads the number to eight digits, so input "123" is sent as "00000123".
			aPIRequestFriendSearchUserCode.userCode = string.Format("{0:00000000}", result);
			APIAgent.Instance.Access<uFriendSearch>(aPIRequestFriendSearchUserCode, cbSuccessForSearch, cbErrorForSearch);
			return;
		}
		APIRequestFriendSearchUserName aPIRequestFriendSearchUserName = new APIRequestFriendSearchUserName();
		aPIRequestFriendSearchUserName.nickname = TextInput.value;
		aPIRequestFriendSearchUserName.offset = 0;
		// Asks only for the first FRIEND_FIRST (50) hits; the result dialog loads the rest in the
		// background.
		aPIRequestFriendSearchUserName.limit = UIDialogFriendSearchResult.FRIEND_FIRST;
		tmpUserName = aPIRequestFriendSearchUserName;
		APIAgent.Instance.Access<uFriendSearch>(aPIRequestFriendSearchUserName, cbSuccessForSearch, cbErrorForSearch);
	}

	private void cbSuccessForSearch(uFriendSearch res)
	{
		// Closes this dialog before opening the result dialog, so the results replace it on
		// screen.
		OnClick_BackButton();
		UIDialogFriendSearchResult uIDialogFriendSearchResult = RsGUIManager.ReqDialog<UIDialogFriendSearchResult>("Others/UIDialogFriendSearchResult");
		if (m_DialogType == eDialogFriendSearchType.ID)
		{
			uIDialogFriendSearchResult.DialogType = UIDialogFriendSearchResult.eDialogFriendSearchResultType.ID;
			return;
		}
		uIDialogFriendSearchResult.DialogType = UIDialogFriendSearchResult.eDialogFriendSearchResultType.NAME;
		uIDialogFriendSearchResult.tmpUserName = tmpUserName;
	}

	private void cbErrorForSearch(APIError e)
	{
	}
}
