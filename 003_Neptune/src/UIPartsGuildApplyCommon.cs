/*
 * Shows one pending guild join request and lets a guild master or sub master accept or refuse it.
 * Each button starts a coroutine that first sends a check-only join decision through a hidden API
 * call and waits for it. If that check returns no error key, a confirmation dialog follows, and on
 * OK the real decision is sent together with a team info request. The shared m_isNoError flag
 * carries the check outcome from CheckTeamJoinDecisionAPI back to the waiting coroutine. A result
 * of 1 leads to the success dialog and a member list reload; any other result only reloads the
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIPartsGuildApplyCommon : UIViewGuildMemberCommonSummary
{
	public UIButtonTween      buttonAccept;
	public UIButtonTween      buttonRefuse;
	public UICompositeToggle  cToggleIsApplyGuild;
	public UISprite           spriteMsgBg;
	public UIDialogGuildApply GuildApply;

	private string m_dialogMsg = string.Empty;
	private Action<int> m_callback;
	private bool m_isNoError;

	public List<EventDelegate> OnValueChanged = new List<EventDelegate> ();
	private string errorMsg = string.Empty;

	protected override void ApplyParam() {
		base.ApplyParam();

		m_dialogMsg = string.Empty;
		m_callback = null;

		// The logged-in user's id decides below whether the accept and refuse controls are
		// offered.
		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo teamInfo = masterDataManager.Instance.UserTeamInfo;

		// Only the guild master and sub masters keep the buttons; for everyone else they are
		// hidden and the message background grows from 240 to 420.
		if (teamInfo.IsUserGuildMaster(userId) == false && teamInfo.IsUserSubGuildMaster(userId) == false) {
			buttonAccept.gameObject.SetActive(false);
			buttonRefuse.gameObject.SetActive(false);
			spriteMsgBg.width = 420;
		} else {
			spriteMsgBg.width = 240;
		}
	}

	/// <summary>
	/// Decision code 2 is the refusal path; the accept path sends 1.
	/// </summary>
	public void OnClick_Refuse() {
		RsUtil.StartCoroutineSafe(this, co_CheckTeamJoinDecision2());

	}

	IEnumerator co_CheckTeamJoinDecision2() {

		// Auto play is started here and finished at the end of the coroutine whether or not the
		// dialog is shown.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Set to true before the check because the check callback sets it to false only on
		// success, so false afterwards means the check passed.
		m_isNoError = true;
		// Yielding the nested coroutine makes this one wait until the check callback has run.
		yield return RsUtil.StartCoroutineSafe( this, CheckTeamJoinDecisionAPI( 2 ) );

		// With an error key or a failed call the flag stays true and no dialog appears.
		if (m_isNoError == false) {
			UIDialogMsg.ShowDialog (string.Empty, "[ff7f00]" + JoinRequestMember.userData.nickname + "[-]さんの\n加入申請を拒否しますか？", UIDialog.CommandType.YesNo, (x) => {
				if (x.Equals (RsCommandValue.OK)) {
					// The team info request is batched with the decision in the same Access call.
					List<APIRequestBase> reqList = new List<APIRequestBase>() {
						new APIRequestTeamJoinDecision () { userId = new List<int> () { JoinRequestMember.userData.userId }, decide = 2 },
						new APIRequestTeamInfo ()
					};
					APIAgent.Instance.Access<APIResponseTeamJoinDecision> (reqList, (res) => {
						if (res.errorListKey == null) {
							// Only result 1 shows the refusal message; other results and error
							// keys just reload the list.
							if (res.result == 1) {
								cbSuccessForJoinDecision ();
							} else {
								GuildApply.ReloadMemberList();
							}
						} else {
							GuildApply.ReloadMemberList();
						}
					}, (e) => {
						cbErrorForJoinDecision ();
					});
				}
			});
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	private void cbSuccessForJoinDecision() {
		GuildApply.ReloadMemberList();

		LogHelper.Log ("cbSuccessForJoinDecision");
		UIDialogMsg.ShowDialog (string.Empty, "加入申請を拒否しました", UIDialog.CommandType.OK, (x) => {
		});
	}

	private void cbErrorForJoinDecision() {

	}

	public void OnClick_ApplyOK() {
		RsUtil.StartCoroutineSafe(this, co_CheckTeamJoinDecision());
	}
	
	IEnumerator co_CheckTeamJoinDecision() {

		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe( this, CheckTeamJoinDecisionAPI( 1 ) );
		
		if (m_isNoError == false) {
			// Same flow as the refusal coroutine, but with decide 1 and accept wording on the
			// buttons.
			UIDialogMsg _dialog = UIDialogMsg.ShowDialog (string.Empty, "[ff7f00]" + JoinRequestMember.userData.nickname + "[-]さんを\n承認してよろしいですか？", UIDialog.CommandType.YesNo, (x) => {
				if (x.Equals (RsCommandValue.OK)) {
					List<APIRequestBase> reqList = new List<APIRequestBase>() {
						new APIRequestTeamJoinDecision () { userId = new List<int> () { JoinRequestMember.userData.userId }, decide = 1 },
						new APIRequestTeamInfo ()
					};
					APIAgent.Instance.Access<APIResponseTeamJoinDecision> (reqList, (res) => {
						if (res.errorListKey == null) {
							if (res.result == 1) {
								cbSuccessForJoinDecisionOK ();
							} else {
								GuildApply.ReloadMemberList();
							}
						} else {
							GuildApply.ReloadMemberList();
						}
					}, (e) => {
						cbErrorForJoinDecisionOK ();
					});
				}
			});
			// Relabels the Yes and No buttons of the dialog just created.
			_dialog.SetButtons("承認する", "キャンセル");
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}	

	/// <summary>
	/// Sends the decision with check set to 1, so it only tests whether the decision would be
	/// accepted. No error key turns m_isNoError false; an error key is only logged, and a failed
	/// call changes nothing.
	/// </summary>
	IEnumerator CheckTeamJoinDecisionAPI( int _decide )
	{
		APIRequestTeamJoinDecision request = new APIRequestTeamJoinDecision ();
		request.userId = new List<int>() { JoinRequestMember.userData.userId };
		request.decide = _decide;
		request.check = 1;
		yield return APIAgent.Instance.AccessHidden<APIResponseTeamJoinDecision> (request, (res) => {
			if (res.errorListKey == null) {
				m_isNoError = false;
			} else {
				LogHelper.Log (@"drararen_log @@@@@ errorListKey : " + res.errorListKey);
			}
		}, (e) => {

		});
		yield break;
	}

	private void cbSuccessForJoinDecisionOK() {
		GuildApply.ReloadMemberList();
		
		LogHelper.Log ("cbSuccessForJoinDecision");
		UIDialogMsg.ShowDialog (string.Empty, "承認しました", UIDialog.CommandType.OK, (x) => {
		});
	}
	
	private void cbErrorForJoinDecisionOK() {
		
	}

	// プロフィール表示

	private void OnClick_AvatarProfile() {
		
		// The target id is stored in the shared profile work first, so it is in place when the
		// profile dialog is requested.
		masterDataManager.profileWork.TargetUserId = JoinRequestMember.userData.userId;
		RsGUIManager.ReqDialog ("Profile/UIDialogCommonProfile");
	}
}
