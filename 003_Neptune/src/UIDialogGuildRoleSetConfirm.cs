/*
 * Shows a confirmation dialog for giving a selected guild role to a selected member, using the
 * pending change held in masterDataManager.guildWork. Init builds the message from the member's
 * current role and the chosen role. On the change button, co_RoleSet first sends a check-only
 * role-set request, then sends the real request batched with an action-history request. Success
 * closes the dialog, fires CallBack and shows a result message. co_CheckTeamData and co_ErrorAfter
 * reload team data and run ordered permission and state checks, each filling m_dialogMsg only if
 * no earlier check has.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIDialogGuildRoleSetConfirm : UIDialog
{
	[SerializeField]
	UICanvasWidgetBase canvas;

	[SerializeField]
	UIViewGuildRoleSummary viewRoleData;

	[SerializeField]
	UILabel labelConfirmMsg;

	/// <summary>
	/// Invoked at most once per success in SuccessTeamRoleSet, then cleared so a later success
	/// cannot fire it again.
	/// </summary>
	public Action CallBack;

	/// <summary>
	/// Filled by the first failing check in co_CheckTeamData; an empty value means every check
	/// passed.
	/// </summary>
	string m_dialogMsg = string.Empty;
	/// <summary>
	/// Close action for the error dialog; only the not-in-guild checks set it, so other messages
	/// close with no action.
	/// </summary>
	Action<int> m_callback;
	/// <summary>
	/// Current entry for the chosen role in the team role list, captured in Init so
	/// co_CheckTeamData can compare it with the list after a reload.
	/// </summary>
	uTeamRoleListData m_targetRole;
	/// <summary>
	/// Set true before the check request; the check response clears it when errorListKey is null,
	/// and co_RoleSet only goes on to the real request when it is false.
	/// </summary>
	bool m_isNoError;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		viewRoleData.RoleData = masterDataManager.guildWork.CurrentSelectChangeRoleData;

		string _str = string.Empty;
		// A nonzero teamRoleId means the member already holds a role, so the message names both
		// the old and the new role. NGUI colour markup highlights the names.
		if (masterDataManager.guildWork.targetChangeMemberData.teamRoleId != 0)
		{
			TeamRoleData _role = masterDataManager.Instance.GetTeamRoleData(masterDataManager.guildWork.targetChangeMemberData.teamRoleId);
			// If the held role is missing from master data, _str stays empty and the label is
			// blanked.
			if (_role != null)
			{
				_str = string.Format("[ff9900]{0}[-]は\n" +
					"{1}に任命中です\n" +
					"[ff9900]{2}[-]に変更しますか？",
					masterDataManager.guildWork.targetChangeMemberData.userData.nickname,
					_role.Name,
					masterDataManager.guildWork.CurrentSelectChangeRoleData.Name);
			}
			labelConfirmMsg.text = _str;
		}
		else
		{
			labelConfirmMsg.text = string.Format(
				"[ff9900]{0}[-]を\n" +
				"[ff9900]{1}[-]に任命しますか？",
				masterDataManager.guildWork.targetChangeMemberData.userData.nickname,
				masterDataManager.guildWork.CurrentSelectChangeRoleData.Name
				);
		}

		// Find returns null when the chosen role id is absent from the team role list.
		m_targetRole = masterDataManager.Instance.UserTeamRoleList.teamRoleList.Find(x => x.teamRoleId == masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId);

		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	/// <summary>
	/// Sends team info, guild battle entry info and user status in one batch; both callbacks are
	/// empty, so this only refreshes data held elsewhere.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		//ギルド情報取得
		requestList.Add(new APIRequestTeamInfo());

		//ギルドバトルエントリー情報取得
		requestList.Add(new APIRequestGuildBattleEntryInfo());

		//ユーザーステータス取得
		requestList.Add(new APIRequestUserStatus());

		yield return APIAgent.Instance.Access<uTeamInfo>(requestList,
			(uTeamInfo res) =>
			{
			},
			(APIError e) =>
			{
			}
			);
	}

	void OnClick_ChangeButton()
	{
		RsUtil.StartCoroutineSafe(this, co_RoleSet());
	}

	//Api送信実行
	IEnumerator CheckTeamRoleSetAPI( int _userId, int _roleId )
	{
		// Sets the name used in error text and the OK action for server errors raised by this
		// check: flag a return to the home screen and request it.
		UISupporter.ErrorUserName = masterDataManager.guildWork.targetChangeMemberData.userData.nickname;
		UISupporter.cb_OkAct = () =>
		{
			masterDataManager.guildWork.IsBackMypage = true;
			UISupporter.ReqScreenMyPage();
		};

		var request = new APIRequestTeamRoleSet();
		request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
		request.userId = _userId;
		request.teamRoleId = _roleId;
		// check = 1 marks this as a check-only request, which co_RoleSet sends before the real
		// request.
		request.check = 1;

		yield return APIAgent.Instance.Access<APIResponseRequestTeamRoleSet>(request,
			(APIResponseRequestTeamRoleSet res) =>
			{
				if ( res.errorListKey == null)
				{
					m_isNoError = false;
				}
				else
				{
					LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
				}
			},
			(APIError e) =>
			{
			});
	}

	IEnumerator co_RoleSet()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Reset before the check so a failed or error-keyed check leaves it true and stops the
		// flow.
		m_isNoError = true;

		yield return RsUtil.StartCoroutineSafe(this, CheckTeamRoleSetAPI(masterDataManager.guildWork.targetChangeMemberData.userId, masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId));

		if(!m_isNoError)
		{
			var roleId = masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId;
			// Role id 1 is the role the file's own comments treat as guild master; handing it over
			// first asks the user to confirm losing master rights.
			if (roleId == 1)
			{
				UIDialogMsg.ShowDialog(
					string.Empty,
					"あなたのマスター権限がなくなりますが\nよろしいですか？",
					UIDialog.CommandType.YesNo,
					(y) =>
					{
						// Only the OK answer sends the request; any other answer ends without a
						// call.
						if (y == RsCommandValue.OK)
						{
							List<APIRequestBase> requestList = new List<APIRequestBase>();

							APIRequestTeamRoleSet request = new APIRequestTeamRoleSet();
							request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
							request.userId = masterDataManager.guildWork.targetChangeMemberData.userId;
							request.teamRoleId = roleId;
							requestList.Add(request);

							requestList.Add(new APIRequestTeamUserActionHistory());

							APIAgent.Instance.Access<APIResponseRequestTeamRoleSet>(requestList,
								(APIResponseRequestTeamRoleSet res) =>
								{
									if (res.errorListKey == null)
									{
										// Only result 1 counts as success; any other result, or an
										// error key, reloads team info so the screen data is
										// current.
										if (res.result == 1)
										{
											SuccessTeamRoleSet();
										}
										else
										{
											RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
										}
									}
									else
									{
										RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
									}
								},
								(APIError e) =>
								{
									ErrorTeamRoleSet();
								},
								true
							);
						}
					}
					);
			}
			else
			{
				// Same batch as the guild master branch, sent without a confirmation prompt.
				List<APIRequestBase> requestList = new List<APIRequestBase>();

				APIRequestTeamRoleSet request = new APIRequestTeamRoleSet();
				request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
				request.userId = masterDataManager.guildWork.targetChangeMemberData.userId;
				request.teamRoleId = roleId;
				requestList.Add(request);

				requestList.Add(new APIRequestTeamUserActionHistory());

				APIAgent.Instance.Access<APIResponseRequestTeamRoleSet>(requestList,
					(APIResponseRequestTeamRoleSet res) =>
					{
						if (res.errorListKey == null)
						{
							if (res.result == 1)
							{
								SuccessTeamRoleSet();
							}
							else
							{
								RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
							}
						}
						else
						{
							RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
						}
					},
					(APIError e) =>
					{
						ErrorTeamRoleSet();
					},
					true
				);
			}
		}

		// Runs as soon as the request has been started or the prompt shown, without waiting for
		// the reply or the user's answer.
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Reloads first so every check below reads fresh team, entry and status data.
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		m_dialogMsg = string.Empty;
		m_callback = null;

		var userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		var teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		var userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		//ギルドに所属してない場合
		if (m_dialogMsg == string.Empty && teamId == 0)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = new Action<int>((int x) =>
			{
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage();
			});
		}
		if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = new Action<int>((int x) =>
			{
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage();
			});
		}

		//ギルドマスター・副マスター以外は設定不可
		if(m_dialogMsg == string.Empty)
		{
			//ギルドマスターに任命のとき
			if(masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId == 1)
			{
				// Only the current guild master may appoint a new guild master; other roles may
				// also be set by a sub-master.
				if( !userTeamInfo.IsUserGuildMaster(userId))
				{
					m_dialogMsg = "ギルドマスターの役職は\nギルドマスターのみが任命可能です";
				}
			}
			else
			{
				if( !userTeamInfo.IsUserGuildMaster(userId) && !userTeamInfo.IsUserSubGuildMaster(userId))
				{
					m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n" + "\nギルドマスター・副マスターのみ\n操作可能です";
				}
			}
		}

		//ギルドに所属してない場合
		if(m_dialogMsg == string.Empty)
		{
			// The target must still be in the refreshed member list; a member who left gets a
			// message naming them.
			var _data = userTeamInfo.memberList.Find(x => x.userData.userId == masterDataManager.guildWork.targetChangeMemberData.userId);
			if (_data == null)
			{
				m_dialogMsg = "[ff9900]" + masterDataManager.guildWork.targetChangeMemberData.userData.nickname + "[-]さんは\nギルドに所属していません";
			}
		}

		//ギルドマスターに任命されてる場合
		if(m_dialogMsg == string.Empty)
		{
			var _role = masterDataManager.Instance.UserTeamRoleList.teamRoleList.Find(x => x.teamRoleId == 1);
			// The member who holds role id 1 cannot have their role changed here.
			if (_role.roleUser.userId == masterDataManager.guildWork.targetChangeMemberData.userId)
			{
				m_dialogMsg = "[ff9900]" + masterDataManager.guildWork.targetChangeMemberData.userData.nickname + "[-]さんは\nギルドマスターに任命されているため\n役職変更できません";
			}
		}

		//Entry中はダメ
		if (m_dialogMsg == string.Empty)
		{
			var _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
			// Changes are blocked in these three guild battle sequence states.
			if ( _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS || _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING || _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING )
			{
				m_dialogMsg = "ギルドバトル開催中のため\n役職任命できません\n" + "\nギルドバトル終了後に\nもう一度お試しください";
			}
		}

		//重複はだめ
		if (m_dialogMsg == string.Empty)
		{
			var role = masterDataManager.Instance.UserTeamRoleList.teamRoleList.Find(x => x.teamRoleId == masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId);
			// The role counts as taken when it was free at Init but now has a holder, for example
			// when another manager filled it while this dialog was open.
			if (m_targetRole.roleUser == null && role.roleUser != null)
			{
				m_dialogMsg = "この役職はすでに他のメンバーに\n任命されています";
			}
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	IEnumerator co_ErrorAfter()
	{
		// Waits one frame before reloading.
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, co_CheckTeamData());

		// Shows a dialog only when a check failed; m_callback is null except for the not-in-guild
		// case.
		if (m_dialogMsg != string.Empty)
		{
			UIDialogMsg.ShowDialog(
				string.Empty, 
				m_dialogMsg, 
				UIDialog.CommandType.OK, 
				m_callback,
				false,
				UIScreen.Tag.Impotant);
		}

		yield break;
	}

	void SuccessTeamRoleSet()
	{
		string _msg = string.Format("[ff9900]{0}[-]さんに\n[ff9900]{1}[-]を\n任命しました",
			masterDataManager.guildWork.targetChangeMemberData.userData.nickname,
			masterDataManager.guildWork.CurrentSelectChangeRoleData.Name);

		// Both branches close this dialog, fire CallBack once and show the same result message.
		if( masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId == 1)
		{
			OnClick_BackButton();

			if(CallBack != null)
			{
				CallBack();
				CallBack = null;
			}

			UIDialogMsg.ShowDialog(
				string.Empty, 
				_msg, 
				UIDialog.CommandType.OK, 
				new Action<int>((int x) => 
				{
				}));
		}
		else
		{
			OnClick_BackButton();

			if(CallBack != null)
			{
				CallBack();
				CallBack = null;
			}

			UIDialogMsg.ShowDialog(
				string.Empty, 
				_msg, 
				UIDialog.CommandType.OK, 
				new Action<int>((int x) => 
				{
				}));
		}

	}

	void ErrorTeamRoleSet()
	{

	}
}
