/*
 * Shows a dialog that offers to send a friend application to a raid participant. Init loads the
 * target's profile and friend info in one batch, and it stops through InitFailed in two cases:
 * when either piece of data is missing, or when the relation flags show an existing friendship, a
 * pending application in either direction, or a full friend list on either side. Pressing apply
 * sends a request with check = 1 first, and the real application is sent only if that check comes
 * back with no error key. Each outcome ends auto play. Errors close the dialog at once, and
 * success closes it when the message dialog runs its close action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogRaidFriendApply : UIDialog
{
	[SerializeField]
	public UILabel Label_Title;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UIViewUserProfileSummary viewUserProfileSummary;

	[SerializeField]
	private UILabel Label_FriendCntAndMax;

	/// <summary>
	/// Bit flags taken from UserProfileRelation.Relation in the Init success callback, then tested
	/// one flag at a time.
	/// </summary>
	private UserProfileRelation.eApplyStatusFlgs applyStatus;

	/// <summary>
	/// When set, this replaces the base close in OnClick_BackButton, so the caller decides what
	/// closing means.
	/// </summary>
	public Action CloseAction;

	private UserProfileRelation userProfileRelation;

	public uRaidbossUserData TargetUser
	{
		get;
		set;
	}

	/// <summary>
	/// Set to true by co_FriendApplication before the check call. Only CheckFriendApplicationAPI
	/// clears it, when the check response has no error key, so false here means the real
	/// application may be sent.
	/// </summary>
	private bool m_isNoError;

	protected override IEnumerator Init()
	{
		userProfileRelation = new UserProfileRelation();
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestUserProfile request = new APIRequestUserProfile();
		request.targetUserId = this.TargetUser.userId;
		request.visit = 0;
		requestList.Add(request);
		APIRequestFriendInfo request2 = new APIRequestFriendInfo();
		request2.targetUserId = this.TargetUser.userId;
		requestList.Add(request2);
		uUserProfile _prof = null;
		uFriendInfoData _friendInfo = null;
		// The error callback is empty, so a failed request leaves _prof null and the null test
		// below ends the dialog through InitFailed.
		yield return APIAgent.Instance.Access(requestList, delegate(uUserProfile res)
		{
			_prof = res;
			_friendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			applyStatus = (UserProfileRelation.eApplyStatusFlgs)userProfileRelation.Relation(0);
		}, delegate(APIError e)
		{
		});
		if (_prof == null || _friendInfo == null)
		{
			InitFailed();
			yield break;
		}
		bool _isClose = false;
		// A friend relation stops at once. Otherwise any one of the four flags is enough; for
		// example, a status with only NO_FREE_FRIEND_YOUR set still fails init.
		if ((applyStatus & UserProfileRelation.eApplyStatusFlgs.IS_FRIEND) != 0)
		{
			_isClose = true;
		}
		else
		{
			if ((applyStatus & UserProfileRelation.eApplyStatusFlgs.IS_FRIEND_APPLYING) != 0)
			{
				_isClose = true;
			}
			if ((applyStatus & UserProfileRelation.eApplyStatusFlgs.IS_FRIEND_APPLIED) != 0)
			{
				_isClose = true;
			}
			if ((applyStatus & UserProfileRelation.eApplyStatusFlgs.NO_FREE_FRIEND_MY) != 0)
			{
				_isClose = true;
			}
			if ((applyStatus & UserProfileRelation.eApplyStatusFlgs.NO_FREE_FRIEND_YOUR) != 0)
			{
				_isClose = true;
			}
		}
		if (_isClose)
		{
			InitFailed();
			yield break;
		}
		if (viewUserProfileSummary != null)
		{
			viewUserProfileSummary.UserProfile = _prof;
			viewUserProfileSummary.ApplyParam();
		}
		if (Label_FriendCntAndMax != null)
		{
			// Shows the current count over the maximum, for example 48/50.
			Label_FriendCntAndMax.text = string.Format("{0}/{1}", new object[2]
			{
				_friendInfo.friendCount,
				_friendInfo.friendMaxCount
			});
		}
		// The title is built from the target's nickname, so TargetUser must be set before Init
		// runs.
		Label_Title.text = string.Format("{0}さんと\nチェインしました！", TargetUser.nickname);
		canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	private void OnClick_Apply()
	{
		RsUtil.StartCoroutineSafe(this, co_FriendApplication());
	}

	private void cbSuccessForFriendApply()
	{
		UIDialogMsg dialogMsg = UIDialogMsg.ShowDialog(string.Empty, "フレンド申請しました", CommandType.OK, delegate(int x)
		{
		});
		// The message dialog's close runs this dialog's back handling, so success leaves through
		// the same handler as the error path.
		dialogMsg.CloseAction = OnClick_BackButton;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void cbErrorFriendApply()
	{
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		OnClick_BackButton();
	}

	public override void OnClick_BackButton()
	{
		if (CloseAction != null)
		{
			CloseAction();
		}
		else
		{
			base.OnClick_BackButton();
		}
	}

	private IEnumerator co_FriendApplication()
	{
		// Paired with FinishAutoPlay, which every branch below reaches through
		// cbSuccessForFriendApply or cbErrorFriendApply.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		m_isNoError = true;
		// Waits for the check to finish before reading m_isNoError.
		yield return RsUtil.StartCoroutineSafe(this, CheckFriendApplicationAPI());
		if (!m_isNoError)
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestFriendApplication request = new APIRequestFriendApplication();
			request.targetUserId = this.TargetUser.userId;
			requestList.Add(request);
			APIRequestFriendList request2 = new APIRequestFriendList();
			requestList.Add(request2);
			APIRequestFriendInfo request3 = new APIRequestFriendInfo();
			requestList.Add(request3);
			// A hidden batch with the application plus friend list and friend info requests. An
			// error key in the response is handled the same way as an API error.
			yield return APIAgent.Instance.AccessHidden(requestList, delegate(APIResponseFriendApplication res)
			{
				if (res.errorListKey == null)
				{
					cbSuccessForFriendApply();
				}
				else
				{
					LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
					cbErrorFriendApply();
				}
			}, delegate(APIError e)
			{
				cbErrorFriendApply();
			});
		}
		else
		{
			cbErrorFriendApply();
		}
	}

	private IEnumerator CheckFriendApplicationAPI()
	{
		APIRequestFriendApplication request = new APIRequestFriendApplication();
		request.targetUserId = this.TargetUser.userId;
		// This first request has check = 1. co_FriendApplication sends the application without it
		// only if this request returns no error key. An API error leaves the flag true and counts
		// as failure.
		request.check = 1;
		yield return APIAgent.Instance.AccessHidden(request, delegate(APIResponseFriendApplication res)
		{
			if (res.errorListKey == null)
			{
				m_isNoError = false;
			}
			else
			{
				LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
			}
		}, delegate(APIError e)
		{
		});
	}
}
