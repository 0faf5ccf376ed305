/*
 * Shows one guild member as a candidate for the role being appointed and marks the role they
 * already hold. On select it sends a check request for the assignment before opening the confirm
 * dialog. SettingTeamRoleId is the role being assigned, and toggle states come from comparing it
 * with the member's current role.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

// ギルドメンバー＞役職
public class UIPartsGuildPostMember : UIViewGuildMemberCommonSummary
{
	public int SettingTeamRoleId;		// 設定する役職ID

	[SerializeField]
	private UITable tableIconName;
	[SerializeField]
	private UIViewGuildRoleSummary viewGuildRole;
	[SerializeField]
	private UITexture textureRoleIcon;

	[SerializeField]
	private UICompositeToggle Toggle_Role;
	[SerializeField]
	private UICompositeToggle Toggle_Btn;

	public Action CallBack;

	public UIDialogGuildAppointMember	GuildAppointMember;

	private Action<int> m_callback;

	private bool m_isNoError = false;
	private string m_dialogMsg = string.Empty;

	protected override void ApplyParam ()
	{
		m_dialogMsg = string.Empty;
		m_callback = null;

		base.ApplyParam ();

		if ( this.UserRoleData != null && this.UserRoleId != 0 ) {
			viewGuildRole.RoleData = this.UserRoleData;
			
			// Example: with SettingTeamRoleId 2, a member holding role 2 gets role index 1 and
			// button index 2. A member holding role 1 gets role index 2 and button index 1.
			// Otherwise roles 2 or 3 map to role index 3 and any other role maps to 0.
			if ( this.UserRoleId == this.SettingTeamRoleId ) {
				Toggle_Role.indexValue = 1;
				Toggle_Btn.indexValue = 2;
			} else {
				
				if ( this.UserRoleId == 1 ) {
					Toggle_Role.indexValue = 2;
				} else if ( this.UserRoleId == 2 || this.UserRoleId == 3 ) {
					Toggle_Role.indexValue = 3;
				} else {
					Toggle_Role.indexValue = 0;
				}
				Toggle_Btn.indexValue = 1;
			}
		} else {

			// Missing role data or role id 0 hides the role icon and resets both toggles to index
			// 0.
			this.textureRoleIcon.gameObject.SetActive( false );

			Toggle_Role.indexValue = 0;
			Toggle_Btn.indexValue = 0;
		}

		tableIconName.repositionNow = true;
	}

	private IEnumerator CheckTeamRoleSetAPI( int _userId, int _roleId )
	{
		// The member's nickname is stored on UISupporter before the request is sent.
		UISupporter.ErrorUserName = this.GuildMemberData.userData.nickname;

		APIRequestTeamRoleSet request = new APIRequestTeamRoleSet();
		request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
		request.userId = _userId;
		request.teamRoleId = _roleId;
		request.check = 1;	// チェック用フラグ
		yield return APIAgent.Instance.Access<APIResponseRequestTeamRoleSet>(
			request
			,res => {
				if ( res.errorListKey == null ) {
					m_isNoError = false;
				} else {
					LogHelper.Log( "drararen_log @@@@@ errorListKey : "+res.errorListKey );
				}
			},e => {
			},null,false,false,false,false,-1,-1,0f,false
		);
		yield break;
	}

	private IEnumerator co_CheckTeamData()
	{
		// 操作無効化
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// The flag starts true, and the success callback sets it false only when the response has
		// no errorListKey. The confirm dialog opens only when the flag ended false, so an error
		// key or a callback that never ran leaves the dialog closed.
		m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe( this, this.CheckTeamRoleSetAPI( GuildMemberData.userId, this.SettingTeamRoleId ));

		if ( !m_isNoError ) {
			masterDataManager.guildWork.targetChangeMemberData = this.GuildMemberData;
			UIDialogGuildRoleSetConfirm uiDialog = RsGUIManager.ReqDialog<UIDialogGuildRoleSetConfirm>("Guild/UIDialogGuildRoleSetConfirm", true, null, null);
			uiDialog.CallBack = this.CallBack;
		}

		// 操作無効化解除
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	private void OnClick_SelectBtn()
	{
		RsUtil.StartCoroutineSafe( this, this.co_CheckTeamData() );
	}

}
