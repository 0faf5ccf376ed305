/*
 * Shows one guild join request with accept and refuse actions. ApplyParam hides the actions for
 * anyone but the guild master or sub master. For them it stores a blocking message when the guild
 * is full or a guild battle is in the after-matching sequence. Accepting shows that message
 * instead of the confirmation, if one is set. Otherwise, or when refusing, the decision is sent
 * with a team info request. On the success dialog's OK, the row destroys itself and runs the
 * OnValueChanged delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsGuildMemberApply : UIViewGuildMemberCommonSummary
{
	public UIButtonTween      buttonAccept;
	public UIButtonTween      buttonRefuse;
	public UIToggleGroup      toggleBg;

	public List<EventDelegate> OnValueChanged = new List<EventDelegate> ();
	private string errorMsg = string.Empty;

	protected override void ApplyParam() {
		base.ApplyParam();
		
		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo teamInfo = masterDataManager.Instance.UserTeamInfo;

		// Non-managers also get background index 1 in place of the hidden buttons.
		if (teamInfo.IsUserGuildMaster(userId) == false && teamInfo.IsUserSubGuildMaster(userId) == false) {
			buttonAccept.gameObject.SetActive(false);
			buttonRefuse.gameObject.SetActive(false);
			toggleBg.indexValue = 1;
		} else {

			// Blocks only when the member count equals the maximum exactly.
			if(masterDataManager.Instance.UserTeamInfo.teamData.memberCount == masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum) {
				errorMsg = "ギルドメンバー数が上限に達しているため\n加入申請を承認できません[sub]\n※ギルド>その他メニュー>除名画面よりメンバーを除名することで承認できるようになります[-]";
			}

			// A full guild takes priority; the battle sequence is checked only when no message is
			// set yet. Nothing here resets errorMsg, so a message from an earlier call remains.
			if (errorMsg == string.Empty) {
				uGuildbattleEntryInfo guildbattleEntryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
				if (guildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING) {
					errorMsg = "現在ギルドバトル開催中のため\n加入申請を承認できません[sub]\n※バトル終了後に承認できるようになります[-]";
				}
			}
		}
	}

	public void OnClick_Refuse() {
		UIDialogMsg.ShowDialog (string.Empty, "ユーザー" + JoinRequestMember.userData.nickname + "の\n加入申請を拒否しますか？", UIDialog.CommandType.YesNo, (x) => {
			if (x.Equals (RsCommandValue.OK)) {
				List<APIRequestBase> reqList = new List<APIRequestBase>() {
					new APIRequestTeamJoinDecision () { userId = new List<int> () { JoinRequestMember.userData.userId }, decide = 2 },
					new APIRequestTeamInfo ()
				};
				// The response is not inspected; any successful call counts as a refusal.
				APIAgent.Instance.Access<APIResponseBase> (reqList, (res) => {
					cbSuccessForJoinDecision ();
				}, (e) => {
					cbErrorForJoinDecision ();
				});
			}
		});
	}

	private void cbSuccessForJoinDecision() {
		LogHelper.Log ("cbSuccessForJoinDecision");
		UIDialogMsg.ShowDialog (string.Empty, "申請を拒否しました", UIDialog.CommandType.OK, (x) => {
			if (x.Equals (RsCommandValue.OK)) {
				// Unity destroys the object at the end of the frame, so the delegates on the next
				// line still run.
				Destroy (gameObject);
				EventDelegate.Execute (OnValueChanged);
			}
		});
	}

	private void cbErrorForJoinDecision() {

	}

	public void OnClick_ApplyOK() {
		// An empty errorMsg means neither blocking condition was found, so the confirmation is
		// offered.
		if (errorMsg == string.Empty) {
			UIDialogMsg.ShowDialog (string.Empty, "ユーザー" + JoinRequestMember.userData.nickname + "の\n加入申請を承認しますか？", UIDialog.CommandType.YesNo, (x) => {
				if (x.Equals (RsCommandValue.OK)) {
					List<APIRequestBase> reqList = new List<APIRequestBase>() {
						new APIRequestTeamJoinDecision () { userId = new List<int> () { JoinRequestMember.userData.userId }, decide = 1 },
						new APIRequestTeamInfo ()
					};
					APIAgent.Instance.Access<APIResponseBase> (reqList, (res) => {
						cbSuccessForJoinDecisionOK ();
					}, (e) => {
						cbErrorForJoinDecisionOK ();
					});
				}
			});
		} else {
			UIDialogMsg.ShowDialog (string.Empty, errorMsg, UIDialog.CommandType.OK, (x) => {

			});
		}
	}

	private void cbSuccessForJoinDecisionOK() {
		
		LogHelper.Log("cbSuccessForJoinDecision");
		UIDialogMsg.ShowDialog(string.Empty, "加入申請を承認しました\n" + JoinRequestMember.userData.nickname + "がギルドに加わりました", UIDialog.CommandType.OK, (x) => {
			if (x.Equals (RsCommandValue.OK)) {
				Destroy( gameObject );
				EventDelegate.Execute (OnValueChanged);
			}
		});
	}
	
	private void cbErrorForJoinDecisionOK() {
		
	}

	// プロフィール表示

	private void OnClick_AvatarProfile() {

		// The target user id is set in the shared profile work before the profile dialog is
		// requested.
		masterDataManager.profileWork.TargetUserId = JoinRequestMember.userData.userId;
        RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile");
	}
}
