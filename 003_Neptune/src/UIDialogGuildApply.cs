/*
 * Lists a guild's pending join applications and offers to reject all of them. Init sends one
 * batched team-info request, starts building the rows without waiting, fetches marquee text, then
 * polls m_isInitialized until ViewGuildApply has finished. Only then does it show the main canvas,
 * plus canvas2 when there are rows. applyCount tracks how many applications remain and is passed
 * to OnCloseCallback on close. Reject-all first sends a check request, then asks for confirmation,
 * then sends the real request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildApply : UIDialog
{

	/// <summary>
	/// Set true before the check request and cleared by its success handler only when the response
	/// has no errorListKey. The confirmation dialog appears only when it ends up false.
	/// </summary>
	bool m_isNoError = false;

	[SerializeField]
	UICanvasWidgetBase canvas;

	[SerializeField]
	UICanvasWidgetBase canvas2;

	[SerializeField]
	UITable tableApply;

	[SerializeField]
	UIViewGuildCommonSummary guildCommonSummary;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UILabel labelAlertApply;

	[SerializeField]
	private UICompositeToggle buttonAllCancell;

	/// <summary>
	/// Starts at the fetched list size, drops by one per row change and becomes 0 after reject-all.
	/// </summary>
	private int applyCount = 0;

	[SerializeField]
	private UILabel labelmsgMarquee;

	[SerializeField]
	private UIScrollStringFont marquee;

	public System.Action<int> OnCloseCallback;
	public System.Action ReloadCallback;

	/// <summary>
	/// Handshake flag: ViewGuildApply sets it true as its last step, and Init and
	/// co_ReloadMemberList wait on it. It must be reset to false before ViewGuildApply is
	/// restarted, or the wait ends at once.
	/// </summary>
	bool m_isInitialized = false;

	List<string> messageList;

	/// <summary>
	/// Widgets of at most the first seven rows, handed to canvas2 as its fade targets.
	/// </summary>
	List<UIWidget> m_targetList = new List<UIWidget>();

	protected override IEnumerator Init()
	{
		m_isInitialized = false;

		// Awaited so that masterDataManager holds the fresh join list before any rows are built.
		yield return RsUtil.StartCoroutineSafe( this, ReloadTeamInfo() );

		// Runs alongside the marquee request; its completion is detected later by the
		// m_isInitialized loop.
		RsUtil.StartCoroutineSafe( this, ViewGuildApply() );

		APIRequestUserMarquee request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.GUILD_MASTER_MENU);
		// Errors are ignored, so messageList may stay null and StartMarquee then does nothing.
		yield return APIAgent.Instance.AccessHidden<APIResponseUserMarquee>(request, (res) =>
		{
			messageList = res.MarqueeTextList;
        }, (e) =>
		{
        });

		//	ギルド情報の取得
		guildCommonSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;

		TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.GUILD_APPLY);

        // 初期化完了を待つ
        while (!m_isInitialized)
        {
            yield return null;
        }

		canvas.CanvasIn();

		// canvas2 is only filled and shown when at least one row exists.
		if (m_targetList.Count > 0)
		{
			canvas2.AddTargetList(0, m_targetList);
			canvas2.CanvasIn();
		}
	}

    protected override void OnShown()
    {
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		if (m_targetList.Count > 0)
		{
			// Not awaited, so the marquee starts while canvas2 is still fading in.
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
		StartMarquee();
	}
	
	private void StartMarquee()
	{
		// Skips the marquee when the component is missing or there are no messages.
		if(!marquee || RsUtil.IsNullOrEmpty(messageList))
		{
			return;
		}

		marquee.SetTextList (messageList);
		marquee.ResetPosition ();
		marquee.ReStart ();
	}

	public IEnumerator ReloadTeamInfo()
	{
		var requestList = new List<APIRequestBase>();

		APIRequestTeamInfo request = new APIRequestTeamInfo();
		requestList.Add (request);

		APIRequestTeamJoinRequestMember request2 = new APIRequestTeamJoinRequestMember();
		requestList.Add (request2);

		APIRequestGuildBattleEntryInfo request3 = new APIRequestGuildBattleEntryInfo ();
		requestList.Add (request3);
		APIRequestUserNewsCountInfo request4 = new APIRequestUserNewsCountInfo ();
		requestList.Add (request4);

		// Both handlers are empty; callers read the results from masterDataManager afterwards
		// instead of from res.
		yield return APIAgent.Instance.Access<uTeamInfo>(requestList, (res) =>
		{
        }, (e) => 
		{
        });

		yield break;
	}

	private IEnumerator ViewGuildApply()
	{
		m_targetList.Clear();

		applyCount = 0;

		int _itemCnt = 0;

		// If the join data is null, applyCount and _itemCnt stay 0 and the empty-list message is
		// shown.
		if (masterDataManager.Instance.UserTeamJoinRequestMember != null) {
			List<uJoinRequestMember> _userTeamJoinList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
			applyCount = (_userTeamJoinList != null) ? _userTeamJoinList.Count : 0;
			if ((_userTeamJoinList != null) && (_userTeamJoinList.Count > 0)) {
				_itemCnt = 0;
				foreach (var data in _userTeamJoinList) {
					UIPartsGuildApplyCommon matListObj = RsGUIManager.CreateUI<UIPartsGuildApplyCommon>("UIPartsGuildApplyCommon", tableApply.gameObject, true);
					matListObj.JoinRequestMember = data;
					matListObj.GuildApply = this;

					EventDelegate.Add( matListObj.OnValueChanged, new EventDelegate( this, "Callback_ApplyChange" ) );

					// For example, 10 applications create 10 rows, but only rows 0 to 6 become
					// fade targets.
					if(_itemCnt < 7)
					{
						m_targetList.Add(matListObj.GetComponent<UIWidget>());
					}
					
					_itemCnt++;
				}
				
				// A 2×70 spacer widget goes after the rows. Frames are yielded around Reposition
				// so the new children exist before the table lays them out and the scroll view is
				// reset.
				UIWidget w = NGUITools.AddWidget<UIWidget>(tableApply.gameObject, 0);
				w.width = 2; w.height = 70;
				yield return null;
				tableApply.Reposition();
				yield return null;
				yield return null;
				scroll.ResetPosition();
			}
		}

		LogHelper.Log("dev_log @@@@@ _itemCnt : " + _itemCnt);
		LogHelper.Log("dev_log @@@@@ applyCount : " + applyCount);

		// The zero branch changes nothing; otherwise the table is laid out once more.
		if (applyCount == 0) {
			applyCount = 0;
		} else {
			tableApply.Reposition();
		}

		if (_itemCnt == 0) {
			labelAlertApply.text = "承認待ちのメンバーはいません";
			// Turns the reject-all toggle off, which makes OnClick_AllCancell ignore clicks.
			buttonAllCancell.booleanValue = false;
		} else {
			labelAlertApply.text = string.Empty;
			buttonAllCancell.booleanValue = true;
		}

		yield return null;
        // Releases the coroutines waiting on this flag.
        m_isInitialized = true;
	}

    public override void OnClick_BackButton()
    {
        if (this.OnCloseCallback != null)
        {
            // The caller receives the count that is still pending before the base class closes the
            // dialog.
            this.OnCloseCallback(this.applyCount);
        }

        base.OnClick_BackButton();
    }



	/// <summary>
	/// Hooked to each row's OnValueChanged. It decrements the count, and while the count stays
	/// positive it destroys every table child (the spacer too), refetches the join list and
	/// rebuilds the rows on success. For example, 3 pending becomes 2 and the list is rebuilt,
	/// while 1 becomes 0 and only the empty message is shown.
	/// </summary>
	private void Callback_ApplyChange()
	{
		applyCount--;

		if (applyCount <= 0) {
			labelAlertApply.text = "承認待ちのメンバーはいません";
			buttonAllCancell.booleanValue = false;
		} else {
			labelAlertApply.text = string.Empty;
			buttonAllCancell.booleanValue = true;

			foreach (Transform child in tableApply.transform) {
				GameObject.Destroy(child.gameObject);
			}

			APIRequestTeamJoinRequestMember request = new APIRequestTeamJoinRequestMember();
			APIAgent.Instance.Access<uTeamJoinRequestMember>(request,
				(res) =>
				{
                    RsUtil.StartCoroutineSafe(this, ViewGuildApply());
				},
				(error) =>
				{
				},
				null,
				false,
				false,
				false,
				false,
				-1,
				-1,
				0f,
				false
			);
		}
	}

	public void ReloadMemberList()
	{
		RsUtil.StartCoroutineSafe(this, co_ReloadMemberList());
	}
	private IEnumerator co_ReloadMemberList()
	{
        // canvas2 fades out before its rows are destroyed and rebuilt.
        yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeOut());

        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
		if (ReloadCallback != null)
		{
			ReloadCallback();
		}

		// チームに参加を申請しているuserId一覧
		var _userTeamJoinList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
		// The count is reset from the fresh list instead of being carried over from decrements.
		this.applyCount = _userTeamJoinList.Count;
		if (this.applyCount > 0) {
			labelAlertApply.text = string.Empty;
		}else{
			labelAlertApply.text = "承認待ちのメンバーはいません";
		}

		guildCommonSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
		foreach (Transform child in tableApply.GetChildList())	//	Clear() -> list in table remain...
		{
			GameObject.Destroy(child.gameObject);
		}
		tableApply.Reposition();
		// Unity performs Destroy at the end of the frame, so waiting here keeps the old rows out
		// of the rebuilt table.
		yield return new WaitForEndOfFrame();

		//	生成変更時に初期化フラグを反転させるのを忘れずに！
		m_isInitialized = false;
		// Rebuilds the rows and then waits for the flag that ViewGuildApply sets when it finishes.
		RsUtil.StartCoroutineSafe(this, ViewGuildApply());
		while (!m_isInitialized)
		{
			yield return null;
		}

		// Drops targets that pointed at destroyed rows before the new ones are added.
		canvas2.ClearTargetList();

		if (m_targetList.Count > 0)
		{
			canvas2.AddTargetList(0, m_targetList);
			canvas2.CanvasIn();

			yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
	}

	private void OnClick_AllCancell()
	{
		// Ignores the click when there is nothing to reject.
		if (!buttonAllCancell.booleanValue ) {
			return;
		}

		RsUtil.StartCoroutineSafe( this, co_JoinCheck() );
	}

	private IEnumerator CheckTeamJoinDecisionAPI()
	{
		// チェック後エラーステータスだった場合の戻り処理
		UISupporter.cb_OkAct = () =>
		{
			// Marks a return to MyPage before requesting that screen.
			masterDataManager.guildWork.IsBackMypage = true;
			UISupporter.ReqScreenMyPage();
		};

		APIRequestTeamJoinDecision request = new APIRequestTeamJoinDecision();
		// Same payload as the confirmed request in co_JoinCheck, except for check = 1.
		request.decide = 2;
		request.userId = new List<int>();
		// チームに参加を申請しているuserId一覧
		var _userTeamJoinList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
		if ((_userTeamJoinList != null) && (_userTeamJoinList.Count > 0)) {
			foreach (var data in _userTeamJoinList) {
				request.userId.Add(data.userData.userId);
			}
		}
		request.check = 1;

		yield return APIAgent.Instance.Access<APIResponseTeamJoinDecision>(request,
			(res) =>
			{
				if (res.errorListKey == null) {
					m_isNoError = false;
				} else {
					LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
				}
			},
			(e) =>
			{
			}
		);

		yield break;
	}

	private IEnumerator co_JoinCheck()
	{
		// ShowDialog does not block, so FinishAutoPlay runs right after the dialog appears, not
		// after the user answers.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe( this, CheckTeamJoinDecisionAPI() );

		if (!m_isNoError) {
			UIDialogMsg _dialog = UIDialogMsg.ShowDialog( string.Empty, "全ての加入申請を\n拒否してもよろしいですか？", UIDialog.CommandType.YesNo, (int x) =>
				{
					if(x == RsCommandValue.OK)
					{
						// The join list is read again when the user answers, so the IDs reflect
						// the data at that moment.
						var requestList = new List<APIRequestBase>();

						APIRequestTeamJoinDecision request = new APIRequestTeamJoinDecision();
						request.decide = 2;
						request.userId = new List<int>();
						// チームに参加を申請しているuserId一覧
						var _userTeamJoinList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
						if ((_userTeamJoinList != null) && (_userTeamJoinList.Count > 0)) {
							foreach (var data in _userTeamJoinList) {
								request.userId.Add(data.userData.userId);
							}
						}
						requestList.Add (request);

                        APIAgent.Instance.Access<APIResponseTeamJoinDecision>(requestList,
					        (res) =>
					        {
                                // On success the rows are destroyed locally instead of being
                                // refetched, and the count is set to zero.
                                foreach (Transform child in tableApply.transform)
                                {
                                    GameObject.Destroy(child.gameObject);
                                }
                                labelAlertApply.text = "承認待ちのメンバーはいません";
                                labelAlertApply.gameObject.SetActive(true);
                                buttonAllCancell.booleanValue = false;

                                applyCount = 0;
                                UIDialogMsg.ShowDialog( string.Empty, "全ての加入申請を拒否しました", UIDialog.CommandType.OK, (int o) =>
									{
										if(x == RsCommandValue.OK)
										{

										}
									}
								);
					        },
					        (e) =>
					        {
					        }
				        );
					}
				}
			);
			// Relabels the YesNo buttons; OK corresponds to the reject button.
			_dialog.SetButtons("拒否する", "キャンセル");
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}
}
