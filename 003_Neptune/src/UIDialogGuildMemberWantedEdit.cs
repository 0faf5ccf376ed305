/*
 * Edits the guild's recruiting settings. Init waits for the opener to set TeamId, runs the recruit
 * request, then reads masterDataManager.Instance.UserTeamRecruit; when that is null it fails.
 * Otherwise it fills the open/auto-accept toggle, five popups and the comment. The comment passes
 * through guildWork.Comment, which UIDialogSelfIntroduction edits and OnClick_SaveAndOpen sends.
 * Saving either hands the request to UIDialogGuildMemberWantedEditConfirm or sends it here in a
 * batch with a team-info request. UISupporter auto-play starts at the top of Init and ends after
 * the fade-in or on failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildMemberWantedEdit : UIDialog {
	[SerializeField] UICanvasWidgetBase canvas;
	[SerializeField] UILabel Label_Comment;
	[SerializeField] UICompositeToggle Toggle_OpenAndAuto;
	[SerializeField] UICustomPopupList Popup_WelcomeRookie;
	[SerializeField] UICustomPopupList Popup_Strength;
	[SerializeField] UICustomPopupList Popup_GvgPace;
	[SerializeField] UICustomPopupList Popup_EventPace;
	[SerializeField] UICustomPopupList Popup_ChatPace;
	[SerializeField] UICompositeToggle Toggle_ChangeBtn;

	/// <summary>
	/// -1 means the opener has not set TeamId yet, and Init waits frame by frame until it does.
	/// </summary>
	public int TeamId = -1;
	/// <summary>
	/// Raw comment text. The label only shows the display-corrected form.
	/// </summary>
	string m_commentText = string.Empty;

	protected override IEnumerator Init ()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// 引き継ぐ情報があるか
		while (TeamId == -1) {
			yield return null;
		}

		yield return RsUtil.StartCoroutineSafe(this, ApiAccess());

		if (masterDataManager.Instance.UserTeamRecruit == null)
		{
			// Auto-play is ended here because StartInitAnim, which normally ends it, does not run
			// after a failed init.
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			InitFailed();
			yield break;
		}

		uTeamRecruitData teamData = masterDataManager.Instance.UserTeamRecruit.teamRecruitData;

		// Toggle encoding: 4 is closed, 1 is open with auto-accept, and 2 is open with manual
		// approval. A closed team shows 4 whatever autoAcceptFlg holds. OnClick_SaveAndOpen and
		// the three OnClick_ toggle handlers use the same codes.
		if (teamData.openFlg == 0)
		{
			Toggle_OpenAndAuto.bitMaskValue = 4;
		}
		else if (teamData.autoAcceptFlg == 1)
		{
			Toggle_OpenAndAuto.bitMaskValue = 1;
		}
		else
		{
			Toggle_OpenAndAuto.bitMaskValue = 2;
		}


		Popup_WelcomeRookie.dialogTitle = "初心者歓迎";
		Popup_WelcomeRookie.SetItems (GuildConst.GetConst (typeof(GuildConst.eWelcomeRookieForWanted), null));
		// Stored values are used directly as popup indices, and OnClick_SaveAndOpen writes each
		// valueIndex back unchanged.
		Popup_WelcomeRookie.valueIndex = teamData.welcomeRookie;

		Popup_Strength.dialogTitle = "募集メンバー";
		Popup_Strength.SetItems (GuildConst.GetConst (typeof(GuildConst.eStrength), "未設定"));
		Popup_Strength.valueIndex = teamData.strength;

		Popup_GvgPace.dialogTitle = "ギルドバトル";
		Popup_GvgPace.SetItems (GuildConst.GetConst (typeof(GuildConst.eGvgPace), "未設定"));
		Popup_GvgPace.valueIndex = teamData.gvgPace;

		Popup_EventPace.dialogTitle = "イベント";
		Popup_EventPace.SetItems (GuildConst.GetConst (typeof(GuildConst.eEventPace), "未設定"));
		Popup_EventPace.valueIndex = teamData.eventPace;

		Popup_ChatPace.dialogTitle = "会話";
		Popup_ChatPace.SetItems (GuildConst.GetConst (typeof(GuildConst.eChatPace), "未設定"));
		Popup_ChatPace.valueIndex = teamData.chatPace;

		Label_Comment.text = InputMessageController.CorrectStringForDisplay(teamData.recruitComment);
		m_commentText = teamData.recruitComment;
		// Seeds the shared comment, so saving without editing sends the stored comment.
		masterDataManager.guildWork.Comment = m_commentText;

		if (Toggle_ChangeBtn)
		{
			// The change button is on only for the guild master or a sub-master.
			Toggle_ChangeBtn.booleanValue = masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId);
		}
		canvas.CanvasIn();
	}


	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/// <summary>
	/// Auto-play ends one frame after the fade-in completes.
	/// </summary>
	IEnumerator StartInitAnim()
	{
		checkSubTutorial();

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		yield return null;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
	private void checkSubTutorial()
	{

		// The recruit tutorial talk runs only when the sub-tutorial is due. When the talk ends,
		// its end is reported with an empty completion callback.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GUILD_MEMBER_RECRUIT))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_MEMBER_RECRUIT", delegate (int status)
			{
				//会話が終わり、行動を指示、終わり
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.GUILD_MEMBER_RECRUIT,
					() => {
					}, false);
			},
			TalkCommand.POSITION.LOBBY);
		}
	}

	IEnumerator ApiAccess () {
		APIRequestTeamRecruit request = new APIRequestTeamRecruit();

		request.teamId = TeamId;

		yield return APIAgent.Instance.Access<uTeamRecruit>(
			request,
			res =>
			{
			},
			e =>
			{

			}
			);
	}



	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>
	/// The base back action runs only after the fade-out finishes.
	/// </summary>
	IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false));

		base.OnClick_BackButton();
	}

	/// <summary>
	/// Toggle 1 sends open with auto-accept, 2 sends open with manual approval, and 4 sends closed,
	/// leaving autoAcceptFlg unset. Pace and option popups map to searchField_1 to searchField_5 in
	/// the order event, chat, guild battle, welcome rookie, strength.
	/// </summary>
	void OnClick_SaveAndOpen()
	{
		LogHelper.Log("=========保存する: " + Toggle_OpenAndAuto.bitMaskValue);
		uTeamRecruitData originaldata = masterDataManager.Instance.UserTeamRecruit.teamRecruitData;

		APIRequestRecruitRegister request = new APIRequestRecruitRegister();
		if (Toggle_OpenAndAuto.bitMaskValue == 1)
		{
			request.autoAcceptFlg = 1;
			request.openFlg = 1;
		}
		else if (Toggle_OpenAndAuto.bitMaskValue == 2)
		{
			request.autoAcceptFlg = 0;
			request.openFlg = 1;
		}
		else if (Toggle_OpenAndAuto.bitMaskValue == 4)
		{
			request.openFlg = 0;
		}

		LogHelper.Log("dev_log @@@@@ Popup_WelcomeRookie.valueIndex : " + Popup_WelcomeRookie.valueIndex);
		request.searchField_1 = Popup_EventPace.valueIndex;
		request.searchField_2 = Popup_ChatPace.valueIndex;
		request.searchField_3 = Popup_GvgPace.valueIndex;
		request.searchField_4 = Popup_WelcomeRookie.valueIndex;
		request.searchField_5 = Popup_Strength.valueIndex;
		request.recruitComment = InputMessageController.CorrectStringForAPI(masterDataManager.guildWork.Comment);

		// Confirmation is needed only when the team stays or becomes open with auto-accept or
		// welcome-rookie (searchField_4 == 1) on, and the team was closed before or one of those
		// two is newly on. Example: originally open with auto-accept 0, now auto-accept 1, gives
		// confirm. Originally open with auto-accept 1, and nothing else newly on, gives a direct
		// save.
		bool isConfirm = false;
		if (request.openFlg == 1)
		{
			if (request.autoAcceptFlg == 1 || request.searchField_4 == 1)
			{
				if (originaldata.openFlg != 1)
				{
					isConfirm = true;
				}

				if (request.autoAcceptFlg == 1 && originaldata.autoAcceptFlg != 1)
				{
					isConfirm = true;
				}

				if (request.searchField_4 == 1 && originaldata.searchField4 != 1)
				{
					isConfirm = true;
				}
			}
		}

		if (isConfirm)
		{
			UIDialogGuildMemberWantedEditConfirm dialog = RsGUIManager.ReqDialog<UIDialogGuildMemberWantedEditConfirm>("Guild/UIDialogGuildMemberWantedEditConfirm", true);
			dialog.RequestParam = request;
			// After the confirm dialog saves, it calls this back action so the editor closes as
			// well.
			dialog.Callback = OnClick_BackButton;
		}
		else
		{
			// Register and team info go in one batch. Only a response without errorListKey
			// triggers the hidden team-info refresh, which then closes the dialog and shows the
			// done message.
			List<APIRequestBase> list = new List<APIRequestBase>();
			list.Add(request);
			list.Add(new APIRequestTeamInfo());
			APIAgent.Instance.
			Access<APIResponseRecruitRegister>(
				list,
				res =>
				{
					if (res.errorListKey == null)
					{
						APIRequestTeamInfo req2 = new APIRequestTeamInfo();
						APIAgent.Instance.AccessHidden<uTeamInfo>(
							req2,
							res2 =>
							{
								//募集状態を保存しました
								OnClick_BackButton();
								var title = "";
								var message = "メンバー募集設定が完了しました";
								var commandType = UIDialog.CommandType.OK;
								UIDialogMsg.ShowDialog(
									title,
									message,
									commandType,
									delegate(int x_clicked)
									{
									}
								);
							},
							e2 =>
							{
							});
					}
				},
				e =>
				{

				});
		}
	}

	void Toggle_Composite(UICompositeToggle _v) {
		_v.booleanValue = !_v.booleanValue;
	}

	void OnClick_AutoAccept()
	{
		Toggle_OpenAndAuto.bitMaskValue = 1;
	}

	void OnClick_Accept()
	{
		Toggle_OpenAndAuto.bitMaskValue = 2;
	}

	void OnClick_Close()
	{
		Toggle_OpenAndAuto.bitMaskValue = 4;
	}

	/// <summary>
	/// guildWork.Comment is reset to this dialog's text before editing, and DefaultComment is set
	/// to the team name plus a greeting. When the editor ends, the callback copies the edited
	/// comment into the label and m_commentText.
	/// </summary>
	void OnClick_CommentEdit() {
		UIDialogSelfIntroduction dialog = RsGUIManager.ReqDialog<UIDialogSelfIntroduction>("UIDialogSelfIntroduction", true);
		dialog.EndCallback = delegate
		{
			Label_Comment.text = InputMessageController.CorrectStringForDisplay(masterDataManager.guildWork.Comment);
			m_commentText = masterDataManager.guildWork.Comment;
		};
		masterDataManager.guildWork.Comment = m_commentText;

		//未入力状態の時、初期コメントとして "チーム名＋です。よろしくお願いします！" を入力されている状態で表示する。 
		masterDataManager.guildWork.DefaultComment = masterDataManager.Instance.UserTeamInfo.teamData.teamName + "です。よろしくお願いします！";
	}
}
