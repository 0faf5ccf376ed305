/*
 * Drives the guild battle button on the my page. SetValue reduces the guild battle entry info and
 * the team info to one STATUS, shows it through two composite toggles and the guild name labels,
 * and arms the countdown timer for that status. SetValue runs on each GuildBattleManager change
 * callback, which is subscribed in Start and removed in OnDestroy, and again after the reload a
 * click starts. A click then routes to the battle screen, the guild top, a no-guild dialog or an
 * information dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsMypageGuildButton : MonoBehaviour {

	[SerializeField] private UICompositeToggle toggleButton;
	[SerializeField] private UICompositeToggle toggleMsg;

	[SerializeField] private List<UILabel> guildNameList;

	[SerializeField] private UIPartsCountDownTimer normalOpenTimer;
	[SerializeField] private UIPartsCountDownTimer normalReadyTimer;
	[SerializeField] private UIPartsCountDownTimer grandprixOpenTimer;
	[SerializeField] private UIPartsCountDownTimer grandprixReadyTimer;

	[Header("ギルバトイベント差替用")]
	[SerializeField]private UITexture Texture_EventReady;
	[SerializeField]private UITexture Texture_EventOpenBg;
	[SerializeField]private UITexture Texture_EventOpenFront;
	[SerializeField]private UITexture Texture_EventFin;

	/// <summary>
	/// Each member's int value is used directly as indexValue of both toggles, so member order must
	/// match the toggle states; inserting or reordering a member shifts every later state.
	/// </summary>
	private enum STATUS {
		UNOPEN,
		FREE,
		NO_ENTRY,
		NORMAL_READY,
		NORMAL_OPEN,
		NORMAL_FINISHED,
		GRANDPRIX_READY,
		GRANDPRIX_OPEN,
		GRANDPRIX_FINISHED,
	}

	private STATUS status;

	private UIPartsPocoSystem m_PocoSystem;

	public void Start()
	{
		m_PocoSystem = GetComponentInParent<UIPartsPocoSystem>();

		GuildBattleManager.Instance.OnChangeCallback += SetValue;
	}

	private void OnDestroy()
	{
		if (GuildBattleManager.Instance != null)
		{
			GuildBattleManager.Instance.OnChangeCallback -= SetValue;
		}
	}

	/// <summary>
	/// Only the four timed states have a timer; every other state returns null, so SetValue arms
	/// nothing for them.
	/// </summary>
	private UIPartsCountDownTimer GetTimer(STATUS status)
	{
		switch (status) {
		case STATUS.NORMAL_OPEN:
			return normalOpenTimer;

		case STATUS.NORMAL_READY:
			return normalReadyTimer;

		case STATUS.GRANDPRIX_OPEN:
			return grandprixOpenTimer;

		case STATUS.GRANDPRIX_READY:
			return grandprixReadyTimer;

		default:
			break;
		}

		return null;
	}

	/// <summary>
	/// Checks run in order: an unopened battle wins over everything, then a missing team or teamId
	/// 0 gives FREE, then NO_ENTRY, and only then the grand prix or normal phase decides.
	/// </summary>
	private STATUS GetStatus(uGuildbattleEntryInfo info)
	{
		// ギルバト未開催は「未開催状態」表記
		if (info.GuildbattleStatus == (uGuildbattleEntryInfo.GB_STATUS.UNOPEN))
		{
			return STATUS.UNOPEN;
		}

		// 無所属
		if (masterDataManager.Instance.UserTeamInfoSimple == null)
		{
			return STATUS.FREE;
		}
		if (masterDataManager.Instance.UserTeamInfoSimple.teamData == null)
		{
			return STATUS.FREE;
		}
		if (masterDataManager.Instance.UserTeamInfoSimple.teamData.teamId == 0)
		{
			return STATUS.FREE;
		}

		uGuildbattleEntryInfo.GB_SEQUENCE sequence = info.GbSequence;
		if (sequence == (uGuildbattleEntryInfo.GB_SEQUENCE.NO_ENTRY))
		{
			return STATUS.NO_ENTRY;
		}

		if (info.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
		{
			switch(sequence)
			{
			case uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS:
				return STATUS.GRANDPRIX_OPEN;
			case uGuildbattleEntryInfo.GB_SEQUENCE.TODAY_END:
				return STATUS.GRANDPRIX_FINISHED;
			default:
				return STATUS.GRANDPRIX_READY;
			}
		}
		else
		{
			switch(sequence)
			{
			case uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS:
				return STATUS.NORMAL_OPEN;
			// After a normal battle, a known scheduled start means another battle is set, so the
			// button goes back to ready; otherwise it shows finished.
			case uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_BATTLE:
				if (info.IsScheduledBattleStartTime)
				{
					return STATUS.NORMAL_READY;
				}
				return STATUS.NORMAL_FINISHED;
			case uGuildbattleEntryInfo.GB_SEQUENCE.TODAY_END:
				return STATUS.NORMAL_FINISHED;
			default:
				return STATUS.NORMAL_READY;
			}
		}
	}

	private void SetGuildName(string name)
	{
		foreach(UILabel label in guildNameList)
		{
			label.text = name;
		}
	}

	public void SetValue()
	{
		uGuildbattleEntryInfo info = masterDataManager.Instance.UserGuildbattleEntryInfo;
		STATUS status = GetStatus(info);

		toggleButton.indexValue = (int)status;
		toggleMsg.indexValue = (int)status;

		uTeamInfoSimple teamInfo = masterDataManager.Instance.UserTeamInfoSimple;
		string guildName = string.Empty;
		// The name needs only teamData, so a team with teamId 0 still shows its teamName here
		// while GetStatus treats it as FREE.
		if (teamInfo == null ||
		   teamInfo.teamData == null)
		{
			guildName = "無所属";
		}
		else
		{
			guildName = teamInfo.teamData.teamName;
		}
		SetGuildName(guildName);

		LogHelper.Log("drararen_log @@@@@ UIPartsMypageGuildButton - status : " + status);
		LogHelper.Log("drararen_log @@@@@ UIPartsMypageGuildButton - GbSequence : " + info.GbSequence);

		// ギルドバトルの希望時間を取得
		int hopeEntryTimeFirst = 0;
		// Only the first two hope entries are read; a null list or a missing entry leaves 0, and a
		// second value of 0 is required for the scenario check below.
		int hopeEntryTimeSecond = 0;
		if (teamInfo != null)
		{
			if (teamInfo.battleHopeEntryList != null)
			{
				if (teamInfo.battleHopeEntryList.Count > 0)
				{
					hopeEntryTimeFirst = teamInfo.battleHopeEntryList[0].hopeStartTime;
				}
				if (teamInfo.battleHopeEntryList.Count > 1)
				{
					hopeEntryTimeSecond = teamInfo.battleHopeEntryList[1].hopeStartTime;
				}
			}
		}

		// 決定済みのシナリオが存在するか
		DateTime maxTime = DateTime.Now;
		// maxTime starts at now, so it ends as the latest StartTime later than now, or stays at
		// now for an empty list; in that case the 30 minute check fails.
		List<GuildbattleTimeData> timeListFirst = masterDataManager.Instance.GetGuildbattleTimeList(true);
		foreach (GuildbattleTimeData timeData in timeListFirst)
		{
			DateTime emTime = DateTime.Parse(timeData.StartTime);
			if (maxTime < emTime)
			{
				maxTime = emTime;
			}
		}
		// 決定済みのシナリオあり
		bool isExistScenario = false;
		// True only with no second hope time and a latest start at least 30 minutes ahead: now
		// 12:00 and latest 12:45 gives 45 minutes and true; latest 12:20 gives 20 and false.
		if (hopeEntryTimeSecond == 0)
		{
			TimeSpan ts = maxTime - DateTime.Now;
			if (ts.TotalMinutes >= 30)
			{
				isExistScenario = true;
			}
		}

		uGuildbattleData data = info.guildbattleData;
		// The timer is picked from the status before any override below; if the status later
		// becomes NO_ENTRY or NORMAL_FINISHED, this ready timer is simply left unarmed.
		UIPartsCountDownTimer timer = GetTimer(status);
		if (timer != null)
		{
			bool isActivate = false;
			DateTime nextTime = new DateTime();

			switch(status)
			{
			case STATUS.NORMAL_OPEN:
			case STATUS.GRANDPRIX_OPEN:
				nextTime = data.BattleEndTime;
				isActivate = true;
				break;

			case STATUS.NORMAL_READY:
			case STATUS.GRANDPRIX_READY:
				// Ready states pick their target by sequence: after matching counts to the decided
				// battle start; a scheduled start or during matching counts to the scheduled
				// start; before matching never arms a timer.
				if (info.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
				{
					nextTime = data.BattleStartTime;
					isActivate = true;
				}
				else if (info.IsScheduledBattleStartTime)
				{
					nextTime = info.ScheduledBattleStartTime;
					isActivate = true;
				}
				else if (info.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.BEFORE_MATCHING)
				{
					DateTime userTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
					if (isExistScenario)
					{
						// 未参加
						status = STATUS.NO_ENTRY;
						toggleButton.indexValue = (int)status;
						toggleMsg.indexValue = (int)status;
					}
					else if (info.ScheduledBattleStartTime.Hour < userTime.Hour || userTime.Hour < 5)
					{
						// 参加終了
						status = STATUS.NORMAL_FINISHED;
						// Reached when the scheduled hour is earlier than the user clock hour or
						// the clock is before 5, minutes ignored: scheduled 21:00 with user time
						// 22:10 gives 21 < 22, and 03:00 gives 3 < 5. This also applies in the
						// grand prix ready state.
						toggleButton.indexValue = (int)status;
						toggleMsg.indexValue = (int)status;
					}
				}
				else if (info.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING)
				{
					nextTime = info.ScheduledBattleStartTime;
					isActivate = true;
				}
				break;

			default:
				break;
			}
			
			if (isActivate)
			{
				timer.CountdownFinishCallback = OnFinishTimer;
				timer.SetEndTime(nextTime);
			}
		}

		//イベント用の差し替え処理
		if(status == STATUS.GRANDPRIX_READY && Texture_EventReady)
		{
			// Texture swaps use the final status and run only when the slot is assigned; each load
			// sets the material in its callback, so the material may change after SetValue
			// returns.
			RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.HomeGuildbtnReady(),
			                                                              (mat) =>{ Texture_EventReady.material = mat; });
		}
		if(status == STATUS.GRANDPRIX_OPEN)
		{
			if(Texture_EventOpenBg)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.HomeGuildbtnOpenBg(),
				                                                              (mat) =>{ Texture_EventOpenBg.material = mat; });
			}
			if(Texture_EventOpenFront)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.HomeGuildbtnOpenFront(),
				                                                              (mat) =>{ Texture_EventOpenFront.material = mat; });
			}
		}
		if(status == STATUS.GRANDPRIX_FINISHED && Texture_EventFin)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.HomeGuildbtnReady(),
			                                                              (mat) =>{ Texture_EventFin.material = mat; });
		}

		this.status = status;
	}

	/// <summary>
	/// カウントダウン終了時のコールバック
	/// </summary>
	private void OnFinishTimer()
	{
		GuildBattleManager.Instance.UpdateForce();
	}
	
	/// <summary>
	/// Sends team info and user status requests together in one hidden call; both callbacks are
	/// empty, so the coroutine only waits and ignores success or error.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> apilist = new List<APIRequestBase> ();
		apilist.Add (new APIRequestTeamInfo ());
		apilist.Add (new APIRequestUserStatus ());

		yield return APIAgent.Instance.AccessHidden<uTeamInfo> (apilist, (res) => {}, (e) => {});

	}
	// ギルドボタン押下時処理
	private void OnClick_GuildButton() {
		RsUtil.StartCoroutineSafe (this, co_GiuldSet ());
	}
	
	/// <summary>
	/// After the refresh, on the my page screen a missing UserTeamInfo or teamData sets the header
	/// to depth 5 and opens the no-guild dialog, whose go-to action is ReqScreenGuild. Otherwise it
	/// routes directly.
	/// </summary>
	private IEnumerator co_GiuldSet(){
		yield return RsUtil.StartCoroutineSafe(this, co_CheckTeamData());
		// 情報最新化は行わずここでは無所属判定として扱う
		if(RsGUIManager.currentScreen2 is UIScreenMyPage){
			if(masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null){
				AdjustHeaderDepth();
				UIDialogMypageNoGuildData gd = RsGUIManager.ReqDialog("Guild/UIDialogMypageNoGuildData") as UIDialogMypageNoGuildData;
				gd.SetGotoGuildAction(ReqScreenGuild);
				yield break;
			}
		}
		ReqScreenGuild();
	}
	
	private IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		SetValue();

		yield return null;

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
	
	/// <summary>
	/// Priority: an open battle goes to the battle screen, else a team goes to the guild top, else
	/// the guild information dialog opens.
	/// </summary>
	private void ReqScreenGuild(){
		if(masterDataManager.Instance.UserGuildbattleEntryInfo != null &&
		   masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null &&
		   masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen)
		{
			UIScreenGuildBattle.ReqScreenThis();
		}else if(masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
		{
			RsGUIManager.ReqScreen("Guild/UIScreenGuildTop");
		}
		else
		{
			RsGUIManager.ReqDialog("Guild/UIDialogGuildInformationTop");
		}
	}
	
	
	//------------------Header depth Adjust-------------------
	public void AdjustHeaderDepth(bool faceTop = false){
		// The header is found by the object name UIFaceHeader; if it is absent or has no UIPanel,
		// nothing changes. faceTop gives depth 18, otherwise 5.
		var header= GameObject.Find("UIFaceHeader");
		if(header != null)
		{
			UIPanel hpanel = header.gameObject.GetComponent<UIPanel>();
			if(hpanel != null)
			{
				if(faceTop)
				{
					hpanel.depth = 18;
				}else{
					hpanel.depth = 5;
				}
			}
		}
	}
}
