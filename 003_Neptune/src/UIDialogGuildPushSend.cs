/*
 * Lets a guild member send a push notification to teammates, either as a general team message or
 * as a battle-time message. Both buttons set m_isBattle and run co_PushSet, which reloads team
 * data through co_CheckTeamData and leaves m_dialogMsg either empty or set to an error text. A
 * non-empty text is shown in a message dialog with m_callback as its OK action. An empty one
 * closes this dialog and opens the comment edit dialog with the team id, chat tab, battle flag and
 * Callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildPushSend : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	public uTeamInfo TeamInfo;
	public UIPartsTabChat TabChat;
	public System.Action Callback;

	private System.Action<int> m_callback;
	private string m_dialogMsg = string.Empty;
	private bool m_isBattle;
	private bool m_isOnMypage;

	/// <summary>
	/// Waits each frame until the caller assigns TeamInfo, whose team id co_PushSet reads later;
	/// the canvas is not brought in before then.
	/// </summary>
	protected override IEnumerator Init()
	{
		while (TeamInfo == null) yield return null;

		canvas.CanvasIn();
		yield break;
	}

	//	ダイアログ表示
	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	/**
	 * ダイアログ表示アニメーション
	 */
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	private void CloseDialog()
	{
		// The coroutine is started by its name, so renaming co_CloseDialog would break this call.
		RsUtil.StartCoroutineSafe(this, "co_CloseDialog");
	}

	private IEnumerator co_CloseDialog()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}

	/// <summary>
	/// Requests team info, guild battle entry info and user status in one batch; both result
	/// handlers are empty, so this coroutine only waits for the batch to finish.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestGuildBattleEntryInfo());
		requestList.Add(new APIRequestUserStatus());

		yield return APIAgent.Instance.Access<uTeamInfo>(requestList,
			(res) =>
			{
			},
			(err) =>
			{

			}
		);
	}

	//	ダイアログタップで非表示
	public override void OnClick_BackButton()
	{
		this.CloseDialog();
	}

	private void OnClick_PushSendCommentEdit()
	{
		m_isBattle = false;
		RsUtil.StartCoroutineSafe(this, this.co_PushSet());
	}

	private IEnumerator co_PushSet()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.co_CheckTeamData());

		if (m_dialogMsg != string.Empty)
		{
			UIDialogMsg.ShowDialog(string.Empty, m_dialogMsg, UIDialog.CommandType.OK, m_callback);
		}
		else
		{
			OnClick_BackButton();

			UIDialogPushSendCommentEdit _dialog = RsGUIManager.ReqDialog<UIDialogPushSendCommentEdit>("Profile/UIDialogPushSendCommentEdit");
			_dialog.targetTeamId = TeamInfo.teamData.teamId;
			_dialog.TabChat = TabChat;
			_dialog.IsBattle = m_isBattle;
			_dialog.SendType = UIDialogPushSendCommentEdit.NotificationType.TEAM;
			_dialog.Callback = this.Callback;
		}
	}

	/// <summary>
	/// The checks run in order, and each applies only while m_dialogMsg is still empty, so the
	/// first failing check decides the message; both fields are reset after the reload so results
	/// of an earlier tap do not carry over.
	/// </summary>
	private IEnumerator co_CheckTeamData()
	{
		UISupporter.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());

		m_dialogMsg = string.Empty;
		m_callback = null;

		// 情報整理
		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		// When this is true, the return action removes all dialogs and deactivates the chat tab;
		// otherwise it requests the my-page screen.
		m_isOnMypage = RsGUIManager.currentScreen2.name == "UIScreenMyPage"; // ギルド画面起動時のみBackamgagementではない

		UISupporter.cb_OkAct = () =>
		{
			masterDataManager.guildWork.IsBackMypage = true; // ギルド画面バックでマイページ戻り
			if (m_isOnMypage == true)
			{
				// マイページから直で来ている場合　マイページに戻す
				LogHelper.Log("dev_log @@@@@ AAA");
				RsGUIManager.RemoveDialogAll(true);
				TabChat.DeactivateContent();
			}
			else
			{
				UISupporter.ReqScreenMyPage();
			}
		};

		if (m_dialogMsg == string.Empty && _teamId == 0)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";

			m_callback = (x) =>
			{
				masterDataManager.guildWork.IsBackMypage = true; // ギルド画面バックでマイページ戻り
				if (m_isOnMypage == true)
				{
					// マイページから直で来ている場合　マイページに戻す
					LogHelper.Log("dev_log @@@@@ AAA");
					RsGUIManager.RemoveDialogAll(true);
					TabChat.DeactivateContent();
				}
				else
				{
					UISupporter.ReqScreenMyPage();
				}
			};
		}

		// This check runs before the member-count check, which reads _userTeamInfo.memberList;
		// once a message is set here, that check stops at its first condition.
		if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";

			m_callback = (x) =>
			{
				masterDataManager.guildWork.IsBackMypage = true; // ギルド画面バックでマイページ戻り
				if (m_isOnMypage == true)
				{
					// マイページから直で来ている場合　マイページに戻す
					LogHelper.Log("dev_log @@@@@ AAA");
					RsGUIManager.RemoveDialogAll(true);
					TabChat.DeactivateContent();
				}
				else
				{
					UISupporter.ReqScreenMyPage();
				}
			};
		}

		// Example: a guild whose only member is the user gets this message, Callback is invoked
		// right away, and m_callback stays null.
		if (m_dialogMsg == string.Empty && _userTeamInfo.memberList.Count <= 1 && masterDataManager.Instance.GetUserTeamInfo(_userId) != null)
		{
			m_dialogMsg = "自分以外のメンバーがいません";

			//送信もできないのでOKで戻れないなら
			if (Callback != null)
			{
				Callback();
			}
		}

		// Only the battle-time button reaches this check; for example, a guild with three members
		// whose entry sequence is not IN_PROCESS gets this message, and the edit dialog is not
		// opened.
		if (m_isBattle == true && m_dialogMsg == string.Empty)
		{
			uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
			if (_entry.GbSequence != uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
			{
				m_dialogMsg = "未参戦メンバーへのプッシュ通知は\nギルドバトル開催中のみ送信可能です";
			}
		}

		UISupporter.Instance.FinishAutoPlay();
	}

	private void OnClick_PushSendBattleTime()
	{
		m_isBattle = true;
		RsUtil.StartCoroutineSafe(this, this.co_PushSet());
	}
}
