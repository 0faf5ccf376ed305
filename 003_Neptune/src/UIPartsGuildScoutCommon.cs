/*
 * Shows one pending join request, with accept and refuse buttons for guild managers. ApplyParam
 * hides both buttons from other members and, for managers, stores at most one blocking message in
 * errorMsg; on approval that message replaces the confirmation. Either confirmed decision sends a
 * batch of a join decision plus a team info request. On success a dialog opens, and its OK
 * destroys this row and fires OnValueChanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsGuildScoutCommon : UIViewGuildMemberCommonSummary {

	public List<EventDelegate> OnValueChanged = new List<EventDelegate>();

	public UIButtonTween buttonAccept;
	public UIButtonTween buttonRefuse;

	private string errorMsg = string.Empty;

	protected override void ApplyParam ()
	{
		base.ApplyParam ();

		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		if ( !_userTeamInfo.IsUserGuildMaster( userId ) && !_userTeamInfo.IsUserSubGuildMaster( userId ) ) {
			this.buttonAccept.gameObject.SetActive( false );
			this.buttonRefuse.gameObject.SetActive( false );
		} else {
			// ギルドのメンバー数が max に達していたら
			if(masterDataManager.Instance.UserTeamInfo.teamData.memberCount == masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum) {
				errorMsg = "ギルドメンバー数が上限に達しているため\nギルドへの加入を承認できません";
			}
			
			// ギルドバトル中
			if ( errorMsg == string.Empty ) {
				uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

				// Only the AFTER_MATHING sequence blocks approval here; IN_PROCESS does not.
				if ( _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING) {
					errorMsg = "ギルドバトル開催中のため\nギルドへの加入を承認できません\nギルドバトル終了後に\nもう一度承認してください";
				} 
			}
		}
	}


	// 拒否
	public void OnClick_Refuse()
	{
		// Refusal is not gated by errorMsg. The nickname is wrapped in an NGUI colour tag for the
		// label.
		UIDialogMsg.ShowDialog( string.Empty, "[ff7f00]"+JoinRequestMember.userData.nickname+"[-]の\n加入申請を拒否しますか？", UIDialog.CommandType.YesNo,
		                       ( _cbNum ) => {
			if ( _cbNum == RsCommandValue.OK ) {

				// API
				List<APIRequestBase> request = new List<APIRequestBase> ();
				
				APIRequestTeamJoinDecision request2 = new APIRequestTeamJoinDecision ();
				request2.userId = new List<int> { this.JoinRequestMember.userData.userId };
				// decide 2 refuses the listed user and decide 1 approves them; the same batch also
				// requests team info.
				request2.decide = 2;
				request.Add (request2);
				
				request.Add (new APIRequestTeamInfo ());
				
				APIAgent.Instance.Access<APIResponseBase> (request, res => {
					this.cbSuccessForJoinDecision ();
				},
				                                           err => {
					this.cbErrorForJoinDecision ();
				}, false, false, false, false, -1, -1, 0f, false);
			}
		});
	}

	private void cbSuccessForJoinDecision()
	{
		LogHelper.Log ("cbSuccessForJoinDecision");

		UIDialogMsg.ShowDialog( string.Empty, "加入申請を拒否しました", UIDialog.CommandType.OK,
		                       ( _cbNum ) => {
			if ( _cbNum == RsCommandValue.OK ) {
				
				// Unity's Destroy takes effect at the end of the frame, so OnValueChanged still
				// runs from this component after the call.
				UnityEngine.GameObject.Destroy( this.gameObject );
				
				EventDelegate.Execute( OnValueChanged );
			}
		});
	}
	private void cbErrorForJoinDecisionOK()
	{
	}
	private void cbErrorForJoinDecision()
	{	
	}

	// 承認
	public void OnClick_ApplyOK()
	{
		// An empty errorMsg leads to the yes/no confirmation. Otherwise the stored message is
		// shown with an OK button and no request is sent.
		if ( this.errorMsg == string.Empty ) {
			UIDialogMsg.ShowDialog( string.Empty, "[ff7f00]"+JoinRequestMember.userData.nickname+"[-]さんを\n承認してよろしいですか？", UIDialog.CommandType.YesNo,
			                       ( _cbNum ) => {
				if ( _cbNum == RsCommandValue.OK ) {

					// API
					List<APIRequestBase> request = new List<APIRequestBase> ();
					
					APIRequestTeamJoinDecision request2 = new APIRequestTeamJoinDecision ();
					request2.userId = new List<int> { this.JoinRequestMember.userData.userId };
					request2.decide = 1;
					request.Add (request2);
					
					request.Add (new APIRequestTeamInfo ());
					
					APIAgent.Instance.Access<APIResponseBase> (request, res => {
						this.cbSuccessForJoinDecisionOK ();
					},
					err => {
						this.cbErrorForJoinDecisionOK ();
					}, false, false, false, false, -1, -1, 0f, false);
				}
			});
		} else {
			UIDialogMsg.ShowDialog( string.Empty, this.errorMsg, UIDialog.CommandType.OK,
			                       ( _cbNum ) => {
			});
		}
	}

	private void cbSuccessForJoinDecisionOK()
	{
		LogHelper.Log ("cbSuccessForJoinDecision");
		
		UIDialogMsg.ShowDialog( string.Empty, "承認しました", UIDialog.CommandType.OK,
		                       ( _cbNum ) => {
			if ( _cbNum == RsCommandValue.OK ) {
				UnityEngine.GameObject.Destroy( this.gameObject );
				
				EventDelegate.Execute( OnValueChanged );
			}
		});
	}

	private void OnClick_AvatarProfile()
	{
		// 情報確定
		masterDataManager.profileWork.TargetUserId = this.JoinRequestMember.userData.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
	}

}
