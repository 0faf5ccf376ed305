/*
 * Shows a guild that has solicited the player on the profile screen, and handles the deny, join
 * and open-profile buttons through confirm dialogs and server requests. Denying asks for
 * confirmation, sends a recruit apply request with decide 2, then shows a result dialog whose OK
 * runs mCallBack. Joining first fetches the target team's info and turns it into relation flags
 * stored in applyStatus. It then shows a blocking message, asks to join directly, or offers to
 * resign from the current guild before asking to join. A successful join reloads the player's own
 * team info and then requests the guild top screen.
 */
using UnityEngine;

/// <summary>
/// プロフィール画面にある所属ギルド表示用パーツ
/// </summary>
public class UIPartsProfileSolicitingFromGuild : MonoBehaviour
{
	/// <summary>
	/// 選択時のコールバック
	/// </summary>
	public delegate void ItemClick();

	/// <summary>
	/// チーム概略情報を表示するビュー
	/// </summary>
	[SerializeField]
	private UIViewGuildCommonSummary	viewGuildCommonSummary					= null;			//!< ギルド概略情報を表示するビュー

	/// <summary>
	/// Optional listener, run only after a successful deny and the player's OK on the result
	/// dialog; when null, nothing is called.
	/// </summary>
	public ItemClick	mCallBack		= null;

	/// <summary>
	/// ギルドの情報
	/// </summary>
	public uTeamRecruitData GuildMemberData
	{
		// Reads and writes straight through to the summary view, so viewGuildCommonSummary must be
		// assigned or every access throws.
		get { return viewGuildCommonSummary.TeamRecruitData; }
		set { viewGuildCommonSummary.TeamRecruitData = value; }
	}
	/// <summary>
	/// Created anew on each join press and used inside that press's team info callback.
	/// </summary>
	private GuildUserRelation guildUserRelation;
	/// <summary>
	/// Set from the latest join check, then tested in a fixed order, so the first matching flag
	/// decides what the player sees.
	/// </summary>
	private GuildUserRelation.eApplyStatusFlgs applyStatus;
	/// <summary>
	/// ギルドの拒否ボタン押下
	/// </summary>
	private void OnClick_Deny()
	{
		string guildName = GuildMemberData.teamName;
		// Nothing is sent unless the player confirms; any other dialog result only closes the
		// dialog.
		UIDialogMsg.ShowDialog("",
			guildName + "の勧誘を" + System.Environment.NewLine + "拒否してもよろしいですか？",
			UIDialog.CommandType.YesNo,
			delegate(int result)
			{
				if (result == RsCommandValue.OK)
				{
			UISupporter.ErrorGuildName = GuildMemberData.teamName;
					APIRequestTeamRecruitMemberApply requester = new APIRequestTeamRecruitMemberApply();
					requester.teamId = GuildMemberData.teamId;
					// Deny sends decide 2, while both join paths send decide 1 with the same
					// request type.
					requester.decide = 2;

					APIAgent.Instance.Access<uTeamUserActionHistory>(
					requester,
						delegate (uTeamUserActionHistory res)
						{
							cbSuccessForSolicitationCancel();
						},
						delegate (APIError e)
						{
							cbErrorForSolicitationCancel();
						});
				}
			}
		);
	}

	/// <summary>
	/// 勧誘拒否成功時
	/// </summary>
	void cbSuccessForSolicitationCancel()
	{
		UIDialogMsg.ShowDialog("",
			"ギルド勧誘を拒否しました",
			UIDialog.CommandType.OK,
			delegate (int result)
			{
				if (result == RsCommandValue.OK)
				{
					if (mCallBack != null)
					{
						mCallBack();
					}
				}
			}
		);
	}

	/// <summary>
	/// エラー時
	/// </summary>
	void cbErrorForSolicitationCancel()
	{
	}


