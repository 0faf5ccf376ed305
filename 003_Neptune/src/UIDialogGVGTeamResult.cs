/*
 * Shows the result of one guild battle between the player's team and an opposing team: avatars
 * posed by outcome, team stats, league ranks, ranking-point changes, MVPs and rewards. Init first
 * reloads team info and user status, then requests the battle detail, and RefreshCommon fills
 * every widget from the detail that masterDataManager then holds in UserGuildbattleHistoryDetail.
 * The win/lose toggles stay hidden through Init and are revealed by co_ShowAnim once the canvas
 * has faded in on OnShown. The button handlers open sub-dialogs that read the same shared detail,
 * so it must stay loaded while this dialog is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public partial class UIDialogGVGTeamResult : UIDialog
{
	[SerializeField]
	private UILabel Label_BattleMode;
	[SerializeField]
	private UILabel Label_StartToEndTime;
	
	[Header("Toggles")]
	[SerializeField]
	private UICompositeToggle Toggle_WinLose;
	[SerializeField]
	private UICompositeToggle Toggle_Avatars;
	
	[Header("Spine")]
	[SerializeField]
	private NGUIForSpine Spine_MyAvatarWin;
	[SerializeField]
	private NGUIForSpine Spine_VsAvatarWin;
	[SerializeField]
	private NGUIForSpine Spine_MyAvatarLose;
	[SerializeField]
	private NGUIForSpine Spine_VsAvatarLose;
	[SerializeField]
	private NGUIForSpine Spine_MyAvatarDraw;
	[SerializeField]
	private NGUIForSpine Spine_VsAvatarDraw;
	
	[Header("Team")]
	[SerializeField]
	private TextMeshPro Label_MyTeamPoint;
	[SerializeField]
	private TextMeshPro Label_VsTeamPoint;
	[SerializeField]
	private TextMeshPro Label_MyTeamChainNum;
	[SerializeField]
	private TextMeshPro Label_VsTeamChainNum;
	[SerializeField]
	private TextMeshPro Label_MyTeamOverDrive;
	[SerializeField]
	private TextMeshPro Label_VsTeamOverDrive;
	[SerializeField]
	private UILabel Label_MyTeamGuildName;
	[SerializeField]
	private UILabel Label_VsTeamGuildName;
	[SerializeField]
	private UITexture Texture_MyTeamGRank;
	[SerializeField]
	private UITexture Texture_VsTeamGRank;
	[SerializeField]
	private UILabel Label_MyTeamRanking;
	[SerializeField]
	private UILabel Label_VsTeamRanking;
	[SerializeField]
	private UILabel Label_MyTeamGetGP;
	[SerializeField]
	private UILabel Label_VsTeamGetGP;
	[SerializeField]
	private GameObject Obj_MyGetGPx2;
	[SerializeField]
	private GameObject Obj_VsGetGPx2;
	
	[Header("MVP")]
	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_TotalMvp;
	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_AttackMvp;
	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_RevengeMvp;
	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_SupportMvp;
	
	[Header("reward")]
	[SerializeField]
	private UIScrollView Scroll_Reward;
	[SerializeField]
	private UITable Table_Reward;
	[SerializeField]
	private UICompositeToggle Toggle_NoReward;
	[SerializeField]
	private GameObject Obj_PresentBox;
	[SerializeField]
	private GameObject Obj_LetsGoMedalPark;
	
	[Header("Animation")]
	[SerializeField]
	private AnimationTransformController anim;
	
	[Header("CanvasWidget")]
    [SerializeField]
    private UICanvasWidgetBase canvas;

	[Header("グランプリ")]
	[SerializeField]
	private UIWidget Widget_GrandPrixRoot;
	[SerializeField]
	private UILabel Label_GrandPrixOwnPoint;
	[SerializeField]
	private UILabel Label_GrandPrixEnemyPoint;
	
	/// <summary>
	/// Read as the request id in ApiAccessForHistoryDetail, replaced there by the id in the
	/// response, and later handed to the live-list dialog.
	/// </summary>
	public int GuildBattleId;
	public bool IsFromHistory = false;
	/// <summary>
	/// Invoked only on the no-team failure path in Init; the missing-detail failure path returns
	/// without calling it.
	/// </summary>
	public System.Action Callback;
	
	/// <summary>
	/// Cleared and then refilled in Init from UserTeamInfo; it stays null when no team info is
	/// loaded.
	/// </summary>
	private uUserLeagueData m_leagueData;
	
	// グランプリ：点数
	private void SetGrandPrixOwnPoint(int point)
	{
		if (Label_GrandPrixOwnPoint)
		{
			// The point is written without digit grouping, so 1200 shows as "1200Pt", unlike the
			// "#,0" team stats.
			Label_GrandPrixOwnPoint.text = point + "Pt";
		}
	}
	private void SetGrandPrixEnemyPoint(int point)
	{
		if (Label_GrandPrixEnemyPoint)
		{
			Label_GrandPrixEnemyPoint.text = point + "Pt";
		}
	}

	/// <summary>
	/// Stored in PlayerPrefs under a fixed key; reading it before any value has been stored gives
	/// 0.
	/// </summary>
	private static int LastGuildLeagueId
	{
		get { return PlayerPrefs.GetInt("LastGuildLeagueId", 0); }
		set { PlayerPrefs.SetInt("LastGuildLeagueId", value); }
	}
	
	protected override IEnumerator Init()
	{
		// Team info is reloaded first so that the teamId and UserTeamInfo checks below use the
		// server's current state; errors there are ignored, so the checks see whatever data is
		// already stored.
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
		var myTeamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		var teamInfo = masterDataManager.Instance.UserTeamInfo;
		// A teamId of 0 or a missing team info ends the dialog here: InitFailed is called and
		// Callback, if set, lets the caller continue.
		if (myTeamId == 0 || teamInfo == null)
		{
			InitFailed();
			if(Callback != null)
			{
				Callback();
			}
			yield break;
		}
		
		// The detail is read back from masterDataManager after the request, not from the callback,
		// so a failed request shows up as a null detail here.
		yield return RsUtil.StartCoroutineSafe(this, ApiAccessForHistoryDetail());
		uGuildbattleHistoryDetail detail = masterDataManager.Instance.UserGuildbattleHistoryDetail;
		if (detail == null || detail.MyTeamResult == null || detail.VsTeamResult == null)
		{
			InitFailed();
			yield break;
		}
		
		yield return RsUtil.StartCoroutineSafe(this, RefreshCommon());
		
		m_leagueData = null;
		if(masterDataManager.Instance.UserTeamInfo != null)
		{
			m_leagueData = masterDataManager.Instance.UserTeamInfo.leagueData;
		}

		// Both toggles are hidden until co_ShowAnim turns them on after the fade-in.
		if(Toggle_WinLose != null)
		{
			Toggle_WinLose.gameObject.SetActive(false);
		}

		if(Toggle_Avatars != null)
		{
			Toggle_Avatars.gameObject.SetActive(false);
		}
		
		canvas.CanvasIn();

		yield break;
	}

	IEnumerator ApiAccessForHistoryDetail()
	{
		// Four requests are sent in one Access call; only the typed success callback for the
		// history detail is handled, and the other responses are left to the agent.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		{
			var request = new APIRequestGuildBattleHistoryDetail();
			request.guildbattleId = GuildBattleId;
			requestList.Add(request);
		}
		{
			var request = new APIRequestUserFirstAction();
			request.actionType = APIRequestUserFirstAction.ActionType.GVG_INFO;
			requestList.Add(request);
		}
		{
			requestList.Add(new APIRequestTeamNotification());
		}
		{
			var request = new APIRequestTeamMissionList();
			request.categoryId = APIRequestTeamMissionList.CategoryId.GVG;
			requestList.Add(request);
		}
		yield return APIAgent.Instance.Access<uGuildbattleHistoryDetail>(
			requestList,
			(uGuildbattleHistoryDetail res) =>
			{
				// The error callback is empty, so a failure leaves GuildBattleId unchanged and
				// Init relies on its null-detail check.
				GuildBattleId = res.MyTeamResult.guildbattleId;
			},
			(APIError e) =>
			{
			}
		);
	}

	IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		{
			requestList.Add(new APIRequestTeamInfo());
		}
		{
			requestList.Add(new APIRequestUserStatus());
		}
		// Both callbacks are empty; the results are used only through masterDataManager.
		yield return APIAgent.Instance.AccessHidden<uTeamInfo>(
			requestList,
			(uTeamInfo res) =>
			{
			},
			(APIError e) =>
			{
			}
		);
	}

	bool IsGrandPrixResult(uGuildbattleHistoryDetail detail)
	{
		return detail.eventType == uGuildbattleHistoryDetail.EVENT_TYPE.GRAND_PRIX;
	}
	
	IEnumerator RefreshCommon()
	{
		var detail = masterDataManager.Instance.UserGuildbattleHistoryDetail;
		uGuildbattleTeamResult myTeamResult = detail.MyTeamResult;
		uGuildbattleTeamResult vsTeamResult = detail.VsTeamResult;
		
		// The result enum minus one picks the toggle state, so an eResult of 1 selects index 0 on
		// both toggles.
		Toggle_WinLose.indexValue = (int)myTeamResult.guildbattleResult-1;
		Toggle_Avatars.indexValue = (int)myTeamResult.guildbattleResult-1;

		//wait for use as spine data
		yield return null;

		// Only the avatar that matches the outcome is set up, and the opponent block below mirrors
		// it: a win shows the own avatar in full colour looping WIN_LP while the opponent is
		// greyed to 0.4 looping LOSE_LP, a loss swaps those, and a draw shows both idle at full
		// colour.
		if(myTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Win)
		{
			yield return Spine_MyAvatarWin.SetAvatarId(myTeamResult.userData.jobData.jobAvatarId);
			Spine_MyAvatarWin.color = new Color(1, 1, 1);
			Spine_MyAvatarWin.SetMotion( NGUIForSpine.MOTION.WIN_LP);
		}
		else if(myTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Lose)
		{
			yield return Spine_MyAvatarLose.SetAvatarId(myTeamResult.userData.jobData.jobAvatarId);
			Spine_MyAvatarLose.color = new Color(0.4f, 0.4f, 0.4f);
			Spine_MyAvatarLose.SetMotion( NGUIForSpine.MOTION.LOSE_LP);
		}
		else
		{
			yield return Spine_MyAvatarDraw.SetAvatarId(myTeamResult.userData.jobData.jobAvatarId);
			Spine_MyAvatarDraw.color = new Color(1, 1, 1);
			Spine_MyAvatarDraw.SetMotion( NGUIForSpine.MOTION.IDLE);
		}
		
		if(myTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Win)
		{
			// An opponent without jobData falls back to avatar id 1.
			yield return Spine_VsAvatarWin.SetAvatarId(vsTeamResult.userData.jobData == null ? 1 : vsTeamResult.userData.jobData.jobAvatarId);
			Spine_VsAvatarWin.color = new Color(0.4f, 0.4f, 0.4f);
			Spine_VsAvatarWin.SetMotion( NGUIForSpine.MOTION.LOSE_LP);
		}
		else if(myTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Lose)
		{
			yield return Spine_VsAvatarLose.SetAvatarId(vsTeamResult.userData.jobData == null ? 1 : vsTeamResult.userData.jobData.jobAvatarId);
			Spine_VsAvatarLose.color = new Color(1, 1, 1);
			Spine_VsAvatarLose.SetMotion( NGUIForSpine.MOTION.WIN_LP);
		}
		else
		{
			yield return Spine_VsAvatarDraw.SetAvatarId(vsTeamResult.userData.jobData == null ? 1 : vsTeamResult.userData.jobData.jobAvatarId);
			Spine_VsAvatarDraw.color = new Color(1, 1, 1);
			Spine_VsAvatarDraw.SetMotion( NGUIForSpine.MOTION.IDLE);
		}

		//battle rule
		if (Label_BattleMode)
		{
			Label_BattleMode.text = myTeamResult.guildbattleRule.GetAlias();
		}
		{
			// 終了日時
			if (Label_StartToEndTime)
			{
				// When the end seconds exceed 30 the end time moves forward one minute, so
				// 21:59:45 becomes 22:00:45 while 21:59:30 stays as it is; a string Parse cannot
				// read throws.
				var endDate = System.DateTime.Parse(myTeamResult.guildbattleEnd);
				if (endDate.Second > 30)
				{
					endDate = endDate.AddMinutes(1);
				}
				Label_StartToEndTime.text = UISupporter.GetDateStringFull(System.DateTime.Parse(myTeamResult.guildbattleStart)) + "〜" + UISupporter.GetDateStringOnlyTime(endDate);
			}
			//点数
			if (Label_MyTeamPoint)
			{
				// "#,0" groups thousands by the current culture, so 12345 shows as "12,345" with a
				// comma separator.
				Label_MyTeamPoint.text = myTeamResult.teamStatus.teamPoint.ToString("#,0");
			}
			if (Label_VsTeamPoint)
			{
				Label_VsTeamPoint.text = vsTeamResult.teamStatus.teamPoint.ToString("#,0");
			}
			if (Label_MyTeamChainNum)
			{
				Label_MyTeamChainNum.text = myTeamResult.teamStatus.chainNum.ToString("#,0");
			}
			if (Label_VsTeamChainNum)
			{
				Label_VsTeamChainNum.text = vsTeamResult.teamStatus.chainNum.ToString("#,0");
			}
			//オーバードライブ
			if (Label_MyTeamOverDrive)
			{
				Label_MyTeamOverDrive.text = myTeamResult.teamStatus.totalOverDriveCount.ToString("#,0");
			}
			if (Label_VsTeamOverDrive)
			{
				Label_VsTeamOverDrive.text = vsTeamResult.teamStatus.totalOverDriveCount.ToString("#,0");
			}
			//ギルド名
			if (Label_MyTeamGuildName)
			{
				Label_MyTeamGuildName.text = myTeamResult.TeamName;
			}
			if (Label_VsTeamGuildName)
			{
				Label_VsTeamGuildName.text = vsTeamResult.TeamName;
			}
			//ギルドランク
			if (Texture_MyTeamGRank)
			{
				// An unknown league id falls back to league 1's data; the icon loads
				// asynchronously and the texture is assigned only when the load callback runs.
				GuildbattleLeagueData leagueData = masterDataManager.Instance.GetGuildbattleLeagueData(myTeamResult.guildbattleLeagueId);
				if (leagueData == null)
				{
					leagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
				}
				RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(leagueData.GuildbattleLeagueId, x => Texture_MyTeamGRank.mainTexture = x);
			}
			if (Texture_VsTeamGRank)
			{
				GuildbattleLeagueData leagueData = masterDataManager.Instance.GetGuildbattleLeagueData(vsTeamResult.guildbattleLeagueId);
				if (leagueData == null)
				{
					leagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
				}
				RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(leagueData.GuildbattleLeagueId, x => Texture_VsTeamGRank.mainTexture = x);
			}
			//順位
			if (Label_MyTeamRanking)
			{
				// The rank shows only when it is positive and the league id is 5 or above;
				// otherwise the label is hidden.
				if (myTeamResult.rankingRank > 0 && myTeamResult.guildbattleLeagueId >= 5)
				{
					Label_MyTeamRanking.text = string.Format("{0:#,0}位", myTeamResult.rankingRank);
				}
				else
				{// ランキング対象外
					Label_MyTeamRanking.gameObject.SetActive(false);
				}
			}
			if (Label_VsTeamRanking)
			{
				if (vsTeamResult.rankingRank > 0 && vsTeamResult.guildbattleLeagueId >= 5)
				{
					Label_VsTeamRanking.text = string.Format("{0:#,0}位", vsTeamResult.rankingRank);
				}
				else
				{// ランキング対象外
					Label_VsTeamRanking.gameObject.SetActive(false);
				}
			}
			//GPの取得と減少
			if (Label_MyTeamGetGP)
			{
				// "+#;-#;+0" gives 15 as "+15", -7 as "-7" and 0 as "+0"; zero and gains are shown
				// in gold, losses in red-magenta.
				Label_MyTeamGetGP.text = myTeamResult.getRankingPoint.ToString("+#;-#;+0");
				if (myTeamResult.getRankingPoint >= 0)
				{
					Label_MyTeamGetGP.color = new Color(1, 0.8f, 0, 1);
				}
				else
				{
					Label_MyTeamGetGP.color = new Color(1, 0, 0.42352941176470588235294117647059f, 1);
				}
			}
			if (Label_VsTeamGetGP)
			{
				Label_VsTeamGetGP.text = vsTeamResult.getRankingPoint.ToString("+#;-#;+0");
				if (vsTeamResult.getRankingPoint >= 0)
				{
					Label_VsTeamGetGP.color = new Color(1, 0.8f, 0, 1);
				}
				else
				{
					Label_VsTeamGetGP.color = new Color(1, 0, 0.42352941176470588235294117647059f, 1);
				}
			}
			if (Obj_MyGetGPx2)
			{
				// Both x2 badges use the own team's rule, and each shows only when that rule is
				// POINT_x2 and that team won.
				Obj_MyGetGPx2.SetActive(myTeamResult.guildbattleRule == uGuildbattleData.GuildBattleRule.POINT_x2 && myTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Win);
			}
			if (Obj_VsGetGPx2)
			{
				Obj_VsGetGPx2.SetActive(myTeamResult.guildbattleRule == uGuildbattleData.GuildBattleRule.POINT_x2 && vsTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Win);
			}
			
			//グランプリ情報更新
			if (Widget_GrandPrixRoot)
			{
				//グランプリだったら表示する
				var isGrandPrix = IsGrandPrixResult(detail);
				// The root is hidden for other event types, so the point labels keep their
				// previous text.
				Widget_GrandPrixRoot.gameObject.SetActive(isGrandPrix);
				if (isGrandPrix)
				{
					SetGrandPrixOwnPoint(myTeamResult.teamStatus.eventPoint);
					SetGrandPrixEnemyPoint(vsTeamResult.teamStatus.eventPoint);
				}
			}
		}
		//mvp
		Parts_TotalMvp.SetData(detail.MyTeamResult.TotalMvp);
		Parts_AttackMvp.SetData(detail.MyTeamResult.AttackMvp);
		Parts_RevengeMvp.SetData(detail.MyTeamResult.RevengeMvp);
		Parts_SupportMvp.SetData(detail.MyTeamResult.SupportMvp);
		//rewards
		if (detail.rewardList == null || detail.rewardList.Count == 0)
		{
			if (Toggle_NoReward)
			{
				Toggle_NoReward.gameObject.SetActive(true);
				Toggle_NoReward.booleanValue = detail.JoinSelf;
			}
			if (Obj_PresentBox)
			{
				Obj_PresentBox.SetActive(false);
			}
			if (Obj_LetsGoMedalPark)
			{
				Obj_LetsGoMedalPark.SetActive(false);
			}
		}
		else
		{
			if (Toggle_NoReward)
			{
				Toggle_NoReward.gameObject.SetActive(false);
			}
			if (Obj_PresentBox)
			{
				Obj_PresentBox.SetActive(true);
			}
			if (Obj_LetsGoMedalPark)
			{
				Obj_LetsGoMedalPark.SetActive(true);
			}
			// Each reward becomes a new child of Table_Reward; only Win-type rewards in a won
			// WIN_REWARD_x2 battle are flagged as doubled.
			foreach (var reward in detail.rewardList)
			{
				UIPartsGVGTeamResultReward win_reward = RsGUIManager.CreateUI<UIPartsGVGTeamResultReward>("UIPartsGVGTeamResultReward", Table_Reward.gameObject);
				bool isTwiceValue = myTeamResult.guildbattleRule == uGuildbattleData.GuildBattleRule.WIN_REWARD_x2 && myTeamResult.guildbattleResult == uGuildbattleHistory.eResult.Win && reward.rewardType == uGuildbattleTeamResultReward.GvgRewardType.Win;
				win_reward.SetData(reward, isTwiceValue);
			}

			// The table is laid out again after all rewards are added, and only then is the scroll
			// view reset, so it measures the new content.
			Table_Reward.Reposition();
			Scroll_Reward.ResetPosition();
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// Started from OnShown rather than Init, so the reveal follows the dialog's own showing.
		RsUtil.StartCoroutineSafe(this, co_ShowAnim());
	}
	
	IEnumerator co_ShowAnim()
	{
		// The fade-in must finish before the toggles are turned on.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		
		var detail = masterDataManager.Instance.UserGuildbattleHistoryDetail;
		uGuildbattleTeamResult myTeamResult = detail.MyTeamResult;
		if (Toggle_WinLose)
		{
			Toggle_WinLose.gameObject.SetActive(true);
		}
		if (Toggle_Avatars)
		{
			Toggle_Avatars.gameObject.SetActive(true);
		}
		//wait for use as spine data
		yield return null;

		// The animation starts one frame after the toggles become active, which gives the Spine
		// objects a frame to take their data.
		anim.AnimationSequence();
	}
	
	/// <summary>
	/// Deletes a team notification, then shows the mission reward dialog for the matching mission,
	/// waiting for each step before it returns.
	/// </summary>
	IEnumerator SetGuildMissionClear(int _missionId, int _notificationId)
	{
		bool wait = true;

		// 告知情報を削除
		APIRequestTeamNotificationDelete request = new APIRequestTeamNotificationDelete();
		request.notificationId = _notificationId;
		// Both callbacks clear the flag, so the loop below ends whether the delete succeeds or
		// fails.
		APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(
		request,
		(res) =>
		{
			wait = false;
		},
		(e) =>
		{
			wait = false;
		});
		while (wait is true)
			yield return null;

		// はしご報酬情報があるかチェックする
		uTeamMissionInfoListData data;
		
		// Find returns null when no mission has this id, which ends the coroutine along with an
		// empty reward list.
		data = masterDataManager.Instance.TeamMissionInfoList.missionList.Find(x => x.teamMissionId == _missionId);
		if (data == null || data.rewardList == null || data.rewardList.Count == 0)
			yield break;

		// チーム副賞が報酬に含まれる場合はチーム副賞の演出を出す
		if (data.rewardList[0].rewardType == (int)uTeamMissionInfoListData.RewardType.TEAM_PLAYER_MEDAL)
			yield break;
		
		wait = true;

		// はしご、クラス情報の更新
		UIDialogGuildMissionReward dialog = RsGUIManager.ReqDialog<UIDialogGuildMissionReward>("UIDialogGuildMissionReward", false,
			(_result) =>
			{
				wait = false;
			});
		dialog.TeamMissionId = _missionId;
		dialog.InitFailedCallback = () =>
			{
				wait = false;
			};

		while (wait is true)
			yield return null;
	}

	public override void OnClick_BackButton()
	{
		// The back button runs co_FadeToOtherAnim rather than closing the dialog directly.
		RsUtil.StartCoroutineSafe(this, co_FadeToOtherAnim());
	}

	void OnClick_MyTeamDetail()
	{
		// Both detail buttons pass the same shared detail; only IsEnemy decides which team's side
		// is shown.
		var dialog = RsGUIManager.ReqDialog<UIDialogGVGTeamResultDetail>("Guild/UIDialogGVGTeamResultDetail");
		dialog.GvgResult = masterDataManager.Instance.UserGuildbattleHistoryDetail;
		dialog.IsEnemy = false;
	}
	
	void OnClick_VsTeamDetail()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogGVGTeamResultDetail>("Guild/UIDialogGVGTeamResultDetail");
		dialog.GvgResult = masterDataManager.Instance.UserGuildbattleHistoryDetail;
		dialog.IsEnemy = true;
	}

	void OnClick_Info()
	{
		// Grand prix results show the ADD_MESSAGE_16 note, and every other event type shows
		// ADD_MESSAGE_6.
		bool isGrandPrix = IsGrandPrixResult(masterDataManager.Instance.UserGuildbattleHistoryDetail);
		
		if (isGrandPrix)
		{
			UIDialogGuildNotes dialog = RsGUIManager.ReqDialog<UIDialogGuildNotes>("UIDialogGuildNotes");
			dialog.SetMessage(masterDataManager.Instance.GetSimpleMessageForKey("ADD_MESSAGE_16"));
		}
		else
		{
			UIDialogGuildNotes dialog = RsGUIManager.ReqDialog<UIDialogGuildNotes>("UIDialogGuildNotes");
			dialog.SetMessage(masterDataManager.Instance.GetSimpleMessageForKey("ADD_MESSAGE_6"));
		}
	}
	
	void OnClick_AttackLog()
	{
		UIDialogGVGLiveList dialog = RsGUIManager.ReqDialog<UIDialogGVGLiveList>("Guild/UIDialogGVGLiveList");
		// Gets the id as it stands after the response updated it in ApiAccessForHistoryDetail.
		dialog.GuildbattleId = GuildBattleId;
		dialog.TeamResult = masterDataManager.Instance.UserGuildbattleHistoryDetail;
	}
}
