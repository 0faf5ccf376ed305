/*
 * Runs a dialog where the user writes a short comment and sends it as a push notification to one
 * friend or to a team, depending on SendType. Init clears the input, hooks a handler that strips
 * line breaks, shows the remaining character count, and subscribes to guild battle changes, which
 * OnDestroy removes again. OnClick_Post runs co_PushSet, which first runs a check (friend or team
 * membership for FRIEND, a check request for TEAM) and sends the notification only if that check
 * passes. A successful send shows a message and then closes through OnClick_BackButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIDialogPushSendCommentEdit : UIDialog
{
	public enum NotificationType
	{
		NONE = 0,
		FRIEND = 1,
		TEAM = 2
	}

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	protected UILabel labelComment;

	[SerializeField]
	protected UILabel labelLimitCount;

	[SerializeField]
	protected UIInput inputComment;

	public UIDialogPushSendCommentEdit.NotificationType SendType;

	public int targetUserId;

	public int targetTeamId;

	public string m_Comment;

	public int m_initCount = 50;

	private bool m_isBattleOpen;

	public UIPartsTabChat TabChat;

	public bool IsBattle;

	public Action Callback;

	private string m_dialogMsg = string.Empty;

	private Action<int> m_callback;

	private bool m_isOnMypage;

	private bool m_isNoError;

	private string userComment;

	private bool onInsertValidate(string text)
	{
		// The result is whatever IsEnableChange returns for the label and the proposed text with
		// these fixed arguments.
		return InputMessageController.IsEnableChange(this.inputComment.label, text, 4, 50);
	}

	private void OnChangeText()
	{
		// Registered on onChange in Init, so the comment stays on one line however it is typed or
		// pasted.
		this.inputComment.value = this.inputComment.value.Replace("\n", string.Empty);
	}

	protected override IEnumerator Init()
	{
		LogHelper.Log("devy comment=" + masterDataManager.profileWork.UserComment);
		// The field always starts empty; the stored profile comment is only logged.
		this.m_Comment = string.Empty;
		this.labelComment.text = this.m_Comment;
		this.inputComment.value = this.m_Comment;
		EventDelegate item = new EventDelegate(new EventDelegate.Callback(this.OnChangeText));
		this.inputComment.onChange.Add(item);
		// With an empty field and m_initCount 50, the label shows 50 remaining.
		this.labelLimitCount.text = "残り" + (this.m_initCount - this.m_Comment.Length) + "文字";
		// Waits one frame before the guild battle state is first checked.
		yield return null;
		this.CheckGuildBattleOpen();
		// The handler is subscribed to a singleton, so OnDestroy must remove it or the manager
		// keeps calling a destroyed dialog.
		RsSingleton<GuildBattleManager>.Instance.OnChangeCallback += this.CheckGuildBattleOpen;
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		yield break;
	}

	public IEnumerator ReloadFriendInfo()
	{
		// Team info, friend list and user status go out as one batch; the callbacks are empty, and
		// co_CheckFriendData reads masterDataManager after this finishes.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestFriendList());
		requestList.Add(new APIRequestUserStatus());
		yield return APIAgent.Instance.Access<uTeamInfo>(requestList, delegate(uTeamInfo res)
		{
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
		yield break;
	}

	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestGuildBattleEntryInfo());
		requestList.Add(new APIRequestUserStatus());
		yield return APIAgent.Instance.Access<uTeamInfo>(requestList, delegate(uTeamInfo res)
		{
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
		yield break;
	}

	public void CommentChanged()
	{
		LogHelper.Log("UserComment=" + this.inputComment.value);
		string comment = this.inputComment.value;
		Mojiko mojiko = new Mojiko(comment);
		// Emoji and 4-byte characters are replaced with '?' before the remaining count is worked
		// out, e.g. 12 characters leave 38 of 50.
		comment = mojiko.ReplaceEmojiAnd4Byte('?');
		this.inputComment.value = comment;
		this.labelLimitCount.text = "残り" + (this.m_initCount - this.inputComment.value.Length) + "文字";
	}

	private void CheckGuildBattleOpen()
	{
		// Reset first, so the flag is true only while entry info exists and its sequence is
		// IN_PROCESS; it is checked again on every guild battle change.
		this.m_isBattleOpen = false;
		if (masterDataManager.Instance.UserGuildbattleEntryInfo != null)
		{
			if (masterDataManager.Instance.UserGuildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
			{
				this.m_isBattleOpen = true;
			}
		}
	}

	private void OnDestroy()
	{
		RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= this.CheckGuildBattleOpen;
	}

	public void OnClick_Post()
	{
		LogHelper.Log("OnClick_Post");
		// An empty comment only shows a message and sends no request.
		if (this.inputComment.value.Length > 0)
		{
			RsUtil.StartCoroutineSafe(this, this.co_PushSet());
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty, "入力されていません", UIDialog.CommandType.OK, delegate(int x)
			{
			}, false, UIScreen.Tag.None);
		}
	}

	private IEnumerator co_PushSet()
	{
		// The text is captured before any yield, so edits made while the checks run do not change
		// what is sent.
		this.userComment = this.inputComment.value;
		if (this.SendType == UIDialogPushSendCommentEdit.NotificationType.FRIEND)
		{
			yield return RsUtil.StartCoroutineSafe(this, this.co_CheckFriendData());
			if (this.m_dialogMsg != string.Empty)
			{
				// m_callback was reset to null by co_CheckFriendData, so this message has no
				// follow-up action.
				UIDialogMsg.ShowDialog(string.Empty, this.m_dialogMsg, UIDialog.CommandType.OK, this.m_callback, false, UIScreen.Tag.Impotant);
			}
			else
			{
				APIRequestFriendPushNotify request = new APIRequestFriendPushNotify();
				request.targetUserIds = new List<object>
				{
					this.targetUserId
				};
				request.comment = this.userComment;
				APIAgent.Instance.Access<APIResponseBase>(request, delegate(APIResponseBase res)
				{
					// When the response has an errorListKey, or the request fails, nothing is
					// shown here and the dialog stays open.
					if (res.errorListKey == null)
					{
						UIDialogMsg.ShowDialog(string.Empty, "プッシュ通知を送信しました", UIDialog.CommandType.OK, delegate(int x)
						{
							this.OnClick_BackButton();
						}, false, UIScreen.Tag.None);
					}
				}, delegate(APIError e)
				{
				}, null, false, false, false, false, -1, -1, 0f, false);
			}
		}
		else if (this.SendType == UIDialogPushSendCommentEdit.NotificationType.TEAM)
		{
			yield return RsUtil.StartCoroutineSafe(this, this.co_CheckTeamData());
			// co_CheckTeamData sets m_isNoError true, and only a check response without an
			// errorListKey sets it false, so the notification is sent only after such a response.
			if (!this.m_isNoError)
			{
				// IsBattle chooses between notifying members who are not taking part and notifying
				// all members.
				if (this.IsBattle)
				{
					APIRequestTeamPushNotifyToNonParticipatingMembers request2 = new APIRequestTeamPushNotifyToNonParticipatingMembers();
					request2.teamId = this.targetTeamId;
					request2.comment = this.userComment;
					APIAgent.Instance.Access<APIResponseBase>(request2, delegate(APIResponseBase res)
					{
						if (res.errorListKey == null)
						{
							UIDialogMsg.ShowDialog(string.Empty, "プッシュ通知を送信しました", UIDialog.CommandType.OK, delegate(int x)
							{
								this.OnClick_BackButton();
							}, false, UIScreen.Tag.None);
						}
					}, delegate(APIError e)
					{
					}, null, false, false, false, false, -1, -1, 0f, false);
				}
				else
				{
					APIRequestTeamPushNotifyToAllMembers request3 = new APIRequestTeamPushNotifyToAllMembers();
					request3.teamId = this.targetTeamId;
					request3.comment = this.userComment;
					APIAgent.Instance.Access<APIResponseBase>(request3, delegate(APIResponseBase res)
					{
						if (res.errorListKey == null)
						{
							UIDialogMsg.ShowDialog(string.Empty, "プッシュ通知を送信しました", UIDialog.CommandType.OK, delegate(int x)
							{
								this.OnClick_BackButton();
							}, false, UIScreen.Tag.None);
						}
					}, delegate(APIError e)
					{
					}, null, false, false, false, false, -1, -1, 0f, false);
				}
			}
		}
		yield break;
	}

	private IEnumerator co_CheckFriendData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, this.ReloadFriendInfo());
		this.m_dialogMsg = string.Empty;
		this.m_callback = null;
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uFriendList _userFriaendInfo = masterDataManager.Instance.UserFriendList;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		this.m_isOnMypage = (RsGUIManager.currentScreen2.name == "UIScreenMyPage");
		if (this.m_dialogMsg == string.Empty)
		{
			// The target passes if they are a friend or, when the player is in a team (teamId not
			// 0), a member of that team; any other target gets the error message, and sending is
			// blocked.
			uFriendListData _friend = _userFriaendInfo.friendList.Find((uFriendListData x) => x.userData.userId == this.targetUserId);
			if (_friend == null)
			{
				if (_teamId != 0)
				{
					uTeamMemberList _team = _userTeamInfo.memberList.Find((uTeamMemberList x) => x.userId == this.targetUserId);
					if (_team == null)
					{
						this.m_dialogMsg = "フレンド・ギルドメンバー以外の\nユーザーにプッシュ通知は\n送信できません";
					}
				}
				else
				{
					this.m_dialogMsg = "フレンド・ギルドメンバー以外の\nユーザーにプッシュ通知は\n送信できません";
				}
			}
		}
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	private IEnumerator CheckTeamPushSendAPI()
	{
		this.m_isOnMypage = (RsGUIManager.currentScreen2.name == "UIScreenMyPage");
		// Replaces the static UISupporter OK action: it marks the guild flow to go back to my
		// page, then either removes all dialogs and closes the chat tab when already there, or
		// asks for the my page screen.
		UISupporter.cb_OkAct = delegate
		{
			masterDataManager.guildWork.IsBackMypage = true;
			if (this.m_isOnMypage)
			{
				LogHelper.Log("devx_log @@@@@ CCC");
				RsGUIManager.RemoveDialogAll(true, null, true);
				if (this.TabChat != null)
				{
					this.TabChat.DeactivateContent();
				}
			}
			else
			{
				UISupporter.ReqScreenMyPage(null);
			}
		};
		if (this.IsBattle)
		{
			APIRequestTeamPushNotifyToNonParticipatingMembers request = new APIRequestTeamPushNotifyToNonParticipatingMembers();
			request.teamId = this.targetTeamId;
			request.comment = this.userComment;
			// The same request the real send uses, flagged with check = 1; co_PushSet sends it
			// again without the flag only after this passes.
			request.check = 1;
			yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request, delegate(APIResponseBase res)
			{
				// An errorListKey here runs the public Callback and leaves m_isNoError true; a
				// transport error also leaves it true, so no notification is sent in either case.
				if (res.errorListKey != null)
				{
					LogHelper.Log("devx_log @@@@@ errorListKey : " + res.errorListKey);
					if (this.Callback != null)
					{
						this.Callback();
					}
				}
				else
				{
					this.m_isNoError = false;
				}
			}, delegate(APIError e)
			{
			});
		}
		else
		{
			APIRequestTeamPushNotifyToAllMembers request = new APIRequestTeamPushNotifyToAllMembers();
			request.teamId = this.targetTeamId;
			request.comment = this.userComment;
			request.check = 1;
			yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request, delegate(APIResponseBase res)
			{
				if (res.errorListKey != null)
				{
					LogHelper.Log("devx_log @@@@@ errorListKey : " + res.errorListKey);
					if (this.Callback != null)
					{
						this.Callback();
					}
				}
				else
				{
					this.m_isNoError = false;
				}
			}, delegate(APIError e)
			{
			});
		}
		yield break;
	}

	private IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// Set true before the check, so any outcome other than a clean check response blocks the
		// send.
		this.m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe(this, this.CheckTeamPushSendAPI());
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}
}
