/*
 * Shows one message-board post (avatar, nickname, post time, text, friend and guild markers,
 * battle rank, guild name, level) and lets the viewer act on the poster's friend status.
 * ApplyParam fills the labels from the post and raises m_isInit. Init waits for that flag, then
 * SetupView fetches the profile and friend info, and SetFriendButton picks the visible button set
 * through cToggleButtons. The friend flows (OnClick_Apply into FriendButton,
 * ShowFrientApplyDialog, the cancel and approve chains) send batched API requests and usually
 * finish with Reload, which runs SetupView again. State is shared through masterDataManager: the
 * profile property reads and writes its UserProfile, and the friend flows target
 * profileWork.TargetUserId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMessageDetail : UIDialog
{
	#region UnityEditor.Inspector Setting Values

	/// <summary>
	/// Used twice: CanvasIn runs at the end of Init, and FadeIn runs from OnShown.
	/// </summary>
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UITexture Texture_AvatarIcon;

	/// <summary>ニックネーム</summary>
	[SerializeField] private UILabel Label_Nickname;

	/// <summary>投稿日時</summary>
	[SerializeField] private UILabel Label_DateTime;

	/// <summary>メッセージ</summary>
	[SerializeField] private UILabel Label_Message;

	/// <summary>フレンドかどうか</summary>
	[SerializeField] private UISprite spriteFriendUser;

	/// <summary>ギルドメンバーかどうか</summary>
	[SerializeField] private UISprite spriteGuildUser;

	/// <summary>バトルランク</summary>
	[SerializeField] private UILabel labelBattleRank;

	/// <summary>ギルド名</summary>
	[SerializeField] private UILabel labelGuildName;

	/// <summary>施設レベル</summary>
	[SerializeField] private UILabel labelMasterLevel;

	/// <summary>PVPアイコンテクスチャ</summary>
	[SerializeField] private UITexture Texture_PvpBattleIcon;

	/// <summary>ボタン管理トグル</summary>
	[SerializeField] private UICompositeToggle cToggleButtons;

	public UIButtonTween buttonProfIcon;

	#endregion

	#region

	/// <summary>
	/// Stored by ApplyParam and invoked by OnClick_BackButton after the base back handling; when
	/// null, going back does nothing extra.
	/// </summary>
	private Action Callback;
	/// <summary>
	/// Set true only as the last step of ApplyParam; Init polls it once per frame, so SetupView
	/// never fetches before the target id is known.
	/// </summary>
	private bool m_isInit;
	/// <summary>
	/// The poster's user id from ApplyParam; SetupView's requests use it, while the friend flows
	/// below use profileWork.TargetUserId.
	/// </summary>
	private int m_targetUserId;
	/// <summary>
	/// Backed by the shared masterDataManager UserProfile, so assigning here replaces the profile
	/// every other reader sees, and values stored there elsewhere show up here.
	/// </summary>
	private uUserProfile profile
	{
		get { return masterDataManager.Instance.UserProfile; }
		set { masterDataManager.Instance.UserProfile = value; }

	}
	/// <summary>
	/// Filled in SetupView's success handler from the FRIEND relation flag, cast to
	/// eApplyStatusFlgs.
	/// </summary>
	private UserProfileRelation.eApplyStatusFlgs applyStatus;
	private UserProfileRelation userProfileRelation;

	private bool m_isNoError = false;

	#endregion
	/// <summary>
	/// If ApplyParam is never called, this loop never ends and the canvas is never brought in;
	/// otherwise SetupView runs to completion before CanvasIn.
	/// </summary>
	protected override IEnumerator Init()
	{
		while (m_isInit == false)
		{
			yield return null;
		}
		yield return RsUtil.StartCoroutineSafe(this, SetupView());
		this.canvas.CanvasIn();

		yield break;
	}

	/// <summary>
	/// プロフィール構築
	/// </summary>
	private IEnumerator SetupView()
	{
		// A new relation object is created on every run, including each Reload.
		userProfileRelation = new UserProfileRelation();
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		// プロフィール取得
		{
			// The profile request is sent with visit set to 0, in the same batch as the friend
			// info request.
			var request = new APIRequestUserProfile();
			request.targetUserId = m_targetUserId;
			request.visit = 0;
			requestList.Add(request);
		}

		// フレンド情報
		{
			var request = new APIRequestFriendInfo();
			request.targetUserId = m_targetUserId;
			requestList.Add(request);
		}

		uFriendInfoData _friendInfo = null;

		// Both requests go in one Access call. The error handler is empty, so on failure profile
		// keeps whatever value it already had.
		yield return APIAgent.Instance.Access<uUserProfile>(requestList, (res) =>
		{
			this.profile = res;
			_friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			this.applyStatus =
				(UserProfileRelation.eApplyStatusFlgs) userProfileRelation.Relation((int) (UserProfileRelation.eContentFlgs.FRIEND));
		}, e =>
		{
        });
		// Runs after Access finishes on either path, so the buttons reflect the latest profile
		// held in masterDataManager.
		SetFriendButton(profile.friendStatus);
        yield return null;
	}

	/// <summary>
	/// Maps status to a button set: Friend or NO_APPLICATION_APPROVAL gives 0, Stranger 1, Applying
	/// 2, NO_FREE_FRIEND_MY, NO_FREE_FRIEND_YOUR or NO_APPLICATION 3, Applied 4. Two overrides
	/// follow. For example, Stranger in the player's own list gives 1, but 5 if the list belongs to
	/// someone else.
	/// </summary>
	private void SetFriendButton(uUserProfile.FriendStatus _status)
	{
		LogHelper.Log("drararen_log !!!!! SetFriendButton - " + profile.userData.userId + " : profile.userData.userId");
		LogHelper.Log("drararen_log !!!!! SetFriendButton - " + m_targetUserId + " : this.m_targetUserId");
		LogHelper.Log("drararen_log !!!!! SetFriendButton - " + masterDataManager.profileWork.TargetUserId + " : masterDataManager.profileWork.TargetUserId");
		LogHelper.Log("drararen_log !!!!! SetFriendButton - " + masterDataManager.profileWork.MessageListTargetUserId + " : masterDataManager.profileWork.MessageListTargetUserId");
		// The status mapping only runs when profile passes this check; the blacklist check below
		// runs either way.
		if (profile) {
			profile.friendStatus = _status;

			switch (profile.friendStatus) {
			case uUserProfile.FriendStatus.Friend:
			case uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL:
				cToggleButtons.indexValue = 0;
				break;

			case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
			case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
			case uUserProfile.FriendStatus.NO_APPLICATION:
				cToggleButtons.indexValue = 3;
				break;

			case uUserProfile.FriendStatus.Stranger:
				cToggleButtons.indexValue = 1;
				break;

			case uUserProfile.FriendStatus.Applying:
				cToggleButtons.indexValue = 2;
				break;

			case uUserProfile.FriendStatus.Applied:
				cToggleButtons.indexValue = 4;
				break;
			}

			// When the message list belongs to someone other than the current player, the friend
			// buttons are replaced by set 5 whatever the status.
			if (masterDataManager.profileWork.MessageListTargetUserId != masterDataManager.Instance.UserStatus.playerInfo.userId) {
				cToggleButtons.indexValue = 5;
			}
		}

		// Checked last, so a blacklisted user always ends on set 3 and overrides both earlier
		// choices.
		if (profile.isBlackList != 0) {
			LogHelper.Log("========black list user");
			cToggleButtons.indexValue = 3;
		}
	}

	/// <summary>
	/// UISelectListItem の情報を展開
	/// </summary>
	/// <param name="_item"></param>
	public void ApplyParam(uUserBbsData _item, Action _callback = null)
	{
		// Recorded first so the SetupView started by Init fetches this poster.
		m_targetUserId = _item.userId;

		// 現在装備中のアバターアイコンをテクスチャに流し込み
		RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(_item.jobAvatarId,
			x => { Texture_AvatarIcon.mainTexture = x; }, true);

		Label_Nickname.text = _item.nickname;
		// DateTime.Parse throws on an unparseable string. The format prints the month and the hour
		// without leading zeros and the day and minutes with two digits.
		Label_DateTime.text = DateTime.Parse(_item.createTime).ToString("M/dd H:mm");
		Label_Message.text = _item.comment;
		
		// If it's my number, I don't want to display the friend
		if (_item.userId == masterDataManager.Instance.UserStatus.playerInfo.userId) {
			cToggleButtons.indexValue = 5;
		} else {
			cToggleButtons.indexValue = 1;
		}

		// Only the exact value 1 shows the friend marker; any other value hides it, and the guild
		// marker below follows the same rule.
		if (_item.isFriend == 1)
		{
			spriteFriendUser.gameObject.SetActive(true);
		}
		else
		{
			spriteFriendUser.gameObject.SetActive(false);
		}
		if (_item.isTeamMember == 1)
		{
			spriteGuildUser.gameObject.SetActive(true);
		}
		else
		{
			spriteGuildUser.gameObject.SetActive(false);
		}
		// The rank is looked up only for a positive btRank. With no rank data, both the rank label
		// and the league icon are left untouched.
		BattleTowerRankData BTRankData = null;
		if (_item.btRank > 0)
		{
			BTRankData = masterDataManager.Instance.GetBattleTowerRankData(_item.btRank);
		}
		if (BTRankData != null)
		{
			labelBattleRank.text = string.Format("{0}", BTRankData.RankName);
		}
		// An empty team name shows a placeholder wrapped in colour markup. Only string.Empty
		// matches, so a null name falls to the else branch.
		if (_item.teamName == string.Empty)
		{
			labelGuildName.text = string.Format("{0}", "[999999]無所属[-]");
		}
		else
		{
			labelGuildName.text = string.Format("{0}", _item.teamName);
		}
		if (BTRankData != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(BTRankData.Rank,
				x => { Texture_PvpBattleIcon.mainTexture = x; });
		}
		labelMasterLevel.text = string.Format("{0}", _item.level);
		// The callback is stored before m_isInit is raised, so it is in place when Init resumes.
		Callback = _callback;
		m_isInit = true;
	}

	/// <summary>
	/// Starts SetupView without waiting on it and does not repeat CanvasIn; the fetched status only
	/// redraws the buttons.
	/// </summary>
	private void Reload()
	{
		RsUtil.StartCoroutineSafe(this, SetupView());
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The fade runs as a separate coroutine, so OnShown returns at once.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// 返信ボタンタップ時の処理
	/// </summary>
	private void OnClick_ReplyButton()
	{
		// Whatever result the send dialog reports, this dialog then closes through
		// OnClick_BackButton, so Callback also fires.
		UIDialogProfileMessageSend diag = RsGUIManager.ReqDialog<UIDialogProfileMessageSend>(
			"Profile/UIDialogProfileMessageSend", true,
			(result) => {
				OnClick_BackButton();
			}
		);
	}

	/// <summary>
	/// 戻るボタンタップ時の処理
	/// </summary>
	public override void OnClick_BackButton()
	{
		// The base back handling runs first, then the caller's callback.
		base.OnClick_BackButton();
		if (Callback != null) {
			Callback();
		}
	}

	#region フレンド申請機能

	/// <summary>
	/// フレンド申請ボタンが押された時
	/// </summary>
	private void OnClick_Apply()
	{
		// Every path of the request below calls FinishAutoPlay, both success and error.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		List<APIRequestBase> requestList2 = new List<APIRequestBase>();

		var request2 = new APIRequestFriendInfo();
		// Targets profileWork.TargetUserId, not m_targetUserId.
		request2.targetUserId = masterDataManager.profileWork.TargetUserId;
		requestList2.Add(request2);

		var request3 = new APIRequestUserProfile();
		request3.targetUserId = masterDataManager.profileWork.TargetUserId;
		requestList2.Add(request3);

		// しらべる
		requestList2.Add(new APIRequestFriendList());

		// Success re-reads the shared profile instead of using res. FriendButton runs before
		// SetFriendButton, so FriendButton still sees the button index from before this click.
		APIAgent.Instance.Access<uFriendInfo>(requestList2, (res) => {
			this.profile = masterDataManager.Instance.UserProfile;
			this.FriendButton();
			SetFriendButton(profile.friendStatus);
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		}, (e) => {
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		});
	}

	/// <summary>
	/// フレンドボタンの結果に応じた表示
	/// </summary>
	private void FriendButton()
	{
		// Picks a message or a follow-up request from the freshly fetched status; nothing happens
		// when the profile check fails.
		if (profile) {
			// フレンド申請ボタンの結果によって分岐
			switch (profile.friendStatus) {
			case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:

				var myFriendList = masterDataManager.Instance.UserFriendList;
				// Equal counts give the own-list-full message; any other case gives the APPLY
				// variant. The NO_FREE_FRIEND_YOUR branch does the same with the target's counts.
				if (myFriendList.friendMaxCount == myFriendList.friendCount) {
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_OWN");
				} else {
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_APPLY_OWN");
				}
				break;

			case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:

				var friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
				if (friendInfo.friendMaxCount == friendInfo.friendCount) {
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_TARGET");
				} else {
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_APPLY_TARGET");
				}
				break;

			case uUserProfile.FriendStatus.Applying:

				// After the message is confirmed, the application and friend lists are refetched.
				// If the target is still in the apply list, the application is cancelled. If the
				// target is a friend, the player is told it was accepted; otherwise, that it was
				// refused.
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_NOW_APPLY_OWN",
					() => {
						List<APIRequestBase> requestType1 = new List<APIRequestBase>();
						requestType1.Add(new APIRequestFriendApplicationList());
						requestType1.Add(new APIRequestFriendList());

						APIAgent.Instance.Access<uFriendList>(requestType1,
							(res1) => {
								int selectedUserId = masterDataManager.profileWork.TargetUserId;
								//リストにいる
								if (this.IsExistApply(selectedUserId)) {

									List<APIRequestBase> requestType2 = new List<APIRequestBase>();

									var frienApplication = new APIRequestFriendApplicationCancel();
									// The cancel request takes a list, here with the single
									// selected id.
									frienApplication.targetUserId = new List<object>() { selectedUserId };

									//申請解除
									requestType2.Add(frienApplication);
									requestType2.Add(new APIRequestFriendApplicationList());
									requestType2.Add(new APIRequestFriendList());
									requestType2.Add(new APIRequestFriendInfo());

									APIAgent.Instance.Access<uFriendInfo>(requestType2, (res) => {
										// A null errorListKey counts as success and shows a
										// message before reloading; an error key is only logged,
										// followed by a plain reload.
										if (res.errorListKey == null) {
											UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_SUCCESS", () => { this.Reload(); });
										} else {
											LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
											this.Reload();
										}
									}, (e) => { });
								} else {
									if (this.IsExistFriend(selectedUserId)) {
										UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_ALREADY_ACCEPT", this.Reload);
									} else {
										UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_ALREADY_REFUSE", this.Reload);
									}
								}
							}, (e) => { });
					});
				break;

			case uUserProfile.FriendStatus.Applied:

				/// 承認確認ダイアログの表示
				var dialog = RsGUIManager.ReqDialog<UIDialogFriendApprovalConfirm>(
					"Others/UIDialogFriendApprovalConfirm", true,
					(result) => {
					});

				dialog.Callback = this.Reload;
				break;

			case uUserProfile.FriendStatus.Friend:
			case uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL:

				// Both already-friend statuses only show a message and then reload.
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_ALREADY", this.Reload);
				break;

			case uUserProfile.FriendStatus.Stranger:

				// This index is still the one shown before the click. A 4 means the other side had
				// applied, so a Stranger status now means that application is gone.
				if (cToggleButtons.indexValue == 4)
				{
					UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", this.Reload);
				}
				else
				{
					// On confirmation, the profile and friend info are refetched and
					// ShowFrientApplyDialog re-checks the status before sending anything; the
					// nickname is passed for the message.
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_SUCCESS",
						() => {
							List<APIRequestBase> requestType1 = new List<APIRequestBase>();
							
							var request3 = new APIRequestUserProfile();
							request3.targetUserId = masterDataManager.profileWork.TargetUserId;
							request3.visit = 0;
							requestType1.Add(request3);

							var request = new APIRequestFriendInfo();
							request.targetUserId = masterDataManager.profileWork.TargetUserId;
							requestType1.Add(request);

							APIAgent.Instance.Access<uUserProfile>(requestType1, (res) => {
								this.profile = res;
								// 数の上限チェック
								this.ShowFrientApplyDialog();
							}, (e) => { });
						}, null, profile.userData.nickname);
				}
				break;
			}
		}
	}

	/// <summary>
	/// 申請が残っているか
	/// </summary>
	private void CheckUnApprovedOk()
	{
		// 承認待ちリストに申請が残っているか
		if (!this.IsExistUnAproved(masterDataManager.profileWork.TargetUserId)) {
			// The checks run in order and stop at the first hit: target no longer waiting, own
			// list full, target's list full, then target's total commitments.
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_CANCEL_TARGET", this.Reload);
			return;
		}

		var fList = masterDataManager.Instance.UserFriendList;
		// The own-list check needs exact equality, while the target check below uses <=.
		if (fList.friendMaxCount == fList.friendCount) {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_OWN", this.Reload);
			return;
		}

		var infoD = masterDataManager.Instance.UserFriendInfo.friendInfo;
		if (infoD.friendMaxCount <= infoD.friendCount) {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_TARGET", this.Reload);
			return;
		}

		// Counts friends plus pending applications plus unapproved. For example, a maximum of 50
		// with 45, 3 and 3 gives 51 > 50, which shows the upper-apply message.
		if (infoD.friendMaxCount < infoD.friendCount + infoD.friendApplicationCount + infoD.friendUnapprovedCount) {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_APPLY_TARGET", this.Reload);
			return;
		}

		// Refreshes the unapproved list, friend list and target info, then repeats every check in
		// CheckUnApprovedOk2 against the new data before approving.
		List<APIRequestBase> requestList1 = new List<APIRequestBase>();

		// 承認待ちリストの情報
		requestList1.Add(new APIRequestFriendUnaprovedList());

		// しらべる
		requestList1.Add(new APIRequestFriendList());

		//フレンド情報取得
		var request = new APIRequestFriendInfo();
		request.targetUserId = masterDataManager.profileWork.TargetUserId;
		requestList1.Add(request);

		APIAgent.Instance.Access<uFriendList>(requestList1, (res) => {

			//承認リストに掲載させている
			this.CheckUnApprovedOk2();
		}, (e) => { });
	}

	/// <summary>
	/// 申請が残っている確認２ 承認方法変更
	/// </summary>
	private void CheckUnApprovedOk2()
	{
		// 承認待ちリストに申請が残っているか
		if (!this.IsExistUnAproved(masterDataManager.profileWork.TargetUserId)) {
			// Same checks as CheckUnApprovedOk, using the DIALOG message keys.
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", this.Reload);
			return;
		}

		var fList = masterDataManager.Instance.UserFriendList;
		if (fList.friendMaxCount == fList.friendCount) {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_OWN", this.Reload);
			return;
		}

		var infoD = masterDataManager.Instance.UserFriendInfo.friendInfo;
		if (infoD.friendMaxCount <= infoD.friendCount) {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_TARGET", this.Reload);
			return;
		}

		if (infoD.friendMaxCount < infoD.friendCount + infoD.friendApplicationCount + infoD.friendUnapprovedCount) {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_APPLY_TARGET", this.Reload);
			return;
		}

		List<APIRequestBase> requestType1 = new List<APIRequestBase>();

		// このメッセージ画面でのフレンド承認
		var frienApplication = new APIRequestFriendApplicationDecision();
		// The decision request carries the single target id with decide set to 1.
		frienApplication.targetUserId = new List<object>() { masterDataManager.profileWork.TargetUserId };
		frienApplication.decide = 1;

		requestType1.Add(frienApplication);
		requestType1.Add(new APIRequestFriendList());
		requestType1.Add(new APIRequestFriendInfo());

		APIAgent.Instance.Access<uFriendInfo>(requestType1, (res) => {
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_SUCCESS",
				() => {
					// The local friendApplication news counter is lowered by one only after the
					// success message is closed, then the view reloads.
					masterDataManager.Instance.Mypage.userNewsCountList.friendApplication--;
					this.Reload();
				});
		}, (e) => { });
	}

	/// <summary>
	/// ダイアログを表示
	/// </summary>
	private void ShowFrientApplyDialog()
	{
		// Runs on the profile just refetched. The NO_FREE_FRIEND_MY messages have no Reload
		// callback; the other branches reload.
		switch (profile.friendStatus) {
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:

			var myFriendList = masterDataManager.Instance.UserFriendList;
			if (myFriendList.friendMaxCount == myFriendList.friendCount) {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_OWN");
			} else {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_OWN");
			}
			break;

		case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:

			var friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			if (friendInfo.friendMaxCount == friendInfo.friendCount) {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_TARGET", this.Reload);
			} else {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_TARGET", this.Reload);
			}
			break;

		case uUserProfile.FriendStatus.Applied:

			UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_NOW_APPLY_TARGET", this.Reload);
			break;

		case uUserProfile.FriendStatus.Stranger:

			List<APIRequestBase> requestType1 = new List<APIRequestBase>();

			// The application goes to profileWork.TargetUserId, batched with friend list and
			// friend info requests.
			var frienApplication = new APIRequestFriendApplication();
			frienApplication.targetUserId = masterDataManager.profileWork.TargetUserId;

			requestType1.Add(frienApplication);
			requestType1.Add(new APIRequestFriendList());
			requestType1.Add(new APIRequestFriendInfo());

			APIAgent.Instance.Access<APIResponseFriendApplication>(requestType1, (res) => {
				if (res.errorListKey == null) {
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_SUCCESS",
					() => { this.SetFriendButton(uUserProfile.FriendStatus.Applying); masterDataManager.profileWork.isChangeStatus = true; this.Reload();  });
				} else {
					LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
					this.Reload();
				}
			}, (e) => { });

			break;
		}
	}

	/// <summary>
	/// 承認待ちリスト内に対象が存在するか
	/// </summary>
	/// <returns>	true:存在している		false:存在しない		</returns>
	private bool IsExistUnAproved(int userId)
	{
		// A linear Find over the cached UserFriendUnApplyList by userData.userId, so the answer is
		// only as current as that list's last fetch.
		List<uFriendListData> unApprovedList = masterDataManager.Instance.UserFriendUnApplyList.friendList;
		uFriendListData fData = unApprovedList.Find(x => x.userData.userId == userId);

		return (fData != null);
	}

	/// <summary>
	/// 受信者リスト内に対象が存在しているか
	/// </summary>
	/// <returns>	true:存在している		false:存在しない		</returns>
	private bool IsExistApply(int userId)
	{
		// Searches the cached UserFriendApplyList; FriendButton refetches the application list
		// just before calling this.
		List<uFriendListData> applyList = masterDataManager.Instance.UserFriendApplyList.friendList;
		uFriendListData fData = applyList.Find(x => x.userData.userId == userId);

		return (fData != null);
	}

	/// <summary>
	/// フレンドリスト内に対象が存在しているか
	/// </summary>
	/// <returns>	true:存在している		false:存在しない		</returns>
	private bool IsExistFriend(int userId)
	{
		// Searches the cached friend list; the Applying flow refetches it in the same batch before
		// calling this.
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendList.friendList;
		uFriendListData fData = friendList.Find(x => x.userData.userId == userId);

		return (fData != null);
	}
	#endregion
}
