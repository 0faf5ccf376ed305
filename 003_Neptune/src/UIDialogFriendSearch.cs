/*
 * Lets the player look up another user by a numeric user code or by nickname, then shows the found
 * user and offers friend actions on them. Assigning DialogType runs SetView, which picks one of
 * two input panels and sets the flag that Init waits on before it animates. An ID search that
 * finds someone loads the first hit into the result panel through co_GetTargetProfile; a name
 * search closes this dialog and opens the result-list dialog. Friend actions read and write shared
 * state on masterDataManager (UserProfile, profileWork.TargetUserId, the friend lists), and most
 * outcomes end in Reload, which refetches the target and redraws the button set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RsLib;
using UnityEngine;

public class UIDialogFriendSearch : UIDialog
{
	/// <summary>
	/// ID mode reads and writes TextInput2, and NAME mode reads and writes TextInput, as SetView
	/// and OnChangeSearchInputText show.
	/// </summary>
	public enum eDialogFriendSearchType
	{
		ID,
		NAME
	}
	/// <summary>
	/// The values 0, 1 and 2 match, in order, the plain indices that SetView and
	/// co_GetTargetProfile pass to toggleWindow.
	/// </summary>
	private enum eWindowID
	{
		ID,
		UNAME,
		RESULT
	}
	[SerializeField]
	private GameObject TitleID;
	[SerializeField]
	private UILabel LabelDescription;
	[SerializeField]
	private UIInput TextInput;
	[SerializeField]
	private UILabel LabelDescription2;
	[SerializeField]
	private UIInput TextInput2;
	[SerializeField]
	private UILabel TitleName;
	[SerializeField]
	private UILabel TitleName2;
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;
	[SerializeField]
	private UICanvasWidgetBase canvasAnim2;
	[SerializeField]
	private UITexture textureAvatar;
	[SerializeField]
	private UITexture textureWepon;
	[SerializeField]
	private UITexture textureArmor;
	[SerializeField]
	private UILabel labelRank;
	[SerializeField]
	private UILabel labelName;
	[SerializeField]
	private UILabel labelLogin;
	[SerializeField]
	private UILabel labelJobName;
	[SerializeField]
	private UILabel labelPower;
	[SerializeField]
	private UILabel labelDescription;
	[SerializeField]
	private UILabel labelBattleTowerRankName;
	[SerializeField]
	private UICompositeToggle toggleWindow;
	/// <summary>
	/// SetFriendButton picks the index: 0 friend, 1 stranger, 2 applying, 3 cannot apply or
	/// blacklisted, 4 applied. The two profile loaders set 5 when the target is the player.
	/// FriendButton reads index 4 back in its Stranger case.
	/// </summary>
	[SerializeField]
	private UICompositeToggle cToggleButtons;
	private UIDialogFriendSearch.eDialogFriendSearchType m_DialogType;
	/// <summary>
	/// SetView clears this and sets it again. Init waits one frame at a time until it is true, so
	/// Init cannot finish until DialogType has been assigned.
	/// </summary>
	private bool m_isInit;
	/// <summary>
	/// Stops OnClick_Avatar and OnClick_Apply from running again while a request or child dialog is
	/// still open. Their callbacks clear it, and Init resets it.
	/// </summary>
	private bool m_isClick;
	private UserProfileRelation.eApplyStatusFlgs applyStatus;
	private UserProfileRelation userProfileRelation;
	/// <summary>
	/// Holds the nickname request (nickname, offset 0, limit) so cbSuccessForSearch can hand it to
	/// the result dialog.
	/// </summary>
	private APIRequestFriendSearchUserName tmpUserName;
	/// <summary>
	/// Holds the first ID-search hit. It stays unset until an ID search succeeds, and
	/// OnClick_Avatar returns early while it is unset.
	/// </summary>
	private uUserStatusData m_UserStatusData;
	/// <summary>
	/// Each assignment rebuilds the view, so the mode can be switched while the dialog is open.
	/// </summary>
	public UIDialogFriendSearch.eDialogFriendSearchType DialogType
	{
		set
		{
			this.m_DialogType = value;
			this.SetView();
		}
	}
	/// <summary>
	/// Wraps the shared UserProfile on masterDataManager, so an assignment here replaces the value
	/// every other reader of UserProfile sees.
	/// </summary>
	private uUserProfile profile
	{
		get
		{
			return masterDataManager.Instance.UserProfile;
		}
		set
		{
			masterDataManager.Instance.UserProfile = value;
		}
	}
	/// <summary>
	/// Slides both canvases in only after SetView has finished, and clears any click lock left from
	/// before.
	/// </summary>
	protected override IEnumerator Init()
	{
		while (!this.m_isInit)
		{
			yield return null;
		}
		this.m_isClick = false;
		this.canvasAnim.CanvasIn();
		this.canvasAnim2.CanvasIn();
		yield return null;
		yield break;
	}
	protected override void OnShown()
	{
		base.OnShown();
		// The fade-in is started without waiting, so the tutorial check below runs at once.
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SOCIAL_SEARCH_ID) || RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SOCIAL_SEARCH_NAME))
		{
			this.SubTutorialTalk();
		}
	}
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim.FadeIn(false));
		yield break;
	}
	public void OnChangeSearchInputText()
	{
		// Reads from the field of the active mode, cleans it with CorrectUserInputSingleLine, then
		// writes the result back to that same field.
		string input = (this.m_DialogType != UIDialogFriendSearch.eDialogFriendSearchType.ID) ? this.TextInput.value : this.TextInput2.value;
		input = InputMessageController.CorrectUserInputSingleLine(input);
		if (this.m_DialogType == UIDialogFriendSearch.eDialogFriendSearchType.ID)
		{
			this.TextInput2.value = input;
		}
		else
		{
			this.TextInput.value = input;
		}
	}
	private void SetView()
	{
		this.m_isInit = false;
		if (this.m_DialogType == UIDialogFriendSearch.eDialogFriendSearchType.ID)
		{
			this.TitleName2.text = "フレンドID検索";
			// In ID mode the description label shows the player's own user code instead of a help
			// text.
			this.LabelDescription2.text = masterDataManager.Instance.UserStatus.playerInfo.userCode;
			// Eight characters, which matches the eight-digit padding OnClick_Search applies to
			// user codes.
			this.TextInput2.characterLimit = 8;
			this.toggleWindow.SetIndexValue(0);
		}
		else
		{
			this.TitleName.text = "ユーザー名検索";
			this.LabelDescription.text = "ユーザー名でフレンド検索できます";
			this.TextInput.characterLimit = 10;
			this.toggleWindow.SetIndexValue(1);
		}
		this.m_isInit = true;
	}
	private void Reload()
	{
		RsUtil.StartCoroutineSafe(this, this.co_ReloadTargetProfile());
	}
	/// <summary>
	/// Refetches the user now held in profile, not m_UserStatusData, by sending a profile request
	/// and a friend-info request in one hidden batch. The error callback is empty, so on failure
	/// the buttons below are redrawn from the old profile.
	/// </summary>
	private IEnumerator co_ReloadTargetProfile()
	{
		this.userProfileRelation = new UserProfileRelation();
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestUserProfile request1 = new APIRequestUserProfile();
		request1.targetUserId = this.profile.userData.userId;
		request1.visit = 0;
		requestList.Add(request1);
		APIRequestFriendInfo request2 = new APIRequestFriendInfo();
		request2.targetUserId = new int?(this.profile.userData.userId);
		requestList.Add(request2);
		uFriendInfoData _friendInfo = null;
		yield return APIAgent.Instance.AccessHidden<uUserProfile>(requestList, delegate(uUserProfile res)
		{
			this.profile = res;
			_friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			this.applyStatus = (UserProfileRelation.eApplyStatusFlgs)this.userProfileRelation.Relation(0);
		}, delegate(APIError e)
		{
		});
		// Waits one frame after the batch before reading profile to choose the buttons.
		yield return null;
		if (this.profile.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			// Index 5 is the button state for viewing your own profile.
			this.cToggleButtons.indexValue = 5;
		}
		else
		{
			this.SetFriendButton(this.profile.friendStatus);
		}
		yield break;
	}
	private void OnClick_Search()
	{
		// Auto play runs until the search settles. FinishAutoPlay is called on empty input, in
		// cbErrorForSearch, in the no-hit and name-search branches of cbSuccessForSearch, and
		// after ResultAnim on an ID hit.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		APIAccessParameter param = new APIAccessParameter();
		string input = (this.m_DialogType != UIDialogFriendSearch.eDialogFriendSearchType.ID) ? this.TextInput.value : this.TextInput2.value;
		if (RsUtil.IsNullOrEmpty(input))
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			UIDialogMsg.ShowDialog("検索結果", "条件に合うユーザーはいませんでした", UIDialog.CommandType.OK, delegate(int x)
			{
			});
		}
		else if (this.m_DialogType == UIDialogFriendSearch.eDialogFriendSearchType.ID)
		{
			// Removes half-width spaces here and full-width spaces on the next line, so "1234
			// 5678" becomes "12345678".
			string userCodeText = input.Replace(" ", string.Empty);
			userCodeText = userCodeText.Replace("　", string.Empty);
			APIRequestFriendSearchUserCode apirequestFriendSearchUserCode = new APIRequestFriendSearchUserCode();
			int userCode = 0;
			// If parsing fails userCode stays 0, so input that is not a number is sent as "00000000"
			// instead of being rejected.
			int.TryParse(userCodeText, out userCode);
			// Pads to eight digits, so 1234 becomes "00001234".
			apirequestFriendSearchUserCode.userCode = string.Format("{0:00000000}", userCode);
			APIAgent.Instance.Access<uFriendSearch>(apirequestFriendSearchUserCode, new APIAccessBase.SuccessCallback<uFriendSearch>(this.cbSuccessForSearch), new APIAccessBase.ErrorCallback(this.cbErrorForSearch), null, false, false, false, false, -1, -1, 0f, false);
		}
		else
		{
			// The nickname is also kept in profileWork.socialSearchFriendName.
			masterDataManager.profileWork.socialSearchFriendName = input;
			APIRequestFriendSearchUserName apirequestFriendSearchUserName = new APIRequestFriendSearchUserName();
			apirequestFriendSearchUserName.nickname = input;
			// Requests only the first page, starting at offset 0 and sized by
			// UIDialogFriendSearchResult.FRIEND_FIRST.
			apirequestFriendSearchUserName.offset = new int?(0);
			apirequestFriendSearchUserName.limit = new int?(UIDialogFriendSearchResult.FRIEND_FIRST);
			this.tmpUserName = apirequestFriendSearchUserName;
			APIAgent.Instance.Access<uFriendSearch>(apirequestFriendSearchUserName, new APIAccessBase.SuccessCallback<uFriendSearch>(this.cbSuccessForSearch), new APIAccessBase.ErrorCallback(this.cbErrorForSearch), null, false, false, false, false, -1, -1, 0f, false);
		}
	}
	public uUserStatusData UserStatusData
	{
		get
		{
			return this.m_UserStatusData;
		}
	}
	/// <summary>
	/// In ID mode the hits are read from masterDataManager.Instance.UserFriendSearch, not from res.
	/// In name mode this dialog closes through the back button, and the result dialog is opened and
	/// given the stored request.
	/// </summary>
	private void cbSuccessForSearch(uFriendSearch res)
	{
		if (this.m_DialogType == UIDialogFriendSearch.eDialogFriendSearchType.ID)
		{
			List<uFriendListData> friendList = masterDataManager.Instance.UserFriendSearch.friendList;
			if (friendList.Count < 1)
			{
				RsSingleton<UISupporter>.Instance.FinishAutoPlay();
				UIDialogMsg.ShowDialog("検索結果", "条件に合うユーザーはいませんでした", UIDialog.CommandType.OK, delegate(int x)
				{
				});
			}
			else
			{
				RsUtil.StartCoroutineSafe(this, this.co_GetTargetProfile());
			}
		}
		else
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			base.OnClick_BackButton();
			// The result dialog is set to NAME type and given tmpUserName after it is requested.
			UIDialogFriendSearchResult uIDialogFriendSearchResult = RsGUIManager.ReqDialog<UIDialogFriendSearchResult>("Others/UIDialogFriendSearchResult", true, null, null);
			uIDialogFriendSearchResult.DialogType = UIDialogFriendSearchResult.eDialogFriendSearchResultType.NAME;
			uIDialogFriendSearchResult.tmpUserName = this.tmpUserName;
		}
	}
	/// <summary>
	/// Takes the first hit and fetches that user's profile and friend info in one hidden batch. The
	/// labels and icons below are filled from the search-hit data, not from the fetched profile. It
	/// then switches to window index 2 and records TargetUserId, which the friend actions use.
	/// After one frame it starts the fade from the search panel to the result panel.
	/// </summary>
	private IEnumerator co_GetTargetProfile()
	{
		List<uFriendListData> _friendList = masterDataManager.Instance.UserFriendSearch.friendList;
		this.m_UserStatusData = _friendList[0].userData;
		this.userProfileRelation = new UserProfileRelation();
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestUserProfile request1 = new APIRequestUserProfile();
		request1.targetUserId = this.m_UserStatusData.userId;
		request1.visit = 0;
		requestList.Add(request1);
		APIRequestFriendInfo request2 = new APIRequestFriendInfo();
		request2.targetUserId = new int?(this.m_UserStatusData.userId);
		requestList.Add(request2);
		uFriendInfoData _friendInfo = null;
		yield return APIAgent.Instance.AccessHidden<uUserProfile>(requestList, delegate(uUserProfile res)
		{
			this.profile = res;
			_friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			this.applyStatus = (UserProfileRelation.eApplyStatusFlgs)this.userProfileRelation.Relation(0);
		}, delegate(APIError e)
		{
		});
		// Equipment card ids come from the hit's leaderEquipment, with one card each for the
		// weapon and armor icons.
		uLeaderEquipment equip = this.m_UserStatusData.leaderEquipment;
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(this.m_UserStatusData.jobData.jobAvatarId, delegate(Texture2D x)
		{
			this.textureAvatar.mainTexture = x;
		});
		RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(equip.leaderAttackCardId, this.textureWepon, delegate(Texture2D x)
		{
			// The icon arrives later, so both the texture and the widget are checked before they
			// are used.
			if (x != null && this.textureWepon != null)
			{
				this.textureWepon.mainTexture = x;
			}
		}, true);
		RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(equip.leaderDefenseCardId, this.textureArmor, delegate(Texture2D x)
		{
			if (x != null && this.textureArmor != null)
			{
				this.textureArmor.mainTexture = x;
			}
		}, true);
		this.labelRank.text = this.m_UserStatusData.level.ToString();
		this.labelName.text = this.m_UserStatusData.nickname;
		// N0 adds group separators with no decimals, so 1234567 shows as "1,234,567" under a
		// culture that uses commas.
		this.labelPower.text = string.Format("{0:N0}", this.m_UserStatusData.userCardStatus.totalStatus);
		this.labelDescription.text = this.m_UserStatusData.description;
		// When the hit has no battle-tower status the label is left untouched and keeps whatever
		// text it had.
		if (this.m_UserStatusData.battleTowerStatus != null)
		{
			this.labelBattleTowerRankName.text = masterDataManager.Instance.GetBattleTowerRankData(this.m_UserStatusData.battleTowerStatus.rank).RankName;
		}
		// The player's own code can be searched, and in that case the friend buttons are replaced
		// by index 5.
		if (this.m_UserStatusData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			this.cToggleButtons.indexValue = 5;
		}
		else
		{
			this.SetFriendButton(this.profile.friendStatus);
		}
		this.toggleWindow.SetIndexValue(2);
		// Later requests in OnClick_Apply, FriendButton and ShowFrientApplyDialog all target this
		// id.
		masterDataManager.profileWork.TargetUserId = this.m_UserStatusData.userId;
		yield return null;
		RsUtil.StartCoroutineSafe(this, this.ResultAnim());
		yield break;
	}
	/// <summary>
	/// Runs in sequence: the search canvas fades out fully before the result canvas fades in. Auto
	/// play ends only after both fades.
	/// </summary>
	private IEnumerator ResultAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim.FadeOut(false, false));
		yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim2.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}
	/// <summary>
	/// Only logs and ends auto play, so the user sees no message here on a failed search.
	/// </summary>
	private void cbErrorForSearch(APIError e)
	{
		LogHelper.Log("=====エラー");
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
	/// <summary>
	/// Opens the shared profile dialog for the found user. When it closes, a Reload runs only if
	/// that dialog set profileWork.isChangeStatus, and the click lock is released in either case.
	/// </summary>
	private void OnClick_Avatar()
	{
		if (!UserStatusData)
		{
			return;
		}
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// Reset first so that a true value on close can only come from the profile dialog.
		masterDataManager.profileWork.isChangeStatus = false;
		masterDataManager.profileWork.TargetUserId = this.UserStatusData.userId;
		UIDialogCommonProfile uIDialogCommonProfile = RsGUIManager.ReqDialog<UIDialogCommonProfile>("Profile/UIDialogCommonProfile", false, delegate(int x)
		{
			if (masterDataManager.profileWork.isChangeStatus)
			{
				masterDataManager.profileWork.isChangeStatus = false;
				this.Reload();
			}
			this.m_isClick = false;
		}, null);
	}
	private void SubTutorialTalk()
	{
	}
	/// <summary>
	/// Stores the given status into the shared profile, then maps it to a button index. Statuses
	/// not listed leave the index unchanged.
	/// </summary>
	private void SetFriendButton(uUserProfile.FriendStatus _status)
	{
		if (profile)
		{
			this.profile.friendStatus = _status;
			switch (this.profile.friendStatus)
			{
			case uUserProfile.FriendStatus.Friend:
			case uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL:
				this.cToggleButtons.indexValue = 0;
				break;
			case uUserProfile.FriendStatus.Stranger:
				this.cToggleButtons.indexValue = 1;
				break;
			case uUserProfile.FriendStatus.Applying:
				this.cToggleButtons.indexValue = 2;
				break;
			case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
			case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
			case uUserProfile.FriendStatus.NO_APPLICATION:
				this.cToggleButtons.indexValue = 3;
				break;
			case uUserProfile.FriendStatus.Applied:
				this.cToggleButtons.indexValue = 4;
				break;
			}
		}
		// Runs after the switch, so a blacklisted user always shows index 3 whatever their friend
		// status is.
		if (this.profile.isBlackList != 0)
		{
			LogHelper.Log("========black list user");
			this.cToggleButtons.indexValue = 3;
		}
	}
	/// <summary>
	/// Fetches the target's friend info, profile and the friend list in one batch so the status is
	/// current. Then FriendButton decides what to do from that fresh status rather than from the
	/// buttons on screen.
	/// </summary>
	private void OnClick_Apply()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestFriendInfo apirequestFriendInfo = new APIRequestFriendInfo();
		apirequestFriendInfo.targetUserId = new int?(masterDataManager.profileWork.TargetUserId);
		requestList.Add(apirequestFriendInfo);
		APIRequestUserProfile apirequestUserProfile = new APIRequestUserProfile();
		apirequestUserProfile.targetUserId = masterDataManager.profileWork.TargetUserId;
		requestList.Add(apirequestUserProfile);
		requestList.Add(new APIRequestFriendList());
		APIAgent.Instance.Access<uFriendInfo>(requestList, delegate(uFriendInfo res)
		{
			// Marks the social top screen for reload.
			masterDataManager.profileWork.isReloadSocialTop = true;
			// Re-reads the shared UserProfile, which the batch updated.
			this.profile = masterDataManager.Instance.UserProfile;
			this.FriendButton();
			this.m_isClick = false;
		}, delegate(APIError e)
		{
			this.m_isClick = false;
		}, false, false, false, false, -1, -1, 0f, false);
	}
	/// <summary>
	/// Handles a press of the friend button by the target's current friendStatus. It can show a
	/// message, cancel a pending application, open approval, or confirm and then apply. Statuses
	/// not listed do nothing.
	/// </summary>
	private void FriendButton()
	{
		if (!profile)
		{
			return;
		}
		switch (this.profile.friendStatus)
		{
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
		{
			uFriendList userFriendList = masterDataManager.Instance.UserFriendList;
			// Full means the friend count equals the maximum. Otherwise the slot is taken by
			// pending applications and a different message is shown.
			if (userFriendList.friendMaxCount == userFriendList.friendCount)
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_OWN", null, null, string.Empty);
			}
			else
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_APPLY_OWN", null, null, string.Empty);
			}
			break;
		}
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
		{
			uFriendInfoData friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			if (friendInfo.friendMaxCount == friendInfo.friendCount)
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_TARGET", null, null, string.Empty);
			}
			else
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_APPLY_TARGET", null, null, string.Empty);
			}
			break;
		}
		case uUserProfile.FriendStatus.Applying:
			// After the player confirms, the application and friend lists are refetched, because
			// the other user may have accepted or refused in the meantime.
			UISupporter.ReqSocialMsg("PROFILE_FRIEND_NOW_APPLY_OWN", delegate
			{
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				requestList.Add(new APIRequestFriendApplicationList());
				requestList.Add(new APIRequestFriendList());
				APIAgent.Instance.Access<uFriendList>(requestList, delegate(uFriendList res1)
				{
					int userId = masterDataManager.profileWork.TargetUserId;
					// Still listed as an application, so it can be cancelled.
					if (this.IsExistApply(userId))
					{
						List<APIRequestBase> cancelRequestList = new List<APIRequestBase>();
						cancelRequestList.Add(new APIRequestFriendApplicationCancel
						{
							targetUserId = new List<object>
							{
								userId
							}
						});
						cancelRequestList.Add(new APIRequestFriendApplicationList());
						cancelRequestList.Add(new APIRequestFriendList());
						// The friend info request in the batch refreshes the counts that later
						// checks read.
						cancelRequestList.Add(new APIRequestFriendInfo());
						APIAgent.Instance.Access<uFriendInfo>(cancelRequestList, delegate(uFriendInfo res)
						{
							// A null errorListKey means the cancel went through, and the Reload
							// waits until the success message is dismissed.
							if (res.errorListKey == null)
							{
								UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_SUCCESS", delegate
								{
									this.Reload();
								}, null, string.Empty);
							}
							else
							{
								LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
								this.Reload();
							}
						}, delegate(APIError e)
						{
						}, false, false, false, false, -1, -1, 0f, false);
					}
					else if (this.IsExistFriend(userId))
					{
						// No longer an application but now a friend, which means the other user
						// accepted first.
						UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_ALREADY_ACCEPT", new Action(this.Reload), null, string.Empty);
					}
					else
					{
						// Neither an application nor a friend, which means it was refused.
						UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_ALREADY_REFUSE", new Action(this.Reload), null, string.Empty);
					}
				}, delegate(APIError e)
				{
				}, false, false, false, false, -1, -1, 0f, false);
			}, null, string.Empty);
			break;
		case uUserProfile.FriendStatus.Applied:
		{
			UIDialogFriendApprovalConfirm uIDialogFriendApprovalConfirm = RsGUIManager.ReqDialog<UIDialogFriendApprovalConfirm>("Others/UIDialogFriendApprovalConfirm", true, delegate(int x)
			{
			}, null);
			// The approval dialog calls Reload through Callback.
			uIDialogFriendApprovalConfirm.Callback = new Action(this.Reload);
			break;
		}
		case uUserProfile.FriendStatus.Friend:
		case uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL:
			UISupporter.ReqSocialMsg("PROFILE_FRIEND_ALREADY", new Action(this.Reload), null, string.Empty);
			break;
		case uUserProfile.FriendStatus.Stranger:
			// Index 4 was drawn for Applied. Stranger now means the other user withdrew their
			// application after the buttons were shown.
			if (this.cToggleButtons.indexValue == 4)
			{
				UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", new Action(this.Reload), null, string.Empty);
			}
			else
			{
				// The nickname is passed as the message argument. On confirm the profile is
				// fetched again, and ShowFrientApplyDialog checks the status once more before it
				// sends anything.
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_SUCCESS", delegate
				{
					List<APIRequestBase> requestList = new List<APIRequestBase>();
					APIRequestUserProfile apirequestUserProfile = new APIRequestUserProfile();
					apirequestUserProfile.targetUserId = masterDataManager.profileWork.TargetUserId;
					apirequestUserProfile.visit = 0;
					requestList.Add(apirequestUserProfile);
					APIRequestFriendInfo apirequestFriendInfo = new APIRequestFriendInfo();
					apirequestFriendInfo.targetUserId = new int?(masterDataManager.profileWork.TargetUserId);
					requestList.Add(apirequestFriendInfo);
					APIAgent.Instance.Access<uUserProfile>(requestList, delegate(uUserProfile res)
					{
						this.profile = res;
						this.ShowFrientApplyDialog();
					}, delegate(APIError e)
					{
					}, false, false, false, false, -1, -1, 0f, false);
				}, null, this.profile.userData.nickname);
			}
			break;
		}
	}
	/// <summary>
	/// Approves a pending application from the target in two passes. These checks run against
	/// cached data, and the first one that fails shows a message and reloads. If all pass, it
	/// refetches the unapproved list, friend list and target info, and CheckUnApprovedOk2 repeats
	/// the same checks on the fresh data before it sends the approval.
	/// </summary>
	private void CheckUnApprovedOk()
	{
		if (!this.IsExistUnAproved(masterDataManager.profileWork.TargetUserId))
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_CANCEL_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		uFriendList userFriendList = masterDataManager.Instance.UserFriendList;
		if (userFriendList.friendMaxCount == userFriendList.friendCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_OWN", new Action(this.Reload), null, string.Empty);
			return;
		}
		uFriendInfoData friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
		// This check uses <= against the target's counts, while the player's own check above uses
		// equality.
		if (friendInfo.friendMaxCount <= friendInfo.friendCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		// Counts the target's friends plus both kinds of pending requests. For example, max 50
		// with 40 friends, 6 applications and 5 unapproved gives 51, which is over 50, so the
		// approval is refused.
		if (friendInfo.friendMaxCount < friendInfo.friendCount + friendInfo.friendApplicationCount + friendInfo.friendUnapprovedCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_APPLY_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestFriendUnaprovedList());
		requestList.Add(new APIRequestFriendList());
		APIRequestFriendInfo apirequestFriendInfo = new APIRequestFriendInfo();
		apirequestFriendInfo.targetUserId = new int?(masterDataManager.profileWork.TargetUserId);
		requestList.Add(apirequestFriendInfo);
		APIAgent.Instance.Access<uFriendList>(requestList, delegate(uFriendList res)
		{
			this.CheckUnApprovedOk2();
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}
	/// <summary>
	/// Runs the same checks as CheckUnApprovedOk on the refreshed lists, then sends an approval
	/// decision with decide set to 1, together with refreshes of the friend list and info.
	/// </summary>
	private void CheckUnApprovedOk2()
	{
		if (!this.IsExistUnAproved(masterDataManager.profileWork.TargetUserId))
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		uFriendList userFriendList = masterDataManager.Instance.UserFriendList;
		if (userFriendList.friendMaxCount == userFriendList.friendCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_OWN", new Action(this.Reload), null, string.Empty);
			return;
		}
		uFriendInfoData friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
		if (friendInfo.friendMaxCount <= friendInfo.friendCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		if (friendInfo.friendMaxCount < friendInfo.friendCount + friendInfo.friendApplicationCount + friendInfo.friendUnapprovedCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_APPLY_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestFriendApplicationDecision
		{
			targetUserId = new List<object>
			{
				masterDataManager.profileWork.TargetUserId
			},
			decide = 1
		});
		requestList.Add(new APIRequestFriendList());
		requestList.Add(new APIRequestFriendInfo());
		APIAgent.Instance.Access<uFriendInfo>(requestList, delegate(uFriendInfo res)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_SUCCESS", delegate
			{
				// Lowers the pending-application badge count by one after the success message is
				// dismissed.
				masterDataManager.Instance.Mypage.userNewsCountList.friendApplication--;
				this.Reload();
			}, null, string.Empty);
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}
	/// <summary>
	/// Acts on the profile just fetched in FriendButton. Only Stranger sends a friend application.
	/// The other listed statuses show a message, and statuses not listed do nothing.
	/// </summary>
	private void ShowFrientApplyDialog()
	{
		switch (this.profile.friendStatus)
		{
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
		{
			uFriendList userFriendList = masterDataManager.Instance.UserFriendList;
			if (userFriendList.friendMaxCount == userFriendList.friendCount)
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_OWN", null, null, string.Empty);
			}
			else
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_OWN", null, null, string.Empty);
			}
			break;
		}
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
		{
			uFriendInfoData friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			if (friendInfo.friendMaxCount == friendInfo.friendCount)
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_TARGET", new Action(this.Reload), null, string.Empty);
			}
			else
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_TARGET", new Action(this.Reload), null, string.Empty);
			}
			break;
		}
		case uUserProfile.FriendStatus.Applied:
			UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_NOW_APPLY_TARGET", new Action(this.Reload), null, string.Empty);
			break;
		case uUserProfile.FriendStatus.Stranger:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestFriendApplication apirequestFriendApplication = new APIRequestFriendApplication();
			apirequestFriendApplication.targetUserId = masterDataManager.profileWork.TargetUserId;
			requestList.Add(apirequestFriendApplication);
			requestList.Add(new APIRequestFriendList());
			requestList.Add(new APIRequestFriendInfo());
			// The batch sends the application and refreshes the friend list and info together.
			APIAgent.Instance.Access<APIResponseFriendApplication>(requestList, delegate(APIResponseFriendApplication res)
			{
				if (res.errorListKey == null)
				{
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_SUCCESS", delegate
					{
						// Shows the applying buttons (index 2) at once and sets isChangeStatus,
						// then Reload refetches the real state.
						this.SetFriendButton(uUserProfile.FriendStatus.Applying);
						masterDataManager.profileWork.isChangeStatus = true;
						this.Reload();
					}, null, string.Empty);
				}
				else
				{
					// On a non-null errorListKey the key is only logged, and the real status is
					// reloaded.
					LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
					this.Reload();
				}
			}, delegate(APIError e)
			{
			}, false, false, false, false, -1, -1, 0f, false);
			break;
		}
		}
	}
	/// <summary>
	/// Looks up by userId in the cached unapproved list, so the answer is only as current as the
	/// last fetch of that list.
	/// </summary>
	private bool IsExistUnAproved(int userId)
	{
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendUnApplyList.friendList;
		uFriendListData uFriendListData = friendList.Find((uFriendListData x) => x.userData.userId == userId);
		return uFriendListData != null;
	}
	/// <summary>
	/// Checks the cached application list in the same way, so it should follow a fetch of
	/// APIRequestFriendApplicationList, as FriendButton does.
	/// </summary>
	private bool IsExistApply(int userId)
	{
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendApplyList.friendList;
		uFriendListData uFriendListData = friendList.Find((uFriendListData x) => x.userData.userId == userId);
		return uFriendListData != null;
	}
	/// <summary>
	/// Checks the cached friend list, which FriendButton refreshes in the same batch before calling
	/// this.
	/// </summary>
	private bool IsExistFriend(int userId)
	{
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendList.friendList;
		uFriendListData uFriendListData = friendList.Find((uFriendListData x) => x.userData.userId == userId);
		return uFriendListData != null;
	}
}
