/*
 * Drives one row of the guild role list. CoApplyParam runs after the base role summary and shows
 * or hides the post and select buttons according to the player's guild rank and who holds the
 * role. Pressing select runs co_CheckTeamData, which reloads the role list through GuildPostList
 * and checks permission and guild battle state. It then either shows a refusal message or opens
 * the appoint dialog, passing it this row's role id and Callback. Input stays blocked from
 * StartAutoPlay to FinishAutoPlay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class UIPartsGuildPostList : UIViewGuildRoleSummary
{
	public UIButtonTween buttonPost;

	[SerializeField]
	private UIWidget widgetAbility;

	[SerializeField]
	private UIToggleGroup toggleNameBg;

	[SerializeField]
	private UIAutoTable autoTable;

	[SerializeField]
	private UICompactToggle toggleArrow;
	[SerializeField]
	private UICompactToggle toggleBadge;

	private uGuildbattleEntryInfo _entry;

	[SerializeField]
	private UIButtonTween buttonSelect;

	[SerializeField]
	private UIButtonTween buttonChange;


	[SerializeField]
	private UIPartsMatList matList;

	[SerializeField]
	private UISprite spriteAbilityObj;

	[SerializeField]
	private UICompositeToggle ToggleMaster;
	[SerializeField]
	private UICompositeToggle ToggleBtn;

	[SerializeField]
	private UICompositeToggle cToggleSelect;

	public UIDialogGuildPostList GuildPostList;

	public Action Callback;

	/// <summary>
	/// Passed as the message dialog's close callback. It is reset to null before each setup and
	/// each check, so the refusal dialog has no close action.
	/// </summary>
	private Action<int> m_callback;

	private bool m_isNoError = false;
	private string m_dialogMsg = string.Empty;

	protected override IEnumerator CoApplyParam ()
	{
		m_dialogMsg = string.Empty;
		m_callback = null;

		// The base setup finishes before RoleId, RoleData and IsSetRole are read below.
		yield return RsUtil.StartCoroutineSafe( this, base.CoApplyParam ());

		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		_entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

		if ( !this.IsSetRole ) {
			ToggleBtn.booleanValue = false;
			this.cToggleSelect.booleanValue = false;
		} else {
			ToggleBtn.booleanValue = true;
			cToggleSelect.booleanValue = true;
		}

		// Three separate checks can each hide both buttons and set ToggleMaster: the player is
		// neither master nor sub-master, a sub-master views role 1, or a sub-master views role 2
		// or 3 held by someone else.
		if ( !_userTeamInfo.IsUserGuildMaster( _userId ) && !_userTeamInfo.IsUserSubGuildMaster( _userId ) ) {
			this.buttonPost.gameObject.SetActive( false );
			this.buttonSelect.gameObject.SetActive( false );

			ToggleMaster.booleanValue = true;
		}
		
		if ( _userTeamInfo.IsUserSubGuildMaster( _userId ) && this.RoleId == 1 ) {
			this.buttonPost.gameObject.SetActive( false );
			this.buttonSelect.gameObject.SetActive( false );

			ToggleMaster.booleanValue = true;
		}

		bool _isHide = false;
		// 副マスターの場合、自分以外のユーザーの役職では選択を非表示にする
		if ( _userTeamInfo.IsUserSubGuildMaster( _userId ) ) {
			if ( RoleId == 2 || RoleId == 3 ) {
				// A null anywhere along RoleUserData, roleUser and userData counts as not the
				// player's own, so an empty role 2 or 3 is hidden too. Example: sub-master id 10
				// keeps the buttons only when that role's userData.userId is 10.
				if ( this.RoleUserData != null ) {
					if ( this.RoleUserData.roleUser != null ) {
						if ( this.RoleUserData.roleUser.userData != null ) {
							if ( this.RoleUserData.roleUser.userData.userId != _userId ) {
								_isHide = true;
							}
						} else {
							_isHide = true;
						}
					} else {
						_isHide = true;
					}
				} else {
					_isHide = true;
				}
			}
		}

		if ( _isHide ) {
			this.buttonPost.gameObject.SetActive( false );
			this.buttonSelect.gameObject.SetActive( false );
			
			ToggleMaster.booleanValue = true;
		}

		yield break;
	}

	private IEnumerator CheckTeamRoleSetAPI( int _userId, int _roleId )
	{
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

		// The reload completes before any permission check runs.
		yield return RsUtil.StartCoroutineSafe( this, GuildPostList.ReloadRoleList(false));

		m_dialogMsg = string.Empty;
		m_callback = null;

		if ( m_dialogMsg == string.Empty ) {
			int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
			uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;

			// マスター変更時
			if ( this.RoleId == 1 ) {
				// 今の役職がマスターでない場合
				if ( !_userTeamInfo.IsUserGuildMaster(_userId) )
				{
					m_dialogMsg = "ギルドマスターの役職は\nギルドマスターのみが任命可能です";
				}
			} else {
				// マスター変更時以外
				if(!_userTeamInfo.IsUserGuildMaster(_userId) && !_userTeamInfo.IsUserSubGuildMaster(_userId))
				{
					m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n\nギルドマスター・副マスターのみ\n操作可能です";
				}
			}
		}

		// ギルドバトル中
		if ( m_dialogMsg == string.Empty ) {
			uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
			
			// Both the matched and the running sequences block appointment. This check runs only
			// when the rank checks passed, so at most one message is shown.
			if ( _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS ||
			    _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING) {
				m_dialogMsg = "ギルドバトル開催中のため\n役職任命できません\n\nギルドバトル終了後に\nもう一度お試しください";
			}
		}

		// A non-empty message ends the flow with an OK dialog. Otherwise the appoint dialog
		// receives this role's id and Callback, and the role data is stored in guildWork.
		if ( m_dialogMsg != string.Empty ) {
			UIDialogMsg.ShowDialog( string.Empty, m_dialogMsg, UIDialog.CommandType.OK, m_callback, false, UIScreen.Tag.Impotant );
		} else {
			UIDialogGuildAppointMember uiDialog = RsGUIManager.ReqDialog<UIDialogGuildAppointMember>("Guild/UIDialogGuildAppointMember", true, null, null);
			uiDialog.SettingTeamRoleId = this.RoleData.TeamRoleId;
			uiDialog.Callback = this.Callback;
			masterDataManager.guildWork.CurrentSelectChangeRoleData = this.RoleData;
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