	/// <summary>
	/// ギルドへの参加ボタン押下
	/// </summary>
	private void OnClick_Join()
	{
		guildUserRelation = new GuildUserRelation();
		APIAccessParameter param = new APIAccessParameter();//チーム情報取得券
		param.m_nTeamId = GuildMemberData.teamId;

		// OnClick_Guild sets IsVisitLeave to true, so once a guild profile has been opened from
		// this part, later join checks send visit 1.
		if (masterDataManager.guildWork.IsVisitLeave)
		{
			param.m_nTeamVisit = 1;
		}


		APIRequestTeamInfoOther req = new APIRequestTeamInfoOther();
		req.teamId = param.m_nTeamId;
		req.visit = param.m_nTeamVisit;

		APIAgent.Instance.Access<uTeamInfo>(
		req,
			delegate (uTeamInfo res)
			{
				// Relation gets the target team id and the fresh team info, and its result is cast
				// to the flags enum so several conditions can be tested with HasFlag.
				applyStatus = (GuildUserRelation.eApplyStatusFlgs)guildUserRelation.Relation(GuildMemberData.teamId, res);

				//状況確認
				string msg = string.Empty;
				// Checks run in priority order: self is master, own guild in battle, target in
				// battle, target full, already a member, no guild, other guild. For example, a
				// master whose guild is also in battle sees only the master message.
				if (RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.SELF_MASTER))//ギルドマスターは他に加入できません
				{
					msg = "ギルドマスターは\n他ギルドに加入できません\n※ギルドを脱退、または解散すると加入できます";
				}
				else if (RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.SELF_GUILD_GUILDBATTLETIME))	//自分のギルドが戦闘中
				{
					msg = "現在ギルドバトル開戦中のため加入できません\n※バトル終了後に加入できるようになります";
				}
				else if (RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.OTHER_GUILD_GUILDBATTLETIME))	//加入先のギルドが戦闘中
				{
					msg = GuildMemberData.teamName + "は現在ギルドバトル開戦中のため加入できません\n※バトル終了後に加入できるようになります";
				}
				else if (RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.OTHER_GUILD_FULLMEMBER))		//加入するギルドの人数が上限
				{
					msg = GuildMemberData.teamName + "は現在メンバー数が上限に達していて移籍できません";
				}
				else if (RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.SELF_GUILD))					//所属ギルド
				{
					// Only these first five branches set msg; the two dialog branches below leave
					// it empty, so the closing OK dialog is skipped for them.
					msg = "現在所属中のギルドです";
		}
				else if (RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.SELF_NOGUILD))			//ノーギルド
		{
			// The player has no guild, so one confirmation leads straight to the join request.
			UIDialogMsg.ShowDialog("", GuildMemberData.teamName + "に加入してもよろしいですか？",
				UIDialog.CommandType.YesNo,
				delegate (int result)
				{
					if(result == RsCommandValue.OK)
					{
						UISupporter.ErrorGuildName = GuildMemberData.teamName;
						UISupporter.ErrorGuildName2 = GuildMemberData.teamName;
						APIRequestTeamRecruitMemberApply requester = new APIRequestTeamRecruitMemberApply();
						requester.teamId = GuildMemberData.teamId;
						requester.decide = 1;

						APIAgent.Instance.Access<uTeamUserActionHistory>(
						requester,
							delegate (uTeamUserActionHistory res2)
								{
								cbSuccessForJoin();
								},
								delegate (APIError e)
								{
								cbErrorForJoin();
								});
					}
				}
			);
		}
		else if(!RsUtil.HasFlag(applyStatus, GuildUserRelation.eApplyStatusFlgs.SELF_GUILD))					//所属外
			{
				UIDialogMsg.ShowDialog("", "ギルドに所属しているため加入できません\n脱退してもよろしいですか？",
					UIDialog.CommandType.YesNo,
					delegate (int result)
					{
						if (result == RsCommandValue.OK)
						{
							// Resign, own team info and action history are sent as one list in
							// that order, and the success callback is typed by the resign
							// response.
							System.Collections.Generic.List<APIRequestBase> reqList = new System.Collections.Generic.List<APIRequestBase>();
							APIRequestTeamResign requestTeamReq = new APIRequestTeamResign();//脱退要求
							reqList.Add(requestTeamReq);
							reqList.Add(new APIRequestTeamInfo());//チーム情報更新
							reqList.Add(new APIRequestTeamUserActionHistory());//チーム履歴更新
							APIAgent.Instance.Access<APIResponseTeamResign>(
					  reqList,
					  delegate (APIResponseTeamResign res2)
					  {
						  // The join confirmation is shown only after the resign call succeeds.
						  UIDialogMsg.ShowDialog("", GuildMemberData.teamName + "に加入してもよろしいですか？",
						  UIDialog.CommandType.YesNo,
						  delegate (int result2)
						  {
							  if (result2 == RsCommandValue.OK)
							  {
								  UISupporter.ErrorGuildName = GuildMemberData.teamName;
								  UISupporter.ErrorGuildName2 = GuildMemberData.teamName;
								  APIRequestTeamRecruitMemberApply requester = new APIRequestTeamRecruitMemberApply();
								  requester.teamId = GuildMemberData.teamId;
								  requester.decide = 1;

								  APIAgent.Instance.Access<uTeamUserActionHistory>(
								  requester,
									  delegate (uTeamUserActionHistory res4)
									  {
										  cbSuccessForJoin();
									  },
									  delegate (APIError e)
									  {
										  cbErrorForJoin();
									  });
							  }
						  }
					  );
					  },
					  delegate (APIError e)
					  {
					  });

						}
					}
				);
			}

			//ダイアログを表示して終了
			if (msg != string.Empty)
			{
				UIDialogMsg.ShowDialog("",
					msg,
					UIDialog.CommandType.OK,
					delegate (int result)
					{
					}
				);
			}

		},
			delegate (APIError e)
			{
			}
		);


	}

	/// <summary>
	/// 加入成功時
	/// </summary>
	void cbSuccessForJoin()
	{
		//成功
		UIDialogMsg.ShowDialog("",
			GuildMemberData.teamName + "に加入しました",
			UIDialog.CommandType.OK,
			delegate (int result)
			{
				if (result == RsCommandValue.OK)
				{
			//ギルドトップ画面へ移動
			APIRequestTeamInfo rsmyGuildInfo = new APIRequestTeamInfo();
					// Requests the player's own team by user id; the guild top screen is requested
					// only when this call succeeds.
					rsmyGuildInfo.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
				APIAgent.Instance.Access<uTeamInfo>(
				rsmyGuildInfo,
				delegate (uTeamInfo res)
						{
							RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true, false, false, null);

						},
						delegate (APIError e)
						{
						}
					);
				}
			}
		);
	}

	/// <summary>
	/// エラー時
	/// </summary>
	void cbErrorForJoin()
	{
	}

	/// <summary>
	/// ギルドボタン押下(メンバー詳細）
	/// </summary>
	private void OnClick_Guild()
	{
		// Stores the visit flag and the target team id on guildWork before the profile dialog is
		// requested; the flag also changes later join checks in this part.
		masterDataManager.guildWork.IsVisitLeave = true;
		masterDataManager.guildWork.GuildData.teamId = GuildMemberData.teamId;
		RsGUIManager.ReqDialog("Guild/UIDialogGuildProfile", true, null, null, false);
	}
}
