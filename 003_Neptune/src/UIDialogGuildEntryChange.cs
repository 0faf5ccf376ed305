/*
 * Lets a guild master or sub master change the team's first and second guild battle entry times.
 * Init copies the two saved hope start times from UserTeamInfo into masterDataManager.guildWork.
 * The time picker dialog and the popup callbacks overwrite those shared selections as the user
 * picks, and CallbackChangeTime compares them against the saved times to switch the entry toggle.
 * Submitting runs co_EntrySet, which first sends a check-only request and sends the real request
 * with reordered ids only if the check comes back without an error key. A successful change
 * refreshes marquee and team data, then shows a confirmation whose close path depends on
 * IsSubTuto, IsGuildTop and IsGrandPrix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// コントローラー
public class UIDialogGuildEntryChange : UIDialog
{
	// ********************************
	// Serialize
	// ********************************
	[UnityEngine.SerializeField] private UICanvasWidgetBase canvas = null;
	// パーツ名:チェックボックス（エントリー時間）,description text:エントリー時間
	[UnityEngine.SerializeField] protected UICompactToggle toggleEntryButton = null;
	// パーツ名:temaInfo_GuildGrade,description text:１戦目
	[UnityEngine.SerializeField] protected UILabel labelFirstTime = null;
	// パーツ名:temaInfo_Target,description text:２戦目
	[UnityEngine.SerializeField] protected UILabel labelSecondTime = null;
	// パーツ名:Label,description text:もどる
	[UnityEngine.SerializeField] protected UILabel labelCloseBtn = null;
	/// <summary>
	/// Popups for the first and second battle. Init fills both with the same item set and pairs
	/// valueIndex 0 with the placeholder text.
	/// </summary>
	[UnityEngine.SerializeField] private UICustomPopupList Popup_EntryTime1st = null;
	[UnityEngine.SerializeField] private UICustomPopupList Popup_EntryTime2nd = null;
	[UnityEngine.SerializeField] protected UILabel Label_Note = null; //! 注意書き

	/// <summary>
	/// Flags set by the caller. IsSubTuto also changes the close label and starts a tutorial talk.
	/// IsSubTuto or IsGuildTop makes the confirmation's OK close this dialog, and IsGrandPrix picks
	/// which detail dialog the close action returns to.
	/// </summary>
	public bool IsSubTuto = false;
	public bool IsGuildTop = false;
	public bool IsGrandPrix = false;

	/// <summary>
	/// Invoked by OnClick_BackButton after the base close, and by the success paths in
	/// cbSuccessForInviteUserRegister.
	/// </summary>
	public Action Callback = null;

	// ********************************
	// Private
	// ********************************
	private int firstBattle;
	private int secondBattle;
	private string firstBattleTime;
	private string secondBattleTime;
	/// <summary>
	/// Time slots from GetGuildbattleTimeList(true). A popup's valueIndex is a position in this
	/// list plus one.
	/// </summary>
	private List<GuildbattleTimeData> m_entryTimeList = new List<GuildbattleTimeData>();


	// Initialize
	protected override IEnumerator Init()
	{
		// battleHopeEntryList must hold at least two entries. Their start times seed the shared
		// selections in guildWork, which UIDialogGuildEntryChangeTime and the popup callbacks
		// later overwrite.
		masterDataManager.guildWork.selectedFirstGuildBattleId = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime;
		masterDataManager.guildWork.selectedSecondGuildBattleId = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime;

		m_entryTimeList = masterDataManager.Instance.GetGuildbattleTimeList(true);

		firstBattle = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime;
		secondBattle = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime;

		// 詳細設定
		var firstData = masterDataManager.GetBattleStartTimeIndexByMasterData(masterDataManager.guildWork.selectedFirstGuildBattleId);
		// Either lookup may return null, and the branches below then show the placeholder text
		// with index 0.
		var secondData = masterDataManager.GetBattleStartTimeIndexByMasterData(masterDataManager.guildWork.selectedSecondGuildBattleId);

		Popup_EntryTime1st.dialogTitle = "１戦目";
		Popup_EntryTime1st.SetItems(GuildConst.GetBattleStartEndTime("選択してください"));
		Popup_EntryTime2nd.dialogTitle = "２戦目";
		Popup_EntryTime2nd.SetItems(GuildConst.GetBattleStartEndTime("選択してください"));

		// Waits one frame after SetItems before setting the selected index and text.
		yield return null;

		if (firstData == null)
		{
			Popup_EntryTime1st.valueIndex = 0;
			Popup_EntryTime1st.valueString = "選択してください";
		}
		else
		{
			// Slot 0 is the placeholder, so list positions shift by one: the third slot (IndexOf
			// 2) becomes valueIndex 3. If firstData isn't found in m_entryTimeList, IndexOf
			// returns -1 and the index becomes 0 while the text still shows the time.
			Popup_EntryTime1st.valueIndex = m_entryTimeList.IndexOf(firstData) + 1;
			// Remove(5) keeps the first five characters, so a value such as 19:00:00 shows as
			// 19:00. Both times need at least five characters, or Remove throws.
			Popup_EntryTime1st.valueString = firstData.StartTime.Remove(5) + "〜" + firstData.EndTime.Remove(5);
		}

		yield return null;

		if (secondData == null)
		{
			Popup_EntryTime2nd.valueIndex = 0;
			Popup_EntryTime2nd.valueString = "選択してください";
		}
		else
		{
			Popup_EntryTime2nd.valueIndex = m_entryTimeList.IndexOf(secondData) + 1;
			Popup_EntryTime2nd.valueString = secondData.StartTime.Remove(5) + "〜" + secondData.EndTime.Remove(5);
		}

		// Stays off until CallbackChangeTime sees a selection that differs from the saved hope
		// times.
		toggleEntryButton.actived = false;

		if (IsSubTuto)
		{
			//親のドロップに指定を変更したため
			labelCloseBtn.text = "後にする";
		}

		// サーバから強制的に取ってくる
		SimpleMessageData _message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATTLE_ENTRY_CHANGE_NOTE");
		if (Label_Note != null)
		{
			Label_Note.text = _message.Message;
		}

		// Main
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		// StartAutoPlay here is paired with FinishAutoPlay at the end of StartInitAnim, which runs
		// after the fade-in and the tutorial check.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		// イン
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		// Runs only after the fade-in coroutine has finished.
		checkSubTutorial();

		yield return null;

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void checkSubTutorial()
	{
		if (IsSubTuto)
		{
			// Resets TalkManager, anchors the event data to this dialog's transform and starts the
			// sub guild entry talk. The completion callback does nothing.
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_TOP_ENTRY", (x) => { });
		}
	}

	/// <summary>
	/// Shows the canvas again and fades it in one frame after CanvasIn.
	/// </summary>
	IEnumerator co_ReturnDetail()
	{
		canvas.CanvasIn();
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestGuildBattleEntryInfo());
		requestList.Add(new APIRequestUserStatus());

		// Sends team info, guild battle entry info and user status as one batch. Both callbacks
		// are empty, so this coroutine only waits for the batch to finish.
		yield return APIAgent.Instance.Access<uTeamInfo>
		(
			requestList,
			(res) =>
			{
			},
			(e) =>
			{
			}
		);
	}

	// ********************************
	// delegate
	// ********************************
	/// <summary>
	/// もどるボタン
	/// </summary>
	public override void OnClick_BackButton()
	{
		// The base close runs first, then the caller's Callback.
		base.OnClick_BackButton();

		if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// エントリー変更した場合のみ実行する
	/// </summary>
	private void OnClick_Entry()
	{
		// Starts the two-step submit in co_EntrySet.
		RsUtil.StartCoroutineSafe(this, co_EntrySet());
	}

	/// <summary>
	/// Filled by co_CheckTeamData with the message of the first failing check. For the
	/// missing-guild cases it also holds a callback that returns to my page.
	/// </summary>
	private string m_dialogMsg = string.Empty;
	private Action<int> m_callback;

	//
	//チームアップデート
	private IEnumerator CheckTeamSetEntryTimeAPI()
	{
		// ステータス更新不要
		UISupporter.cb_OkAct = () =>
		{
			// Static OK action on UISupporter that sets IsBackMypage and requests the my-page
			// screen. It stays assigned after this coroutine ends.
			masterDataManager.guildWork.IsBackMypage = true;
			UISupporter.ReqScreenMyPage();
		};

		// Uses the player's teamId by default and prefers teamData.teamId when team info and its
		// teamData are loaded.
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		if (_userTeamInfo != null && _userTeamInfo.teamData != null)
		{
			_teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
		}

		// Orders the ids so that nonzero ids come first in ascending order and 0 goes last. First
		// 5 and second 3 send 3 and 5. First 0 and second 4 send 4 and 0. First 5 and second 0
		// fall to the else branch and send 5 and 0.
		APIAccessParameter param = new APIAccessParameter();
		// Null 避け 0 は除外
		if (masterDataManager.guildWork.selectedSecondGuildBattleId < masterDataManager.guildWork.selectedFirstGuildBattleId && masterDataManager.guildWork.selectedSecondGuildBattleId != 0)
		{
			param.m_nTeamEntryTime2 = masterDataManager.guildWork.selectedFirstGuildBattleId;
			param.m_nTeamEntryTime1 = masterDataManager.guildWork.selectedSecondGuildBattleId;
		}
		else if(masterDataManager.guildWork.selectedFirstGuildBattleId == 0 && masterDataManager.guildWork.selectedSecondGuildBattleId != 0)
		{
			param.m_nTeamEntryTime1 = masterDataManager.guildWork.selectedSecondGuildBattleId;
			param.m_nTeamEntryTime2 = masterDataManager.guildWork.selectedFirstGuildBattleId;
		}
		// エントリー時間が逆になっているのを修正
		else
		{
			param.m_nTeamEntryTime1 = masterDataManager.guildWork.selectedFirstGuildBattleId;
			param.m_nTeamEntryTime2 = masterDataManager.guildWork.selectedSecondGuildBattleId;
		}

		APIRequestTeamSetEntryTime request = new APIRequestTeamSetEntryTime();
		request.teamId = _teamId;
		request.entryTime1 = param.m_nTeamEntryTime1;
		request.entryTime2 = param.m_nTeamEntryTime2;
		request.check = 1; // チェック専用

		// A check-only call made hidden. A response without errorListKey sets m_isNoError to
		// false, and co_EntrySet waits for that value before it sends the real request. A
		// transport failure leaves the flag as co_EntrySet set it.
		yield return APIAgent.Instance.AccessHidden<APIResponseTeamSetEntryTime>(request
			, (res) =>
			 {
				// もしエラーあれば
				if (res.errorListKey != null)
				{
					LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
				}
				// エラーがなければ
				else
				{
					m_isNoError = false;
				}
			 },
			 (e) => {
				 // インターネット接続不良もあり
			 }
		);
	}

	/// <summary>
	/// co_EntrySet sets this to true before the check. CheckTeamSetEntryTimeAPI sets it to false
	/// only when the check response has no errorListKey, and only then does co_EntrySet send the
	/// real request.
	/// </summary>
	private bool m_isNoError;

	//
	//チームアップデート
	private IEnumerator co_EntrySet()
	{
		// Paired with FinishAutoPlay at the end, which runs whether or not the real request was
		// sent.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_isNoError = true;
		// Waits for the check to finish so that m_isNoError holds its outcome before the branch.
		yield return RsUtil.StartCoroutineSafe(this, CheckTeamSetEntryTimeAPI());
		if(m_isNoError == false)
		{
			int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
			uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
			if (_userTeamInfo != null && _userTeamInfo.teamData != null)
			{
				_teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
			}

			// Repeats the team id lookup and id ordering of CheckTeamSetEntryTimeAPI, now without
			// the check flag.
			APIAccessParameter param = new APIAccessParameter();
			// Null 避け 0 は除外
			if (masterDataManager.guildWork.selectedSecondGuildBattleId < masterDataManager.guildWork.selectedFirstGuildBattleId && masterDataManager.guildWork.selectedSecondGuildBattleId != 0)
			{
				param.m_nTeamEntryTime2 = masterDataManager.guildWork.selectedFirstGuildBattleId;
				param.m_nTeamEntryTime1 = masterDataManager.guildWork.selectedSecondGuildBattleId;
			}
			else if (masterDataManager.guildWork.selectedFirstGuildBattleId == 0 && masterDataManager.guildWork.selectedSecondGuildBattleId != 0)
			{
				param.m_nTeamEntryTime1 = masterDataManager.guildWork.selectedSecondGuildBattleId;
				param.m_nTeamEntryTime2 = masterDataManager.guildWork.selectedFirstGuildBattleId;
			}
			// エントリー時間が逆になっているのを修正
			else
			{
				param.m_nTeamEntryTime1 = masterDataManager.guildWork.selectedFirstGuildBattleId;
				param.m_nTeamEntryTime2 = masterDataManager.guildWork.selectedSecondGuildBattleId;
			}

			APIRequestTeamSetEntryTime request = new APIRequestTeamSetEntryTime();
			request.teamId = _teamId;
			request.entryTime1 = param.m_nTeamEntryTime1;
			request.entryTime2 = param.m_nTeamEntryTime2;

			// On a true result this refreshes data and shows the confirmation. A response with an
			// errorListKey or a false result does nothing here, and a transport failure closes the
			// dialog through cbErrorForInviteUserRegister.
			yield return APIAgent.Instance.Access<APIResponseTeamSetEntryTime>(request
				, (res) =>
				{
					// もしエラーあれば
					if (res.errorListKey != null)
					{
					}
					// エラーがなければ
					else
					{
						if (res.result)
						{
							cbSuccessForInviteUserRegister();
						}
					}
				},
				(e) =>
				{ // インターネット接続不良もあり
					cbErrorForInviteUserRegister();
				}
			);
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// Reloads team info, then runs its checks in order. Each check is skipped once m_dialogMsg is
	/// set, so only the first failing check's message and callback remain.
	/// </summary>
	private IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		m_dialogMsg = string.Empty;
		m_callback = null;

		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
				
		// No team id means the player has no guild. This message and its my-page callback take
		// precedence over every later check.
		if (m_dialogMsg == string.Empty && _teamId == 0)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = (x) =>
				{
					masterDataManager.guildWork.IsBackMypage = true;
					UISupporter.ReqScreenMyPage();
				};
		}

		// Also catches team info that is still missing after the reload. Because this check sets
		// the message, the role check below only runs when UserTeamInfo is non-null.
		if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = (x) =>
				{
					masterDataManager.guildWork.IsBackMypage = true;
                    UISupporter.ReqScreenMyPage();
				};
		}

		// Only the guild master or the sub master may change entry times.
		if (m_dialogMsg == string.Empty && !(_userTeamInfo.IsUserGuildMaster(_userId) || _userTeamInfo.IsUserSubGuildMaster(_userId)))
		{
			m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n\nギルドマスター・副マスターのみ\n操作可能です";
		}



		// チーム情報が取れた後であれば GuildbattleEntryInfo もあるはず
		if (m_dialogMsg == string.Empty)
		{
			//----------------------------------------
			// GuildbattleEntryInfo
			// ギルドバトルの状況を見て、操作できるページかどうかを判定
			//----------------------------------------
			uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
			// Blocks changes while the battle is in progress or after matching.
			if (_entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS ||
			    _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
			{
				m_dialogMsg = "ギルドバトルが終了するまで\nエントリー時間の変更はできません";
			}
		}

		// Rejects the same nonzero id for both battles. Two zeros, meaning no entry for either
		// battle, pass this check.
		if (m_dialogMsg == string.Empty && masterDataManager.guildWork.selectedFirstGuildBattleId != 0 && masterDataManager.guildWork.selectedSecondGuildBattleId != 0 && masterDataManager.guildWork.selectedFirstGuildBattleId == masterDataManager.guildWork.selectedSecondGuildBattleId)
		{
			m_dialogMsg = "すでにその時間帯は\nエントリーされています";
		}

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void cbSuccessForInviteUserRegister()
	{
		// Refreshes the guild top marquee, the player's simple team info and the guild battle
		// entry info in one hidden batch before showing the confirmation.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestUserMarquee requestUserMarquee = new APIRequestUserMarquee();
		requestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.GUILD_TOP);
		requestList.Add(requestUserMarquee);

		APIRequestTeamInfoSimple requestTeamInfoSimple = new APIRequestTeamInfoSimple();
		requestTeamInfoSimple.targetId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		requestList.Add(requestTeamInfoSimple);

		requestList.Add(new APIRequestGuildBattleEntryInfo());

		APIAgent.Instance.AccessHidden<APIResponseUserMarquee>(requestList,
		(res) =>
		{
			// OK closes this dialog only in the sub tutorial or guild top cases. In those cases
			// Callback runs here and again inside OnClick_BackButton.
			UIDialogMsg d = UIDialogMsg.ShowDialog(string.Empty, "エントリー時間を変更しました", UIDialog.CommandType.OK, (x) =>
			{
				if (IsSubTuto)
				{
					if (Callback != null) { Callback(); }
					OnClick_BackButton();
				}
				else if (IsGuildTop)
				{
					if (Callback != null) { Callback(); }
					OnClick_BackButton();
				}
				else
				{
				}
			});

			if (IsSubTuto || IsGuildTop)
			{
			}
			else
			{
				// For other callers the close action runs Callback. It then returns to the grand
				// prix detail dialog when IsGrandPrix is set, otherwise to the guild battle detail
				// dialog.
				d.CloseAction = () =>
				{
					if (Callback != null) { Callback(); }
					if (IsGrandPrix)
					{
						RsGUIManager.BackDialogTo<UIDialogGuildGrandPrixDetail>();
					}
					else
					{
						RsGUIManager.BackDialogTo<UIDialogGuildBattleDetail>();
					}
				};
			}
		},
		(e) =>
		{ // インターネット接続不良もあり
		});
	}

	private void cbErrorForInviteUserRegister()
	{
		// A transport failure on the real request closes the dialog, which also runs Callback.
		OnClick_BackButton();
	}

	// Dialog
	private void CallbackChangeTime(int _v)
	{
		// Turns the entry toggle on when either selection differs from the saved hope start times,
		// and ignores the argument. With saved times 3 and 5, selections of 3 and 4 turn the
		// toggle on and relabel both times.
		if (masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime == masterDataManager.guildWork.selectedFirstGuildBattleId && masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime == masterDataManager.guildWork.selectedSecondGuildBattleId)
		{
			toggleEntryButton.actived = false;
		}
		else
		{
			toggleEntryButton.actived = true;

			var firstData = masterDataManager.GetBattleStartTimeIndexByMasterData(masterDataManager.guildWork.selectedFirstGuildBattleId);
			var secondData = masterDataManager.GetBattleStartTimeIndexByMasterData(masterDataManager.guildWork.selectedSecondGuildBattleId);

			if (firstData != null)
			{
				labelFirstTime.text = firstData.StartTime.Remove(5) + "〜" + firstData.EndTime.Remove(5);
			}
			else
			{
				labelFirstTime.text = "選択してください";
			}

			if (secondData != null)
			{
				labelSecondTime.text = secondData.StartTime.Remove(5) + "〜" + secondData.EndTime.Remove(5);
			}
			else
			{
				labelSecondTime.text = "選択してください";
			}
		}
	}

	private void CallbackChangeTime1st(int _v)
	{
		// Stores the chosen id in the shared selection, then refreshes the toggle and the labels.
		masterDataManager.guildWork.selectedFirstGuildBattleId = _v;
		CallbackChangeTime(0);
	}

	private void CallbackChangeTime2nd(int _v)
	{
		masterDataManager.guildWork.selectedSecondGuildBattleId = _v;
		CallbackChangeTime(0);
	}
}
