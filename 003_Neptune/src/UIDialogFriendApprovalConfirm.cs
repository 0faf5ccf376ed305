/*
 * Confirms or refuses a pending friend application from the user in
 * masterDataManager.profileWork.TargetUserId. Each button press sends a batch of refresh requests
 * through APIAgent. The callback then re-checks that the application still exists and that neither
 * side's friend limits block it, and only after that sends the decision request. Every outcome
 * shows a social message whose close handler calls Reload, which shuts the dialog and fires
 * Callback. m_isClick is shared by all buttons, so only one flow can start per dialog.
 */
using Neptune.GUI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogFriendApprovalConfirm : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	/// <summary>
	/// Blocks button input: set in Init, cleared in OnShown, and set again by the first press, so
	/// later presses are ignored while a flow runs.
	/// </summary>
	private bool m_isClick;

	/// <summary>
	/// Invoked by Reload after the dialog closes, after the success message and after each refusal
	/// message alike.
	/// </summary>
	public Action Callback;

	protected override IEnumerator Init()
	{
		// Input stays blocked until the dialog has been shown.
		this.m_isClick = true;
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		// Cleared after the fade-in coroutine is started, not after it finishes, so the buttons
		// respond during the fade.
		this.m_isClick = false;
	}

	private void Reload()
	{
		// Calls the base back handler directly because the override below would return early,
		// since m_isClick is true while any flow runs.
		base.OnClick_BackButton();
		if (this.Callback != null)
		{
			this.Callback();
		}
	}

	private void CheckUnApprovedOk()
	{
		int targetUserId = masterDataManager.profileWork.TargetUserId;
		// The application is no longer in the refreshed unapproved list.
		if (!this.IsExistUnAproved(targetUserId))
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_CANCEL_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		uFriendList userFriendList = masterDataManager.Instance.UserFriendList;
		// Only an exact match with the own friend limit stops here.
		if (userFriendList.friendMaxCount == userFriendList.friendCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_OWN", new Action(this.Reload), null, string.Empty);
			return;
		}
		uFriendInfoData friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
		if (friendInfo.friendMaxCount <= friendInfo.friendCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		// Counts the target's pending applications in both directions against their limit. For
		// example, a limit of 30 with 25 friends, 3 applications and 3 unapproved sums to 31, so
		// this message appears even though the check above passed.
		if (friendInfo.friendMaxCount < friendInfo.friendCount + friendInfo.friendApplicationCount + friendInfo.friendUnapprovedCount)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_APPLY_TARGET", new Action(this.Reload), null, string.Empty);
			return;
		}
		// Refreshes the same data again, and CheckUnApprovedOk2 repeats every check with the
		// dialog variants of the message keys before anything is decided.
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestFriendUnaprovedList());
		list.Add(new APIRequestFriendList());
		APIRequestFriendInfo item = new APIRequestFriendInfo
		{
			targetUserId = new int?(masterDataManager.profileWork.TargetUserId)
		};
		list.Add(item);
		APIAgent.Instance.Access<uFriendList>(list, delegate(uFriendList res)
		{
			this.CheckUnApprovedOk2();
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}

	private void CheckUnApprovedOk2()
	{
		int targetUserId = masterDataManager.profileWork.TargetUserId;
		if (!this.IsExistUnAproved(targetUserId))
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
		List<APIRequestBase> list = new List<APIRequestBase>();
		// decide is 1 here; the denial flow sends 2 in the same request type.
		list.Add(new APIRequestFriendApplicationDecision
		{
			targetUserId = new List<object>
			{
				masterDataManager.profileWork.TargetUserId
			},
			decide = 1
		});
		list.Add(new APIRequestFriendList());
		list.Add(new APIRequestFriendInfo());
		APIAgent.Instance.Access<uFriendInfo>(list, delegate(uFriendInfo res)
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_SUCCESS", delegate
			{
				// Lowers the cached pending-application count, which UIDialogFriendMenu shows on
				// its badge, by one, and only on a successful approval.
				masterDataManager.Instance.Mypage.userNewsCountList.friendApplication--;
				this.Reload();
			}, null, string.Empty);
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}

	public override void OnClick_BackButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		base.OnClick_BackButton();
	}

	private void OnClick_ApprovalButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		// Refreshes the unapproved list, the own friend list and the target's friend info before
		// CheckUnApprovedOk reads them from masterDataManager.
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestFriendUnaprovedList());
		list.Add(new APIRequestFriendList());
		APIRequestFriendInfo item = new APIRequestFriendInfo
		{
			targetUserId = new int?(masterDataManager.profileWork.TargetUserId)
		};
		list.Add(item);
		APIAgent.Instance.Access<uFriendList>(list, delegate(uFriendList res)
		{
			this.CheckUnApprovedOk();
		}, delegate(APIError e)
		{
			UIButtonTween.ClearLayer();
		}, false, false, false, false, -1, -1, 0f, false);
	}

	private void OnClick_DenialButton()
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestFriendUnaprovedList());
		list.Add(new APIRequestFriendList());
		// Refusal runs no limit checks. It confirms twice, against two separate refreshes, that
		// the application still exists, then sends the decision with decide set to 2, and it
		// leaves the badge count unchanged.
		APIAgent.Instance.Access<uFriendList>(list, delegate(uFriendList res0)
		{
			int targetUserId = masterDataManager.profileWork.TargetUserId;
			if (!this.IsExistUnAproved(targetUserId))
			{
				UISupporter.ReqSocialMsg("REFUSE_WAITING_FRIEND_APPLY_CANCEL", delegate
				{
					this.Reload();
				}, null, string.Empty);
				return;
			}
			List<APIRequestBase> list2 = new List<APIRequestBase>();
			list2.Add(new APIRequestFriendUnaprovedList());
			list2.Add(new APIRequestFriendList());
			APIAgent.Instance.Access<uFriendList>(list2, delegate(uFriendList res1)
			{
				int targetUserId2 = masterDataManager.profileWork.TargetUserId;
				if (!this.IsExistUnAproved(targetUserId2))
				{
					UISupporter.ReqSocialMsg("REFUSE_WAITING_FRIEND_APPLY_DIALOG_CANCEL", delegate
					{
						this.Reload();
					}, null, string.Empty);
					return;
				}
				List<APIRequestBase> list3 = new List<APIRequestBase>();
				list3.Add(new APIRequestFriendApplicationDecision
				{
					targetUserId = new List<object>
					{
						masterDataManager.profileWork.TargetUserId
					},
					decide = 2
				});
				list3.Add(new APIRequestFriendList());
				list3.Add(new APIRequestFriendInfo());
				APIAgent.Instance.Access<uFriendInfo>(list3, delegate(uFriendInfo res)
				{
					UISupporter.ReqSocialMsg("REFUSE_WAITING_FRIEND_APPLY_DIALOG_SUCCESS", delegate
					{
						this.Reload();
					}, null, string.Empty);
				}, delegate(APIError e)
				{
					UIButtonTween.ClearLayer();
				}, false, false, false, false, -1, -1, 0f, false);
			}, delegate(APIError e)
			{
				UIButtonTween.ClearLayer();
			}, false, false, false, false, -1, -1, 0f, false);
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}

	private bool IsExistUnAproved(int userId)
	{
		// Reads the cached unapproved list, so the answer is only as current as the last batch
		// containing APIRequestFriendUnaprovedList; each flow above calls this right after such a
		// batch.
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendUnApplyList.friendList;
		return friendList.Find((uFriendListData x) => x.userData.userId == userId) != null;
	}

	private bool IsExistApply(int userId)
	{
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendApplyList.friendList;
		return friendList.Find((uFriendListData x) => x.userData.userId == userId) != null;
	}

	private bool IsExistFriend(int userId)
	{
		List<uFriendListData> friendList = masterDataManager.Instance.UserFriendList.friendList;
		return friendList.Find((uFriendListData x) => x.userData.userId == userId) != null;
	}
}
