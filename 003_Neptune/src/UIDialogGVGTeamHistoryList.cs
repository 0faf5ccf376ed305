/*
 * Shows a team's guild-battle or grand-prix battle history as a scrolling table inside a dialog.
 * Init waits until IsSetOther is true (SetOtherGuild sets it), picks one of two table views by
 * IsGrandPrix, then ApiAccessForHistoryHistory requests the data and hands off to InitializeList,
 * which fills ListForTableView and rebuilds the table. The table then pulls its rows through
 * NumberOfCell, CellForRowAtIndexPath and CellRemove, which reuse pooled item objects. Picking a
 * schedule or a tab reruns the same fetch or build path. The fetch writes
 * masterDataManager.guildWork.GuildbattleHistoryList and the list build reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIDialogGVGTeamHistoryList : UIDialog, UITableViewListener
{
	/// <summary>
	/// Table that every listener callback uses, taken in Init from TableView_GrandPrix or
	/// TableView_GuildBattle; it must be set before the first Rebuild.
	/// </summary>
	UITableViewWrapper TableView = null;
	/// <summary>
	/// Rows shown by the table; null makes NumberOfCell report zero cells.
	/// </summary>
	List<uGuildbattleHistory> ListForTableView = null;

	[SerializeField]
	UICustomPopupList Custom_ScheduleList = null;
	[SerializeField]
	UILabel Label_SelectedSchedule = null;
	[SerializeField]
	UILabel Label_TermWinLose = null;
	[SerializeField]
	UILabel Label_NoData = null;
	[SerializeField]
	UILabel Label_NoAttend = null;

	[SerializeField]
	UILabel Label_TeamName = null;
	[SerializeField]
	UILabel Label_LeagueName = null;
	[SerializeField]
	UITexture Texture_League = null;
	[SerializeField]
	UILabel Label_guildName = null;
	string OtherGuildName = null;

	[SerializeField, Header("トグル")]
	UICompositeToggle Toggle_BattleTypeTab = null;
	[SerializeField]
	UICompositeToggle Toggle_BattleTypeDisp = null;

	[SerializeField, Header("ギルドバトル")]
	UITableViewWrapper TableView_GuildBattle = null;
	[SerializeField]
	UILabel Label_TotalScoreTitle = null;
	[SerializeField]
	UILabel Label_TotalScore = null;
	[SerializeField]
	UITable Table_GuildBattle = null;
	[SerializeField]
	UIScrollView ScrollView_GuildBattle = null;

	[SerializeField]
	GameObject Go_Btn_Sort = null;

	[SerializeField, Header("グランプリカップ")]
	UITableViewWrapper TableView_GrandPrix = null;
	[SerializeField]
	UIScrollView ScrollView_GrandPrix = null;
	[SerializeField]
	UILabel Label_GrandPrixTotalMedal = null;
	[SerializeField]
	UILabel Label_GrandPrixWinPt = null;

	[SerializeField, Header("キャンバスアニメーション")]
	UICanvasWidgetBase canvas = null;
	[SerializeField]
	UICanvasWidgetBase canvas2 = null;
	[SerializeField]
	UICanvasWidgetBase canvas3 = null;

	[SerializeField, Header("ギルバトイベント差替用")]
	UITexture Texture_Header = null;
	[SerializeField]
	UISprite Sprite_HeaderPanel = null;

	[HideInInspector]
	public int guildbattleScheduleId = 0;
	[HideInInspector]
	public System.Action EndShowCallback = null;
	public System.Action Callback = null;

	/// <summary>
	/// Init polls this every frame and goes no further until it is true.
	/// </summary>
	public bool IsSetOther = false;
	bool is_other_guild = false;
	int other_guild_id = 0;

	[HideInInspector]
	public bool IsGrandPrix = false;
	public int GrandprixEventId { get; set;}
	public int GrandprixEventType { get; set;}

	/// <summary>
	/// Set only after the first fetch and list build finish, so OnChange_SelectedSchedule does
	/// nothing before then.
	/// </summary>
	bool Initialized = false;
	/// <summary>
	/// Only GUILD has code in InitializeList and CellForRowAtIndexPath; any other value builds no
	/// list and leaves cells unconfigured.
	/// </summary>
	private enum TabType
	{
		GUILD = 0,
		SELECTION,
		SUBJUGATION,
	}
	TabType currentTabType = TabType.GUILD;
	APIResponseGrandPrixInfo GrandPrixInfo;

	protected override IEnumerator Init()
	{
		while (!IsSetOther)
		{
			yield return null;
		}

		if (IsGrandPrix)
		{
			if (Toggle_BattleTypeDisp != null)
			{
				Toggle_BattleTypeDisp.indexValue = 1;
			}
			TableView = TableView_GrandPrix;
		}
		else
		{
			TableView = TableView_GuildBattle;
		}
		// Must come before the fetch, because the fetch ends in a Rebuild that calls back into
		// this listener.
		TableView.Listener = this;

		if (Go_Btn_Sort != null)
		{
			Go_Btn_Sort.SetActive(false);
		}

		// Waits for both the fetch and the list build, so the header and canvases appear only once
		// the data is in place.
		yield return RsUtil.StartCoroutineSafe(this, ApiAccessForHistoryHistory());
		Initialized = true;

		// The header texture and panel colour are replaced only when a positive event id is set;
		// the material arrives asynchronously.
		if ( GrandprixEventId > 0 ) {
			if ( Texture_Header ) {
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.GvgHistoryHeader((int)this.GrandprixEventType), x=>Texture_Header.material = x);
			}
			if ( Sprite_HeaderPanel ) {
				Sprite_HeaderPanel.color = GVGEventResources.GvgHistoryPanelColor((int)this.GrandprixEventType);
			}
		}

		canvas.CanvasIn();
		canvas2.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, co_ShowAnim());
	}

	/// <summary>
	/// Both fades start together but only canvas2's is awaited; the callback is cleared after one
	/// call so it fires at most once.
	/// </summary>
	IEnumerator co_ShowAnim()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());

		if (EndShowCallback != null)
		{
			EndShowCallback();
			EndShowCallback = null;
		}
	}

	/// <summary>
	/// A false is_mine turns on other-guild mode, which adds teamId to GvG requests and disables
	/// the detail and guild buttons; team_name is only logged.
	/// </summary>
	public void SetOtherGuild(bool is_mine, int guild_id, string team_name)
	{
		LogHelper.Log("dev_log >>>>> is_mine : " + is_mine);
		LogHelper.Log("dev_log >>>>> guild_id : " + guild_id);
		LogHelper.Log("dev_log >>>>> team_name : " + team_name);

		is_other_guild = !is_mine;
		other_guild_id = guild_id;
		IsSetOther = true;
	}

	public void RefreshApi()
	{
		RsUtil.StartCoroutineSafe(this, ApiAccessForHistoryHistory());
	}

	/// <summary>
	/// Returns early when the cached history, its schedule list, or that list's entries are
	/// missing. Otherwise it adds one popup entry per schedule in list order and shows the first
	/// schedule's range in the label.
	/// </summary>
	void RefreshOnce()
	{
		uGuildbattleHistoryList temp = masterDataManager.Instance.UserGuildbattleHistoryList;
		if (temp == null)
		{
			return;
		}

		if (temp.scheduleList == null)
		{
			return;
		}
		if (temp.scheduleList.Count == 0)
		{
			return;
		}

		if (Custom_ScheduleList)
		{
			foreach (uGuildbattleTeamHistorySchedule elm in temp.scheduleList)
			{
				// Entries keep scheduleList order, so popup index n matches scheduleList[n], the
				// index that OnChange_SelectedSchedule passes to the fetch.
				string period = UISupporter.GetDateString(System.DateTime.Parse(elm.startTime)) + "〜" + UISupporter.GetDateStringNoYear(System.DateTime.Parse(elm.endTime));
				Custom_ScheduleList.AddItem(period);
			}
			Custom_ScheduleList.valueIndex = 0;
		}
		if (Label_SelectedSchedule)
		{
			uGuildbattleTeamHistorySchedule select = temp.scheduleList[0];
			Label_SelectedSchedule.text = "[ffd800]" + UISupporter.GetDateString(System.DateTime.Parse(select.startTime))
				+ "[-]〜[ffd800]" + UISupporter.GetDateString(System.DateTime.Parse(select.endTime)) + "[-]";
		}

		if (masterDataManager.Instance.UserTeamInfo.leagueData != null)
		{
			// A league id of 0 is written back as 1 in the shared team info before the league data
			// and icon are looked up.
			if (masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId == 0)
			{
				masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId = 1;
			}
			GuildbattleLeagueData guildbattleLeague = masterDataManager.Instance.GetGuildbattleLeagueData(masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId);
			if (Texture_League != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId, x => Texture_League.mainTexture = x);
			}
		}
		else
		{
			// With no league data, the rookie league name is shown and the rank-1 icon is loaded.
			Label_LeagueName.text = "ルーキー" + masterDataManager.Instance.MessageForKey("LEAGUE");
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(1, x => Texture_League.mainTexture = x);
		}
	}

	/// <summary>
	/// Schedule choice, first rule that applies: an index of -1 or more looks up the cached
	/// schedule list. For example, index 2 with three schedules sends
	/// scheduleList[2].guildbattleScheduleId, while an index past the end sends none. The default
	/// -1 falls back to a nonzero guildbattleScheduleId, or else sends no scheduleId.
	/// </summary>
	IEnumerator ApiAccessForHistoryHistory(int index=-1)
	{
		if ( !IsGrandPrix ) {
			// GvG
			APIRequestGuildBattleHistoryList request = new APIRequestGuildBattleHistoryList();
			request.status = 0;

			if (index > -1)
			{
				uGuildbattleHistoryList _historyList = masterDataManager.Instance.UserGuildbattleHistoryList;
				if (_historyList != null
					&& _historyList.scheduleList.Count > index)
				{
					request.scheduleId = _historyList.scheduleList[index].guildbattleScheduleId;
				}
			}
			else if (guildbattleScheduleId != 0)
			{
				request.scheduleId = guildbattleScheduleId;
			}

			if (is_other_guild)
			{
				request.teamId = other_guild_id;
				LogHelper.Log("dev_log >>>>> other_guild_id : " + other_guild_id);
			}

			// The error handler is empty; the list build below reads whatever
			// guildWork.GuildbattleHistoryList holds at that point.
			yield return APIAgent.Instance.Access(request, (uGuildbattleHistoryList res) =>
			{
				masterDataManager.guildWork.GuildbattleHistoryList = res;
			}, (e)=>{});
		} else {
			// GrandPrix
			var requestList = new List<APIRequestBase>();
			{
				APIRequestGrandPrixInfo request = new APIRequestGrandPrixInfo();
				request.teamId = 0;
				request.scheduleId = guildbattleScheduleId;
				requestList.Add(request);
			}
			{
				APIRequestGrandPrixBattleHistoryList request = new APIRequestGrandPrixBattleHistoryList();
				request.grandprixEventId = GrandprixEventId;
				requestList.Add(request);
			}
			// Both requests are sent in one batch and the callback takes the info response. The
			// history list is copied from UserGuildbattleHistoryList, not from this response.
			yield return APIAgent.Instance.Access(requestList, (APIResponseGrandPrixInfo res)=>{
				GrandPrixInfo = res;
				masterDataManager.guildWork.GuildbattleHistoryList = masterDataManager.Instance.UserGuildbattleHistoryList;
			}, (e)=>{});
		}

		yield return RsUtil.StartCoroutineSafe(this, InitializeList());
	}

	IEnumerator InitializeList()
	{
		List<UIWidget> widgetList = new List<UIWidget>();

		// Clears the previous animation targets and waits a frame before the new list is built.
		canvas2.ClearTargetList();
		yield return null;

		switch (currentTabType)
		{
			case TabType.GUILD:
				{
					uGuildbattleHistoryList _historyList = masterDataManager.guildWork.GuildbattleHistoryList;

					// Stays 0 when any level of the team data is missing; -1 is checked before the
					// history, so it overrides the no-data case.
					int _rankNum = 0;
					if (masterDataManager.Instance.UserTeamInfo != null
						&& masterDataManager.Instance.UserTeamInfo.guildbattleData != null
						&& masterDataManager.Instance.UserTeamInfo.guildbattleData.teamStatus != null)
					{
						_rankNum = masterDataManager.Instance.UserTeamInfo.guildbattleData.teamStatus.rankNum;
					}

					if (Label_TotalScore != null && _historyList != null)
					{
						// For example, win 5, lose 2, draw 0 gives "5勝 2敗"; with draw 1 it becomes
						// "5勝 2敗 1分".
						string _winLose = string.Format("{0}勝 {1}敗", _historyList.win, _historyList.lose);
						if (_historyList.draw > 0)
						{
							_winLose += string.Format(" {0}分", _historyList.draw);
						}
						Label_TotalScore.text = _winLose;
					}

					if (Label_TotalScoreTitle)
					{
						if (guildbattleScheduleId > 0)
						{
							Label_TotalScoreTitle.text = "期間戦績";
						}
						else
						{
							Label_TotalScoreTitle.text = "総合戦績";
						}
					}

					if ( this.IsGrandPrix ) {
						if ( this.Label_GrandPrixTotalMedal != null ) {
							// "{0:#,0}" adds thousands separators: 12345 shows as "12,345".
							Label_GrandPrixTotalMedal.text = string.Format("{0:#,0}", this.GrandPrixInfo.teamPoint);
						}
						if ( this.Label_GrandPrixWinPt != null ) {
							Label_GrandPrixWinPt.text = string.Format("{0:#,0}", this.GrandPrixInfo.teamEventPoint);
						}
					}

					if (_rankNum == -1)
					{
						// 参加なし
						Label_NoAttend.gameObject.SetActive(true);
					}
					else if (_historyList == null || _historyList.historyList.Count == 0)
					{
						// 勝負履歴なし
						Label_NoData.gameObject.SetActive(true);
						ListForTableView = null;
						yield return TableView.Rebuild();
					}
					else
					{
						Label_NoData.gameObject.SetActive(false);

						ListForTableView = _historyList.historyList;
						yield return TableView.Rebuild();
						// Only the first five row widgets become fade targets for canvas2; with
						// eight rows, rows 6 to 8 appear without that animation.
						int _count = 0;
						foreach (var elm in TableView.GetWidgetList())
						{
							if (_count < 5)
							{
								widgetList.Add(elm);
								_count++;
							}
							else { break; }
						}
						// Asks the UITable to lay out the rebuilt rows again.
						Table_GuildBattle.repositionNow = true;
					}

					// Waits one frame before registering fade targets and resetting the scroll
					// position of the active scroll view.
					yield return null;
					canvas2.AddTargetList(0, widgetList);
					if ( IsGrandPrix ) {
						ScrollView_GrandPrix.ResetPosition();
					} else {
						ScrollView_GuildBattle.ResetPosition();
					}
				}
				break;
		}

		yield return null;
	}

	/// <summary>
	/// BattleNum is the 1-based row number. Pooled items keep their old click delegates, so these
	/// are cleared before the new one is added; otherwise one click could open several result
	/// dialogs.
	/// </summary>
	void SetupItemForGvg(UIPartsGVGTeamHistoryItem item, uGuildbattleHistory data, int index)
	{
		item.IsSelection = false;

		item.IsGrandPrix = this.IsGrandPrix;
		item.BattleNum = index + 1;

		item.GuildbattleHistoryData = data;
		if (is_other_guild)
		{
			item.TeamId = other_guild_id;
		}

		item.SetView();
		item.Btn_ToBattleDetail.CallbackOnClick.Clear();
		EventDelegate.Add(item.Btn_ToBattleDetail.CallbackOnClick, new EventDelegate(this, "OnClick_DetailButton", data.guildbattleId));
	}

	/// <summary>
	/// True while co_ResetParts runs; OnClick_ChangeTab ignores clicks until it goes back to false.
	/// </summary>
	bool m_isChangeList = false;
	/// <summary>
	/// Fades both canvases out, waiting on canvas2, sets the display toggle to the new tab index
	/// and rebuilds the list. It then brings both canvases back in and clears m_isChangeList at the
	/// very end.
	/// </summary>
	IEnumerator co_ResetParts()
	{
		canvas3.CanvasOut();
		canvas2.CanvasOut();
		yield return null;

		RsUtil.StartCoroutineSafe(this, canvas3.FadeOut(false));
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeOut(false));

		if (currentTabType == TabType.GUILD && Go_Btn_Sort != null)
		{
			Go_Btn_Sort.SetActive(false);
		}

		yield return null;

		Toggle_BattleTypeDisp.indexValue = (int)currentTabType;

		canvas3.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, InitializeList());
		canvas2.CanvasIn();
		yield return null;

		RsUtil.StartCoroutineSafe(this, canvas3.FadeIn());
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		m_isChangeList = false;
	}

	void OnChange_SelectedSchedule()
	{
		if (!Initialized)
		{
			return;
		}

		// The popup index is handed to the fetch, which maps it to a schedule id through the
		// cached schedule list.
		RsUtil.StartCoroutineSafe(this, ApiAccessForHistoryHistory(Custom_ScheduleList.valueIndex));
	}

	public override void OnClick_BackButton()
	{
		// The base back handling runs before the optional caller callback.
		base.OnClick_BackButton();

		if (Callback != null)
		{
			Callback();
		}
	}

	void OnClick_DetailButton(int _guildBattleId)
	{
		// Battle details open only for the player's own team.
		if (is_other_guild)
		{
			return;
		}
		UIDialogGVGTeamResult dialog = RsGUIManager.ReqDialog<UIDialogGVGTeamResult>("Guild/UIDialogGVGTeamResult");
		dialog.GuildBattleId = _guildBattleId;
		dialog.IsFromHistory = true;
	}

	void OnClick_GuildButton(int _teamId)
	{
		if (is_other_guild)
		{
			return;
		}
		// Sets guildWork.IsVisitLeave before requesting the guild profile dialog for the clicked
		// team.
		masterDataManager.guildWork.IsVisitLeave = true;
		UIDialogGuildProfile dialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile");
		dialog.TeamId = _teamId;
	}

	public void OnClick_ChangeTab(int tabId)
	{
		if (m_isChangeList)
		{
			return;
		}
		// Clicking the current tab does nothing; a new tab updates the tab toggle and starts the
		// reset sequence.
		if ((int)currentTabType != tabId)
		{
			currentTabType = (TabType)tabId;
			Toggle_BattleTypeTab.indexValue = tabId;
			m_isChangeList = true;
			RsUtil.StartCoroutineSafe(this, co_ResetParts());
		}
	}

	void OnClick_ButtonPeriod()
	{
		UIDialogGVGDayList dialog = RsGUIManager.ReqDialog<UIDialogGVGDayList>("Guild/UIDialogGVGDayList");
		// Gives the day-list dialog a reference to this dialog through teamHistory.
		dialog.teamHistory = this;
	}

	void OnClick_ButtonNotes()
	{
		UIDialogGuildRankingNotes dialog = RsGUIManager.ReqDialog<UIDialogGuildRankingNotes>("Guild/UIDialogGuildRankingNotes");
		// The notes type follows the mode: HISTORY for guild battle, HISTORY_GRANDPRIX for grand
		// prix.
		if (!IsGrandPrix)
		{
			dialog.NotesType = UIDialogGuildRankingNotes.eNotesType.HISTORY;
		}
		else
		{
			dialog.NotesType = UIDialogGuildRankingNotes.eNotesType.HISTORY_GRANDPRIX;
		}
	}

	// UITableViewListener
	public int NumberOfCell()
	{
		if (ListForTableView == null) { return 0; }
		return ListForTableView.Count;
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		// Returns null for a missing list or an out-of-range index instead of throwing.
		if (ListForTableView == null) { return null; }
		if (ListForTableView.Count <= index) { return null; }
		if (index < 0) { return null; }

		UIPartsGVGTeamHistoryItem item = null;
		// Reuses a pooled row when one exists and reactivates it, since pooled rows may be
		// inactive; otherwise a new item is created.
		if (TableView.HasPooledObj())
		{
			GameObject _obj = TableView.GetPooledObj();
			_obj.SetActive(true);
			item = _obj.GetComponent<UIPartsGVGTeamHistoryItem>();
		}
		else
		{
			item = RsGUIManager.CreateUI<UIPartsGVGTeamHistoryItem>("UIPartsGVGTeamHistoryItem");
		}

		// The object name carries the row index so each row can be told apart in the scene.
		item.name = "UIPartsGVGTeamHistoryItem" + index;
		uGuildbattleHistory data = ListForTableView[index];

		switch (currentTabType)
		{
			case TabType.GUILD:
				{
					SetupItemForGvg(item, data, index);
					break;
				}
			default:
				break;
		}

		return item.gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		// Removed rows go back into the pool that CellForRowAtIndexPath draws from.
		TableView.AddObjToPool(obj);
	}
}
