/*
 * Adds or removes a bookmark or blacklist entry for the profile in
 * masterDataManager.Instance.UserProfile. Each button asks for confirmation first. On OK it sends
 * the edit, batched with fresh fetches of both lists. On success it flips the local flag, shows a
 * message and closes the dialog. The message is picked at tap time from the state before the
 * change and stored in OnSuccessMessage for the success callback to show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogProfileUserRegistration : UIDialog
{
	[SerializeField]
	private UICompactToggle toggleBlacklist;

	[SerializeField]
	private UICompactToggle toggleBookmark;
	
	/// <summary>
	/// Overwritten on every tap, before the confirmation appears, so the most recent tap decides
	/// the message.
	/// </summary>
	private string OnSuccessMessage = string.Empty;
	
	protected override IEnumerator Init()
	{
		// The blacklist toggle is reset on every Init, whatever the profile's current state.
		if ( toggleBlacklist ) toggleBlacklist.actived = false;
		yield break;
	}
	
	public void OnClick_Bookmark()
	{
		uUserProfile profile = masterDataManager.Instance.UserProfile;
		// Only the value 1 counts as bookmarked; any other value is treated as not bookmarked.
		bool isBookMarked = (profile.isBookMark == 1);
		string TEXT = isBookMarked ? "ブックマークを解除しますか？" : profile.userData.nickname + "を\nブックマークしますか？";
		OnSuccessMessage = isBookMarked ? "ブックマークを解除しました" : "ブックマークが完了しました";
		UIDialogMsg.ShowDialog(string.Empty, TEXT, CommandType.YesNo, delegate(int x) {
			if ( x == RsCommandValue.OK )
			{
				List<APIRequestBase> request = new List<APIRequestBase>();
				APIRequestUserBookMarkEdit editReq = new APIRequestUserBookMarkEdit();
				editReq.targetUserId = profile.userData.userId;
				// 1 removes an existing bookmark and 0 adds one.
				editReq.delete = isBookMarked ? 1 : 0;
				request.Add(editReq);
				// Both lists are fetched again in the same call, so the cached lists match the
				// edit.
				request.Add(new APIRequestUserBookMarkList());
				request.Add(new APIRequestUserBlackListList());
				
				APIAgent.Instance.Access<APIResponseBase>(request, delegate(APIResponseBase res)
				                                          {
					cbS_UserBookmarkEdit();
				}, delegate (APIError res)
				{
				}, true);
			}
		});
	}
	
	public void OnClick_Blacklist()
	{
		uUserProfile profile = masterDataManager.Instance.UserProfile;
		bool isBlacklist = (profile.isBlackList == 1);
		string TEXT = isBlacklist ? "ブラックリストを解除しますか？" : profile.userData.nickname + "を\nブラックリストしますか？";
		OnSuccessMessage = isBlacklist ? "ブラックリストを解除しました" : "ブラックリストが完了しました";
		UIDialogMsg.ShowDialog(string.Empty, TEXT, CommandType.YesNo, delegate(int x) {
			if ( x == RsCommandValue.OK )
			{
				List<APIRequestBase> request = new List<APIRequestBase>();
				APIRequestUserBlackListEdit editReq = new APIRequestUserBlackListEdit();
				editReq.targetUserId = profile.userData.userId;
				// The meaning is the reverse of the bookmark's delete flag: 1 adds the user to the
				// blacklist and 0 removes them.
				editReq.setFlg = isBlacklist ? 0 : 1;
				request.Add(editReq);
				request.Add(new APIRequestUserBookMarkList());
				request.Add(new APIRequestUserBlackListList());
				
				APIAgent.Instance.Access<APIResponseBase>(request, delegate(APIResponseBase res)
				                                          {
					cbS_UserBlacklistEdit();
				}, delegate (APIError res)
				{
				}, true);
			}
		});
	}
	
	private void cbS_UserBookmarkEdit()
	{
		// Flips the cached flag instead of reading the server's value: 1 becomes 0, and any other
		// value becomes 1.
		masterDataManager.Instance.UserProfile.isBookMark = (masterDataManager.Instance.UserProfile.isBookMark == 1) ? 0 : 1;
		UIDialogMsg.ShowDialog(string.Empty, OnSuccessMessage, CommandType.OK, delegate(int x)
		                       {
			// The dialog closes only after the user dismisses the success message.
			base.OnClick_BackButton();
		});
	}
	
	private void cbS_UserBlacklistEdit()
	{
		// The same flip as the bookmark flag: 1 becomes 0, and anything else becomes 1.
		masterDataManager.Instance.UserProfile.isBlackList = (masterDataManager.Instance.UserProfile.isBlackList == 1) ? 0 : 1;
		UIDialogMsg.ShowDialog(string.Empty, OnSuccessMessage, CommandType.OK, delegate(int x)
		                       {
			base.OnClick_BackButton();
		});
	}
}
