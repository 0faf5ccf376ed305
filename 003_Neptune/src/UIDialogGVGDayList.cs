/*
 * Shows a guild's battle history. Init requests the history from the server, then RefreshOnce
 * fills the win, loss and draw labels and the schedule picker from the history stored in
 * masterDataManager. Initialized is set only after that, so picker changes made during setup send
 * no request. Picking a schedule requests the history again, filtered by that schedule's id, and
 * rebuilds the rows. Changing tabs rebuilds the rows without a request. Every read goes to
 * masterDataManager.Instance.UserGuildbattleHistoryList, which this class never assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGDayList : UIDialog
{
	private enum TabType
	{
		GUILD,
		SELECTION
	}

	[SerializeField]
	private UICustomPopupList Custom_ScheduleList;

	[SerializeField]
	private UILabel Label_SelectedSchedule;

	[SerializeField]
	private UILabel Label_TermWinLose;

	[SerializeField]
	private UITable table;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UILabel Label_NoData;

	[SerializeField]
	private UILabel Label_TeamName;

	[SerializeField]
	private UILabel Label_LeagueName;

	[SerializeField]
	private UITexture Texture_League;

	[SerializeField]
	private GameObject objPage;

	[SerializeField]
	private GameObject DUMMYDATA;

	[SerializeField]
	private UILabel labelWin;

	[SerializeField]
	private UILabel labelLose;

	[SerializeField]
	private UILabel labelDraw;

	[SerializeField]
	private UILabel labelWinDrawLose;

	[HideInInspector]
	public int guildbattleScheduleId;

	[HideInInspector]
	public UIDialogGVGTeamHistoryList teamHistory;

	private bool Initialized;

	private TabType currentTabType;

	protected override IEnumerator Init()
	{
		// The first request runs with index -1, so it is filtered only if guildbattleScheduleId
		// was set to a nonzero value before the dialog started.
		yield return RsUtil.StartCoroutineSafe(this, ApiAccessForHistoryHistory());
		RefreshOnce();
		// Set last so that OnChange_SelectedSchedule ignores any change raised while the picker is
		// being filled.
		Initialized = true;
	}

	private void RefreshOnce()
	{
		uGuildbattleHistoryList guildHistory = masterDataManager.Instance.UserGuildbattleHistoryList;
		if (guildHistory == null)
		{
			return;
		}
		labelWin.text = guildHistory.win.ToString();
		labelLose.text = guildHistory.lose.ToString();
		labelDraw.text = guildHistory.draw.ToString();
		// The [ff9900] and [-] color tags wrap each count, followed in turn by the Japanese
		// suffixes for win, loss and draw.
		labelWinDrawLose.text = "[ff9900]" + guildHistory.win + "[-] 勝  [ff9900]" + guildHistory.lose + "[-] 負  [ff9900]" + guildHistory.draw + "[-] 分  ";
		if (guildHistory.scheduleList == null)
		{
			return;
		}
		if (guildHistory.scheduleList.Count == 0)
		{
			return;
		}
		if ((bool)Custom_ScheduleList)
		{
			foreach (uGuildbattleTeamHistorySchedule schedule in guildHistory.scheduleList)
			{
				// Each picker item is the start date with the year and the end date without it.
				// DateTime.Parse throws if either time string cannot be parsed.
				string item = UISupporter.GetDateString(DateTime.Parse(schedule.startTime)) + "〜" + UISupporter.GetDateStringNoYear(DateTime.Parse(schedule.endTime));
				Custom_ScheduleList.AddItem(item);
			}
			// Selects the first entry, matching the label below, which is also built from
			// scheduleList[0].
			Custom_ScheduleList.valueIndex = 0;
		}
		if ((bool)Label_SelectedSchedule)
		{
			uGuildbattleTeamHistorySchedule firstSchedule = guildHistory.scheduleList[0];
			Label_SelectedSchedule.text = UISupporter.GetDateString(DateTime.Parse(firstSchedule.startTime)) + "〜" + UISupporter.GetDateStringNoYear(DateTime.Parse(firstSchedule.endTime));
		}
		// A league id of 0 is replaced with 1; when leagueData is null nothing changes.
		if (masterDataManager.Instance.UserTeamInfo.leagueData != null && masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId == 0)
		{
			masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId = 1;
		}
	}

	private void RefreshList()
	{
		// Old rows are destroyed first so that a rebuild never stacks rows from a previous fill.
		foreach (Transform child in table.GetChildList())
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		switch (currentTabType)
		{
		case TabType.GUILD:
		{
			List<uGuildbattleTeamHistorySchedule> scheduleList = (masterDataManager.Instance.UserGuildbattleHistoryList != null) ? masterDataManager.Instance.UserGuildbattleHistoryList.scheduleList : null;
			if (scheduleList == null || scheduleList.Count == 0)
			{
				((Component)Label_NoData).gameObject.SetActive(true);
				break;
			}
			((Component)Label_NoData).gameObject.SetActive(false);
			foreach (uGuildbattleTeamHistorySchedule item in scheduleList)
			{
				// One row per schedule, in list order. Each row gets this dialog and teamHistory
				// as back-references before UpdateDisp draws it.
				UIPartsGVGDayList dayListParts = RsGUIManager.CreateUI<UIPartsGVGDayList>("UIPartsGVGDayList", ((Component)table).gameObject, true);
				dayListParts.parent_dialoglist = this;
				dayListParts.teamhistorylist = teamHistory;
				dayListParts.data = item;
				dayListParts.UpdateDisp();
			}
			// A copy of DUMMYDATA is attached after the real rows, before the table is
			// repositioned.
			GameObject dummy = UnityEngine.Object.Instantiate(DUMMYDATA);
			RsUtil.Attach(dummy, table);
			table.Reposition();
			table.Reposition();
			// Fewer than 6 schedules hides the page object: 5 hides it and 6 leaves it as it is.
			// Nothing here ever shows it again.
			if (scheduleList.Count < 6)
			{
				objPage.SetActive(false);
			}
			break;
		}
		// The SELECTION tab has no rows and only shows the no-data label.
		case TabType.SELECTION:
			((Component)Label_NoData).gameObject.SetActive(true);
			break;
		}
		// Whatever the tab, missing or empty history hides the page object.
		if (masterDataManager.Instance.UserGuildbattleHistoryList == null || masterDataManager.Instance.UserGuildbattleHistoryList.scheduleList == null || masterDataManager.Instance.UserGuildbattleHistoryList.scheduleList.Count <= 0)
		{
			objPage.SetActive(false);
		}
	}

	/// <summary>
	/// An index picked in the schedule picker selects that schedule's id; the request is filtered by
	/// guildbattleScheduleId when that is not 0.
	/// </summary>
	private IEnumerator ApiAccessForHistoryHistory(int index = -1)
	{
		foreach (Transform child in table.GetChildList())
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		APIRequestGuildBattleHistoryList request = new APIRequestGuildBattleHistoryList();
		request.status = 0;
		if (index > -1)
		{
			// The index refers to the stored scheduleList, so the picker order must match that
			// list. The id stays in the field and filters later requests too.
			guildbattleScheduleId = masterDataManager.Instance.UserGuildbattleHistoryList.scheduleList[index].guildbattleScheduleId;
		}
		if (guildbattleScheduleId != 0)
		{
			request.scheduleId = guildbattleScheduleId;
		}
		// Both callbacks are empty. RefreshList runs once the yielded access ends and reads the
		// stored history, not res.
		yield return APIAgent.Instance.Access<uGuildbattleHistoryList>(request, delegate(uGuildbattleHistoryList res)
		{
		}, delegate
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
		RefreshList();
	}

	private void OnChange_SelectedSchedule()
	{
		if (Initialized)
		{
			RsUtil.StartCoroutineSafe(this, ApiAccessForHistoryHistory(Custom_ScheduleList.valueIndex));
		}
	}

	private void OnClick_DetailButton(int _guildBattleId)
	{
		// Opens the team result dialog for the given battle, flagged as opened from the history.
		UIDialogGVGTeamResult teamResultDialog = RsGUIManager.ReqDialog<UIDialogGVGTeamResult>("Guild/UIDialogGVGTeamResult", true, null, null);
		teamResultDialog.GuildBattleId = _guildBattleId;
		teamResultDialog.IsFromHistory = true;
	}

	private void OnClick_GuildButton(int _teamId)
	{
		// The visit flag is set before the guild profile dialog is requested for the given team.
		masterDataManager.guildWork.IsVisitLeave = true;
		UIDialogGuildProfile guildProfileDialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile", true, null, null);
		guildProfileDialog.TeamId = _teamId;
	}

	public void OnClick_ChangeTab(int tabId)
	{
		// The tab id is cast directly to the enum: 0 is GUILD and 1 is SELECTION.
		currentTabType = (TabType)tabId;
		RefreshList();
	}
}
