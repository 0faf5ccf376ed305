/*
 * Shows one guild in a list and handles a tap on its profile and the accepting or denying of that
 * guild's scout. Both answers first send a check request (check = 1) through
 * CheckTeamRecruitMemberApplyAPI, which clears m_isNoError only when the server returns no error
 * key. Only then is a confirmation dialog shown, and a confirmed answer sends the real request.
 * Success, server error keys and network errors each go to their own callback, which reloads the
 * ProfileSolicitingFromGuild dialog's scout data or moves to the guild top screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIPartsGuildListItem
/// </summary>
public class UIPartsGuildListItem : MonoBehaviour 
{
	/// <summary>
	/// 表示するビューサマリ.
	/// </summary>
	[SerializeField]
	private UIViewGuildCommonSummary viewGuildCommonSummary;

	/// <summary>
	/// 申請中ボタン.
	/// </summary>
	[SerializeField]
	private UICompositeToggle Toggle_Apply;
	
	/// <summary>
	/// コライダー.
	/// </summary>
	public BoxCollider Collider;

	/// <summary>
	/// チュートリアルから呼ばれた場合の処理.
	/// </summary>
	private bool isTutorial;

	/// <summary>
	/// finishCallback.
	/// </summary>
	private System.Action finishCallback;

	private GuildUserRelation guildUserRelation;

	/// <summary>
	/// ギルド申請状態.
	/// </summary>
	private GuildUserRelation.eApplyStatusFlgs applyStatus;

	/// <summary>
	/// スカウトしてきたギルド一覧ダイアログ.
	/// </summary>
	public UIDialogProfileSolicitingFromGuild ProfileSolicitingFromGuild;

	/// <summary>
	/// コールバック.
	/// </summary>
	private System.Action<int> m_callback;

	/// <summary>
	/// ダイアログメッセージ.
	/// </summary>
	private string m_dialogMsg = string.Empty;

	/// <summary>
	/// チュートリアルから呼ばれた場合の処理.
	/// </summary>
	public void BootAsTutorial(System.Action finishCallback)
	{
		this.isTutorial = true;
		// OnClick_Item later hands finishCallback to the profile dialog; without a Boot call it
		// stays null.
		this.finishCallback = finishCallback;
	}

	/// <summary>
	/// スカウトされたギルドから呼ばれた場合の処理.
	/// </summary>
	/// <param name="finishCallback"></param>
	public void BootAsSolicitingFromGuild(System.Action finishCallback)
	{
		// Unlike BootAsTutorial, this also switches Toggle_Apply to index 1 and leaves isTutorial
		// unchanged.
		this.finishCallback = finishCallback;

		// 申請中のボタン
		this.Toggle_Apply.indexValue = 1;
	}

	/// <summary>
	/// このアイテムの情報.
	/// </summary>
	public uTeamData TeamData
	{
		get { return this.viewGuildCommonSummary.TeamData; }
		set { this.viewGuildCommonSummary.TeamData = value; }
	}
	
	
	/// <summary>
	/// チームリクルート.
	/// </summary>
	public uTeamRecruitData GuildMemberData
	{
		get { return this.viewGuildCommonSummary.TeamRecruitData; }
		set { this.viewGuildCommonSummary.TeamRecruitData = value; }
	}

	/// <summary>
	/// ギルドプロフ開く.
	/// </summary>
	private void OnClick_Item()
	{
		masterDataManager.guildWork.IsVisitLeave = true;
		masterDataManager.guildWork.GuildData = this.GuildMemberData;
		// guildWork is filled before the dialog is requested. When GuildMemberData is null but
		// TeamData is set, the team id is passed to the dialog directly.
		var dialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile", true);
		dialog.BootAsTutorial(this.finishCallback);
		if (GuildMemberData == null && TeamData != null)
		{
			dialog.TeamId = TeamData.teamId;
		}

		// プロフィールトップ画面をリロードさせる
		masterDataManager.profileWork.isReloadSocialTop = true;
	}

	private bool m_isConfirm = false;
	private bool m_isNoError;

	private void OnClick_Deny()
	{
		// 拒否するか確認を行う。
		m_isConfirm = false;
		// Deny runs the same check as join but with decide = 2; the confirmation only appears if
		// that check returns no error key.
		RsUtil.StartCoroutineSafe(this, co_CheckScoutData2());

		// プロフィールトップ画面をリロードさせる
		masterDataManager.profileWork.isReloadSocialTop = true;
	}
	
	/// <summary>
	/// 拒否前処理
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_CheckScoutData2()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// Reset to true before the check, so a network error, whose handler is empty, leaves it
		// true and no dialog opens.
		m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe(this, this.CheckTeamRecruitMemberApplyAPI(2));
		
		// Read after yielding on the check coroutine; false means the check came back without an
		// error key.
		if (m_isNoError == false)
		{
			var _dialog = UIDialogMsg.ShowDialog(string.Empty, this.GuildMemberData.teamName + "からの\nスカウトを拒否してよろしいですか？", UIDialog.CommandType.YesNo,
			                                     (x) => 
			                                     {
				if (x == RsCommandValue.OK)
				{
					UISupporter.ErrorGuildName = this.GuildMemberData.teamName;

					APIRequestTeamRecruitMemberApply request = new APIRequestTeamRecruitMemberApply();
					request.teamId = this.GuildMemberData.teamId;
					request.decide = 2;
					// The deny request uses AccessHidden. An error key only triggers a scout list
					// reload, while network errors go to the empty cbErrorForSolicitationCancel.
					APIAgent.Instance.AccessHidden<uTeamSolicitingApply>(request, res => {
						if (res.errorListKey == null)
						{
							// 成功
							this.cbSuccessForSolicitationCancel();
						}
						else
						{
							LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
							// スカウト取消として何かしらの問題があるのでリストを更新しとく
							this.ReloadSolicitationList();
						}
					}, e => {
						// 通信エラーなので何もしない
						this.cbErrorForSolicitationCancel();
					});
				}
			});
			_dialog.SetButtons("拒否する", "キャンセル");
		}
		// FinishAutoPlay runs as soon as the dialog is shown, before the player answers.
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
	
	/// <summary>
	/// 拒否成功時
	/// </summary>
	private void cbSuccessForSolicitationCancel()
	{
		RsUtil.StartCoroutineSafe(this, co_SolicitationCancel());
	}

	/// <summary>
	/// 拒否エラー時
	/// </summary>
	private void cbErrorForSolicitationCancel()
	{
		// 何もしない
	}

	private IEnumerator co_SolicitationCancel()
	{
		// Scout info is reloaded before the result message; the list itself is reloaded only after
		// OK.
		yield return RsUtil.StartCoroutineSafe(this, this.ProfileSolicitingFromGuild.ReloadScoutInfo());
		UIDialogMsg.ShowDialog(string.Empty, this.GuildMemberData.teamName + "からの\nスカウトを拒否しました", UIDialog.CommandType.OK,
			(x) => {
				if (x == RsCommandValue.OK)
				{
					this.ProfileSolicitingFromGuild.ReloadScoutList();
				}
			});
	}

	/// <summary>
	/// 一覧リフレッシュの前処理.
	/// </summary>
	private void ReloadSolicitationList()
	{
		RsUtil.StartCoroutineSafe(this, co_ReloadSolicitationList());
	}

	private IEnumerator co_ReloadSolicitationList()
	{
		// Same reload as after a successful deny, but with no message in between.
		yield return RsUtil.StartCoroutineSafe(this, this.ProfileSolicitingFromGuild.ReloadScoutInfo());
		this.ProfileSolicitingFromGuild.ReloadScoutList();
	}

	/// <summary>
	/// 参加申請ボタン押下時の処理.
	/// </summary>
	private void OnClick_Join()
	{
		// 参加するか確認を行う。
		m_isConfirm = false;
		// Join checks with decide = 1 before any dialog appears. isReloadSocialTop is set to true
		// here and set back to false only after a successful join is confirmed.
		RsUtil.StartCoroutineSafe(this, co_CheckScoutData());

		// プロフィールトップ画面をリロードさせる
		masterDataManager.profileWork.isReloadSocialTop = true;
	}

	/// <summary>
	/// ギルドプロフスカウト情報取得.
	/// </summary>
	/// <returns>The scout info.</returns>
	private IEnumerator CheckTeamRecruitMemberApplyAPI(int _decide)
	{
		UISupporter.ErrorGuildName = this.GuildMemberData.teamName;
		// cb_OkAct2 is stored on UISupporter, not called here. It deletes a join request and, only
		// when that returns result 1, sends the join (decide = 1) with the same success, error-key
		// and network-error handling as the dialogs below.
		UISupporter.cb_OkAct2 = delegate { 
			var rt = new APIRequestTeamJoinRequestDelete();
			APIAgent.Instance.AccessHidden<APIResponseTeamJoinRequestDelete>( rt, res3=> {
				if ( res3.result == 1 ) {
							var req = new APIRequestTeamRecruitMemberApply();
							req.teamId = this.GuildMemberData.teamId;
							req.decide = 1;
							APIAgent.Instance.Access<uTeamSolicitingApply>(req, res2 => {
								if (res2.errorListKey == null)
								{
									// 成功
									this.cbSuccessForJoin();
								}
								else
								{
									LogHelper.Log("dev_log @@@@@ errorListKey : " + res2.errorListKey);
									// 加入として何かしらの問題があるのでリストを更新しとく
									this.ReloadSolicitationList();
								}
							}, e => {
								// 通信エラーなので何もしない
								this.cbErrorForJoin();
							});
				}
			}, e => {
				// 通信エラーなので何もしない
				this.cbErrorForJoin();
			});		
		};

		var request = new APIRequestTeamRecruitMemberApply();
		request.teamId = this.GuildMemberData.teamId;
		request.decide = _decide;
		// Only this request sets check = 1; the confirmed requests later leave it unset.
		request.check = 1;
		yield return APIAgent.Instance.Access<uTeamSolicitingApply>(request, res => {
			if (res.errorListKey == null)
			{
				// Clearing the flag tells the caller to show its confirmation. An error key
				// reloads the scout list instead, and the empty network-error handler leaves the
				// flag true.
				m_isNoError = false;
			}
			else
			{
				LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
				// スカウト取消として何かしらの問題があるのでリストを更新しとく
				this.ReloadSolicitationList();
			}
		}, e => {
		});

		yield break;
	}

	/// <summary>
	/// 加入前処理
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_CheckScoutData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe(this, this.CheckTeamRecruitMemberApplyAPI(1));

		if (m_isNoError == false)
		{
			// 自分からの申請中
			if (this.applyStatus.HasFlag(GuildUserRelation.eApplyStatusFlgs.SELF_APPLYING) == true
			    && this.applyStatus.HasFlag(GuildUserRelation.eApplyStatusFlgs.SELF_APPLYING_GUILD) == false)
			{
				// When applyStatus has SELF_APPLYING but not SELF_APPLYING_GUILD, the message also
				// says a pending application elsewhere will be withdrawn. Both branches send the
				// same decide = 1 request.
				var _dialog = UIDialogMsg.ShowDialog(string.Empty, "現在他のギルドに加入申請中です\n\n加入申請を取下げて\n"
				                                     + this.GuildMemberData.teamName + "からの\nスカウトを承認してよろしいですか？", UIDialog.CommandType.YesNo,
				                                     (x) => 
				    {
						if (x == RsCommandValue.OK)
						{
							UISupporter.ErrorGuildName = this.GuildMemberData.teamName;
							
							APIRequestTeamRecruitMemberApply request = new APIRequestTeamRecruitMemberApply();
							request.teamId = this.GuildMemberData.teamId;
							request.decide = 1;
							APIAgent.Instance.Access<uTeamSolicitingApply>(request, res2 => {
								if (res2.errorListKey == null)
								{
									// 成功
									this.cbSuccessForJoin();
								}
								else
								{
									LogHelper.Log("dev_log @@@@@ errorListKey : " + res2.errorListKey);
									// 加入として何かしらの問題があるのでリストを更新しとく
									this.ReloadSolicitationList();
								}
							}, e => {
								// 通信エラーなので何もしない
								this.cbErrorForJoin();
							});
						}
					});
				_dialog.SetButtons("承認する", "キャンセル");
			}
			else
			{
				var _dialog = UIDialogMsg.ShowDialog(string.Empty, this.GuildMemberData.teamName + "からの\nスカウトを承認してよろしいですか？", UIDialog.CommandType.YesNo,
				                                     (x) => 
				    {
						if (x == RsCommandValue.OK)
						{
							UISupporter.ErrorGuildName = this.GuildMemberData.teamName;
							
							APIRequestTeamRecruitMemberApply request = new APIRequestTeamRecruitMemberApply();
							request.teamId = this.GuildMemberData.teamId;
							request.decide = 1;
							APIAgent.Instance.Access<uTeamSolicitingApply>(request, res2 => {
								if (res2.errorListKey == null)
								{
									// 成功
									this.cbSuccessForJoin();
								}
								else
								{
									LogHelper.Log("dev_log @@@@@ errorListKey : " + res2.errorListKey);
									// 加入として何かしらの問題があるのでリストを更新しとく
									this.ReloadSolicitationList();
								}
							}, e => {
								// 通信エラーなので何もしない
								this.cbErrorForJoin();
							});
						}
					});
				_dialog.SetButtons("承認する", "キャンセル");
			}
		}
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void cbSuccessForJoin()
	{

		UIDialogMsg.ShowDialog(string.Empty, this.GuildMemberData.teamName  + "に\n加入しました", UIDialog.CommandType.OK, (x) =>
		                       {
			if (x == RsCommandValue.OK)
			{
				// Joining clears the reload flag set by OnClick_Join, then the player's team info
				// is requested. The guild top screen opens only from that success callback, and
				// the error handler passed is null.
				masterDataManager.profileWork.isReloadSocialTop = false;
				var request = new APIRequestTeamInfo();
				request.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
				APIAgent.Instance.Access<uTeamInfo>(request, res =>
				{
					RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true);
				}, null);
			}
		});
	}
	
	private void cbErrorForJoin()
	{
		// 何もしない
	}
}
