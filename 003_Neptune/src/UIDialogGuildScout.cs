/*
 * Shows the guild's list of members who have been scouted, with a marquee of notices, and lets a
 * guild master or sub-master withdraw every scout at once. Init fetches the marquee and the scout
 * list together, then waits on m_isInitialized, which only ViewGuildApply sets, before the
 * canvases animate in. ViewGuildApply builds one item per scouted member and records the first
 * seven for the entry animation. The withdraw-all flow sends a check-only cancel request first,
 * then asks for confirmation and sends the real cancel batched with a list refetch.
 * co_CheckTeamData reloads and runs ordered checks, keeping the first failure message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIDialogGuildScout : UIDialog
{
	[SerializeField]
	UICanvasWidgetBase canvas;

	[SerializeField]
	UICanvasWidgetBase canvas2;

	[SerializeField]
	UITable tableApply;

	[SerializeField]
	UIScrollView scroll;

	[SerializeField]
	UILabel labelAlertApply;

	[SerializeField]
	UILabel labelScoutMember;

	[SerializeField]
	UICompositeToggle buttonAllCancell;

	[SerializeField]
	UILabel labelmsgMarquee;

	[SerializeField]
	UIScrollStringFont marquee;

	/// <summary>
	/// Number of scouted members shown; lowered by Callback_InviteChange and passed to
	/// OnCloseCallback when the dialog closes.
	/// </summary>
	int applyCount;
	/// <summary>
	/// Set from the sort popup; ViewGuildApply does not read it.
	/// </summary>
	int sortIndex;
	List<uTeamMemberList> memberList;
	/// <summary>
	/// Recomputed for each item in ViewGuildApply: true when the user is neither guild master nor
	/// sub-master.
	/// </summary>
	private bool isMember = true;

	public Action<int> OnCloseCallback;

	/// <summary>
	/// Handshake flag: cleared before ViewGuildApply starts and set only in its last step; Init and
	/// ReloadScoutList wait on it.
	/// </summary>
	bool m_isInitialized = false;
	/// <summary>
	/// Set only by the success callback of ReloadTeamInfo.
	/// </summary>
	bool m_isAPISuccess = false;

	Action<int> m_callback;

	bool m_isConfirm = false;
	List<string> messageList;

	/// <summary>
	/// First seven list widgets, passed to canvas2 as its animation targets.
	/// </summary>
	List<UIWidget> m_targetList = new List<UIWidget>();
	string m_dialogMsg = string.Empty;
	/// <summary>
	/// Set true before the check-only cancel request; the check response clears it when
	/// errorListKey is null, and co_ScoutCheck only continues when it is false.
	/// </summary>
	bool m_isNoError = false;
	/// <summary>
	/// Only the coroutine started by the withdraw-all button, so co_NextScoutCheck can stop it
	/// before starting again.
	/// </summary>
	Coroutine m_execCorou;

	public override void OnClick_BackButton()
	{
		// Reports the remaining scout count to the caller before the base close runs.
		if (OnCloseCallback != null)
		{
			OnCloseCallback(applyCount);
		}
		
		base.OnClick_BackButton();
	}

	void StartMarquee()
	{
		// No marquee widget or no messages means there is nothing to scroll.
		if (!marquee || RsUtil.IsNullOrEmpty(messageList))
		{
			return;
		}

		marquee.SetTextList(messageList);
		marquee.ResetPosition();
		marquee.ReStart();
	}

	protected override IEnumerator Init()
	{
		m_isInitialized = false;

		// お知らせ取得
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		// マーキー情報
		APIRequestUserMarquee request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.GUILD_SCOUT);
		requestList.Add(request);

		// ギルドのスカウト中のメンバーリスト取得
		requestList.Add(new APIRequestTeamSolicitationMember());

		// Both callbacks start ViewGuildApply, so the wait below ends whether the fetch succeeded
		// or failed.
		yield return APIAgent.Instance.AccessHidden<APIResponseUserMarquee>(requestList,
			(APIResponseUserMarquee res) =>
			{
				messageList = res.MarqueeTextList;
				if (labelmsgMarquee != null && messageList != null && messageList.Count > 0)
				{
					labelmsgMarquee.text = messageList[0];
				}
				//請求リストの表示
				RsUtil.StartCoroutineSafe(this, ViewGuildApply());
			},
			(APIError e) =>
			{
				RsUtil.StartCoroutineSafe(this, ViewGuildApply());
			}
			);

		// Shows members against capacity, for example 12 members of a 30 limit gives "12/30".
		labelScoutMember.text = string.Format("{0}/{1}", 
			masterDataManager.Instance.UserTeamInfo.teamData.memberCount,
			masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum);

		// Waits until ViewGuildApply finishes; both the success and the error callback start it.
		while (!m_isInitialized)
		{
			yield return null;
		}

		canvas.CanvasIn();

		LogHelper.Log("drararen_log @@@@@ m_targetList.Count : " + m_targetList.Count);
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		// canvas2 fades in only after canvas has finished.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}

	public IEnumerator ReloadTeamInfo()
	{
		m_isAPISuccess = false;

		List<APIRequestBase> requestList = new List<APIRequestBase>();

		//ギルド情報取得
		requestList.Add(new APIRequestTeamInfo());

		//ギルドロール情報取得
		requestList.Add(new APIRequestTeamRoleList());

		//ギルドの請求中のメンバーリスト取得
		requestList.Add(new APIRequestTeamSolicitationMember());

		//ユーザーステータス取得
		requestList.Add(new APIRequestUserStatus());

		yield return APIAgent.Instance.Access<uTeamInfo>(requestList,
			(uTeamInfo res) =>
			{
				m_isAPISuccess = true;
			},
			(APIError e) =>
			{
			}
			);
	}

	/// <summary>
	/// With the default false it only refreshes data; with true and a successful reload it also
	/// rebuilds the list and waits until the rebuild is done.
	/// </summary>
	public IEnumerator ReloadScoutList(bool _isRefresh = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		if(m_isAPISuccess && _isRefresh)
		{
			//リスト取得開始
			m_isInitialized = false;

			RsUtil.StartCoroutineSafe(this, ViewGuildApply());

			while (!m_isInitialized)
			{
				yield return null;
			}
		}
	}

	IEnumerator ViewGuildApply()
	{

		bool isApply = true;

		//スカウト中のユーザリストがなければ
		if (masterDataManager.Instance.UserTeamSolicitationMember == null)
		{
			// A null solicitation holder leaves old items in place and only switches to the empty
			// state.
			isApply = false;
		}
		else
		{
			m_targetList.Clear();
			//ログインユーザーがギルドマスターか副マスターかどうか
			var userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
			var userTeamInfo = masterDataManager.Instance.UserTeamInfo;

			List<uTeamSolicitationMemberData> _userTeamSolicitationList = masterDataManager.Instance.UserTeamSolicitationMember.solicitationMemberList;

			if( _userTeamSolicitationList != null && _userTeamSolicitationList.Count > 0)
			{
				applyCount = _userTeamSolicitationList.Count;
				int _listCnt = 0;

				foreach (uTeamSolicitationMemberData data in _userTeamSolicitationList)
				{
					var matListObj = RsGUIManager.CreateUI<UIPartsGuildMemberSolicitation>("UIPartsGuildScoutCommon", tableApply.gameObject, true);
					matListObj.transform.name = "memberItem";
					matListObj.SolicitationMember = data;
					matListObj.GuildScout = this;
					EventDelegate.Add(matListObj.OnValueChanged, new EventDelegate(this, "Callback_InviteChange"));

					// The permission check reads the same user for each item, so every item gets
					// the same value.
					if (!userTeamInfo.IsUserGuildMaster(userId) &&
						!userTeamInfo.IsUserSubGuildMaster(userId))
					{
						isMember = true;
					}
					else
					{
						isMember = false;
					}

					//先頭の７件までをアニメーション対象にする
					if(_listCnt < 7)
					{
						m_targetList.Add(matListObj.GetComponent<UIWidget>());
					}

					_listCnt++;
				}

				//リストの最後に余白を作る
				UIWidget w = NGUITools.AddWidget<UIWidget>(tableApply.gameObject, 0);
				w.width = 2;
				w.height = 70;
			}
			else
			{
				applyCount = 0;
				isApply = false;
			}
		}

		//メッセージ
		if (!isApply)
		{
			labelAlertApply.text = "スカウト中のメンバーはいません";
			//ボタン
			buttonAllCancell.booleanValue = false;
			applyCount = 0;
		}
		else
		{
			labelAlertApply.text = string.Empty;
			buttonAllCancell.booleanValue = true;

			tableApply.Reposition();
		}

		// Waits one frame before signalling completion, giving NGUI a frame to lay out the new
		// items.
		yield return null;
		m_isInitialized = true;
	}

	public void Callback_InviteChange()
	{
		// Called once for each item whose state changes; at zero the empty state is shown without
		// refetching.
		applyCount--;

		// リストがなくなったので更新する
		if (applyCount == 0)
		{
			labelAlertApply.text = "スカウト中のメンバーはいません";
			buttonAllCancell.booleanValue = false;
		}
		else
		{
			labelAlertApply.text = string.Empty;

			//リストを再構築
			foreach (Transform child in tableApply.transform)
			{
				// Clears the table and refetches the scout list; ViewGuildApply rebuilds it only
				// if the fetch succeeds.
				UnityEngine.Object.Destroy(child.gameObject);
			}

			APIRequestTeamSolicitationMember request = new APIRequestTeamSolicitationMember();
			APIAgent.Instance.Access<uTeamSolicitationMember>(request,
				(uTeamSolicitationMember res) =>
				{
					RsUtil.StartCoroutineSafe(this, ViewGuildApply());
				},
				(APIError e) =>
				{
				}
				);
		}
	}

	public void OnClick_SortBtn()
	{
		sortIndex = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
		foreach (Transform child in tableApply.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		// Destroy only takes effect at the end of the frame, so detaching removes the old items
		// from the table at once, before ViewGuildApply adds new ones.
		tableApply.transform.DetachChildren();
		RsUtil.StartCoroutineSafe(this, ViewGuildApply());
	}

	void OnClick_HelpButton()
	{

	}

	#region 全てキャンセルフロー

	void Onclick_CancellAll()
	{
		// The button flag is false while no scouts are listed, so the flow does nothing then.
		if (!buttonAllCancell.booleanValue)
		{
			return;
		}

		m_execCorou = RsUtil.StartCoroutineSafe(this, co_ScoutCheck());
	}

	/// <summary>
	/// Apiに送らずエラーのみで処理させる
	/// </summary>
	IEnumerator CheckTeamSolicitationCancelAPI()
	{
		UISupporter.cb_OkAct = () =>
		{
			masterDataManager.guildWork.IsBackMypage = true;
			UISupporter.ReqScreenMyPage();
		};

		var request = new APIRequestTeamSolicitationCancel();
		// Collects the user ids of every listed scout; an empty or null list sends an empty id
		// list.
		request.targetUserId = new List<int>();

		List<uTeamSolicitationMemberData> _userTeamSolicitationList = masterDataManager.Instance.UserTeamSolicitationMember.solicitationMemberList;

		if ( _userTeamSolicitationList != null && _userTeamSolicitationList.Count > 0)
		{
			foreach (uTeamSolicitationMemberData data in _userTeamSolicitationList)
			{
				request.targetUserId.Add(data.userData.userId);
			}
		}

		// check = 1 marks this as a check-only request, sent before the confirmation dialog.
		request.check = 1;

		yield return APIAgent.Instance.Access<APIResponseBase>(request,
			(APIResponseBase res) =>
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
			}
			);
	}

	IEnumerator co_ScoutCheck()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_isNoError = true;

		yield return RsUtil.StartCoroutineSafe(this, CheckTeamSolicitationCancelAPI());

		// Goes on only when the check response had no error key.
		if (!m_isNoError)
		{
			var _dialog = UIDialogMsg.ShowDialog(
				string.Empty,
				"全てのスカウトを\n取下げてもよろしいですか？",
				UIDialog.CommandType.YesNo,
				(x) =>
				{
					if (x == RsCommandValue.OK)
					{
						List<APIRequestBase> requestList = new List<APIRequestBase>();

						APIRequestTeamSolicitationCancel request = new APIRequestTeamSolicitationCancel();
						request.targetUserId = new List<int>();

						// Rebuilds the id list from current data when the user answers, so the
						// request covers scouts that were listed at that moment.
						List<uTeamSolicitationMemberData> _userTeamSolicitationList = masterDataManager.Instance.UserTeamSolicitationMember.solicitationMemberList;

						if ( _userTeamSolicitationList != null && _userTeamSolicitationList.Count > 0)
						{
							foreach (uTeamSolicitationMemberData data in _userTeamSolicitationList)
							{
								request.targetUserId.Add(data.userData.userId);
							}
						}

						requestList.Add(request);

						// Refetching the scout list in the same batch updates the stored data
						// together with the cancel.
						requestList.Add(new APIRequestTeamSolicitationMember());

						APIAgent.Instance.Access<APIResponseBase>(requestList,
							(APIResponseBase res) =>
							{
								if (res.errorListKey == null)
								{
									cbSuccessForSolicitationCancel();
								}
								else
								{
									LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
								}
							},
							(APIError e) =>
							{
								cbErrorForSolicitationCancel();
							}
						);
					}
				}
				);

			// Renames the two dialog buttons after it is shown; the first maps to the OK answer.
			_dialog.SetButtons("取下げる", "キャンセル");
		}

		// Runs right after the dialog is shown, without waiting for the user's answer.
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	IEnumerator co_NextScoutCheck()
	{
		// Stops an earlier withdraw-all run and waits a frame before starting a new check.
		if (m_execCorou != null)
			RsUtil.StopCoroutineSafe(this, m_execCorou);

		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, co_ScoutCheck());
	}

	void cbSuccessForSolicitationCancel()
	{
		//リストを再構築
		foreach (Transform child in tableApply.transform)
		{
			// Clears the table and shows the empty state directly instead of rebuilding from data.
			UnityEngine.Object.Destroy(child.gameObject);
		}
		labelAlertApply.text = "スカウト中のメンバーはいません";
		labelAlertApply.gameObject.SetActive(true);
		buttonAllCancell.booleanValue = false;
		applyCount = 0;

		UIDialogMsg.ShowDialog(
			string.Empty,
			"全てのスカウトを取下げました",
			UIDialog.CommandType.OK,
			(x) =>
			{
				if (x == RsCommandValue.OK)
				{
				}
			}
		);
	}

	void cbErrorForSolicitationCancel()
	{
	}
	#endregion

	#region 確認時エラーフロー

	IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Uses the default refresh value, so team and scout data are reloaded but the list is not
		// rebuilt.
		yield return RsUtil.StartCoroutineSafe(this, ReloadScoutList());

		m_dialogMsg = string.Empty;
		m_callback = null;

		var userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		var teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		var userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		//ギルドに所属してない場合
		if (m_dialogMsg == string.Empty && teamId == 0)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面に戻ります";
			m_callback = new Action<int>((int x) =>
				{
					masterDataManager.guildWork.IsBackMypage = true;
					UISupporter.ReqScreenMyPage();
				});
		}
		if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面に戻ります";
			m_callback = new Action<int>((int x) =>
				{
					masterDataManager.guildWork.IsBackMypage = true;
					UISupporter.ReqScreenMyPage();
				});
		}

		//ギルドマスター・副マスター以外は操作不可
		if (m_dialogMsg == string.Empty)
		{
			if (!userTeamInfo.IsUserGuildMaster(userId) &&
				!userTeamInfo.IsUserSubGuildMaster(userId))
			{
				m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n" + "\nギルドマスター・副マスターのみ\n操作可能です";
			}
		}

		if (m_dialogMsg == string.Empty)
		{
			//スカウト中のメンバーへの申請がなくなっていたら一覧に戻る
			if (masterDataManager.Instance.UserTeamSolicitationMember == null)
			{
				m_dialogMsg = "スカウト中のユーザーはいません";

				// Each empty-list case also calls Callback_InviteChange, which lowers applyCount
				// by one and shows the empty state if the count reaches zero.
				Callback_InviteChange();
			}
			else
			{
				List<uTeamSolicitationMemberData> _userTeamSolicitationList = masterDataManager.Instance.UserTeamSolicitationMember.solicitationMemberList;

				if(_userTeamSolicitationList == null)
				{
					m_dialogMsg = "スカウト中のユーザーはいません";

					Callback_InviteChange();
				}
				else if (_userTeamSolicitationList.Count == 0)
				{
					m_dialogMsg = "スカウト中のユーザーはいません";

					Callback_InviteChange();
				}
			}
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
	#endregion

}
