/*
 * Shows guild member search results in a paged table view. Init sets the header from
 * IsRookieSearch and requests the first MEMBER_FIRST rows. It polls connectFin each frame until a
 * callback sets it, then fills the table through AddMemberList and turns on background paging.
 * From then on, AccessBackGround merges more rows into ListForTableView as the table asks for
 * them. Search filters come from the shared guildWork.memberSearchCond, and a later show with
 * MemberListUpdateType UPDATE_TYPE_FROM_OTHER reloads the list from row 0 before the canvases fade
 * in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildMemberSearchResult : UIDialog, UITableViewListener
{
	/// <summary>
	/// With MEMBER_FIRST = 10, the derived values are 30 for the background-access start offset and
	/// 60 for the add size. Init passes all four to EnableBackGroundAccess.
	/// </summary>
	static readonly int MEMBER_FIRST = 10;
	static readonly int MEMBER_OFFSET_START_ACCESS_BG = MEMBER_FIRST * 3;
	static readonly int MEMBER_ADD = MEMBER_FIRST * 6;
	static readonly int MEMBER_MAX_NUM = 10000;

	[SerializeField] UITableViewWrapper TableView;
	[SerializeField] protected UILabel labelNoData = null;
	[SerializeField] UILabel Label_Header;
	[SerializeField] UICanvasWidgetBase canvas;
	[SerializeField] UICanvasWidgetBase canvas2;

	/// <summary>
	/// Backing rows for NumberOfCell and CellForRowAtIndexPath. RequestData replaces this list for
	/// a full reload, and background responses rebuild it.
	/// </summary>
	List<uTeamUserRecruitListData> ListForTableView;
	/// <summary>
	/// RequestData clears this flag and either API callback sets it. Init and
	/// FromMemberDetailCondCoroutine poll it.
	/// </summary>
	bool connectFin;
	int currentPage;

	public bool IsRookieSearch;
	/// <summary>
	/// Cleared before each full reload so that AddMemberList rebuilds the table from row 0.
	/// </summary>
	bool m_isAddData = false;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		canvas2.CanvasIn();
	
		// Marks this open as a fresh init, so CanvasFadeIn on the first show does not run a second
		// reload.
		masterDataManager.guildWork.MemberListUpdateType = GuildWork.UpdateType.UPDATE_TYPE_INIT;

		// The listener is set before any data arrives, so every cell request from the table is
		// answered by this dialog.
		TableView.Listener = this;
		currentPage = 0;


		if (Label_Header != null) {
			if (IsRookieSearch) {
				Label_Header.text = "新着メンバー";

			} else {
				Label_Header.text = "メンバー検索結果";
			}
		}

		m_isAddData = false;
		RequestData();

		// Both the success and the error callback set connectFin, so this ends either way.
		while (!connectFin)
		{
			yield return new WaitForEndOfFrame();
		}

		// On a failed request ListForTableView is still the empty list made by RequestData, so
		// AddMemberList shows labelNoData.
		yield return RsUtil.StartCoroutineSafe(this, AddMemberList());

		// Enabled only after the first page is in the table. GetNowListCount lets the wrapper read
		// how many rows are loaded.
		TableView.EnableBackGroundAccess(AccessBackGround, GetNowListCount,
			MEMBER_ADD, MEMBER_OFFSET_START_ACCESS_BG, MEMBER_MAX_NUM);
	}

	int GetNowListCount()
	{
		return ListForTableView.Count;
	}

	/// <summary>
	/// Fetches one more page as a hidden request. On success the response rows are merged through
	/// RebuildListData. FinishAccessBg runs on success and on error, so the wrapper is told the
	/// access ended either way.
	/// </summary>
	void AccessBackGround(int offset, int limit)
	{
		Debug.LogWarning("@@@@@@ AccessBackGround !!!! offset = " + offset + ", limit = " + limit);

		APIRequestTeamUserRecruitList request = GetRequestData(offset, limit);

		APIAgent.Instance.AccessHiddenForever<uTeamUserRecruitList>(request,
		res =>
		{
			ListForTableView = TableView.RebuildListData(ListForTableView, res.userRecruitList);
			TableView.FinishAccessBg();
		},
		e =>
		{
			TableView.FinishAccessBg();
		});
	}

	void RequestData()
	{
		connectFin = false;
		// A fresh empty list means a failed request leaves zero rows rather than rows from an
		// earlier search.
		ListForTableView = new List<uTeamUserRecruitListData>();

		Debug.LogWarning("@@@@@@ RequestData !!!! offset = 0, limit = " + MEMBER_FIRST);

		APIRequestTeamUserRecruitList request = GetRequestData(0, MEMBER_FIRST);

		APIAgent.Instance.Access<uTeamUserRecruitList>(
		request,
		res =>
		{
			connectFin = true;
			ListForTableView = res.userRecruitList;
		},
		e =>
		{
			connectFin = true;
		});

	}

	/// <summary>
	/// Only the narrowed search type adds filters, and each condition is added only when it is
	/// positive or, for userCode, non-empty, so zero means no filter. Example: gvgPace 2, eventPace
	/// 0, all others 0 and userCode empty gives a dictionary holding only searchField_1 = 2.
	/// </summary>
	APIRequestTeamUserRecruitList GetRequestData(int offset, int limit)
	{
		APIAccessParameter param = new APIAccessParameter();

		param.m_nTeamPage = currentPage + 1;

		param.m_nTeamSearch = new Dictionary<string, object>();
		if (masterDataManager.guildWork.memberSearchCond.memberSearchType == GuildWork.MemberSearchType.NARROR) {
			MemberSearchCond campaignCond = masterDataManager.guildWork.memberSearchCond;
			if (campaignCond.gvgPace > 0) {
				param.m_nTeamSearch.Add("searchField_1", campaignCond.gvgPace);
			}

			if (campaignCond.eventPace > 0) {
				param.m_nTeamSearch.Add("searchField_2", campaignCond.eventPace);
			}

			if (campaignCond.statusRange > 0) {
				param.m_nTeamSearch.Add("totalStatusRangeId", campaignCond.statusRange);
			}

			if (campaignCond.isIndependent > 0) {
				param.m_nTeamSearch.Add("inTeamStatus", campaignCond.isIndependent);
			}

			if (campaignCond.playTime > 0) {
				param.m_nTeamSearch.Add("searchField_3", campaignCond.playTime);
			}

			if (!RsUtil.IsNullOrEmpty(campaignCond.userCode)) {
				param.m_nTeamSearch.Add("userCode", campaignCond.userCode);
			}
		}




		return new APIRequestTeamUserRecruitList
		{
			offset = offset,
			limit = limit,
			search = param.m_nTeamSearch
		};
	}

	/// <summary>
	/// After the rebuild, the first five cell widgets (indices 0 to 4) become canvas2's target list
	/// 0 and CanvasIn runs again. With 8 widgets, 5 are added; with 3 widgets, all 3 are added;
	/// with none, canvas2 is left as it was.
	/// </summary>
	IEnumerator AddMemberList()
	{
		if (ListForTableView.Count <= 0)
		{
			labelNoData.gameObject.SetActive(true);
		}
		else
		{
			labelNoData.gameObject.SetActive(false);
		}

		if (m_isAddData == false) {
			yield return TableView.Rebuild(0, true);
		}
		List<UIWidget> widgetList = TableView.GetWidgetList();

		List<UIWidget> addList = new List<UIWidget>();
		if (widgetList.Count > 0)
		{
			for (int i = 0; i < widgetList.Count; i++)
			{
				if (i <= 4)
				{
					addList.Add(widgetList[i]);
				}
				else
				{
					break;
				}
			}
			canvas2.ClearTargetList (0);
			canvas2.AddTargetList(0, addList);
			canvas2.CanvasIn();
		}
	}

	#region UITableView
	/// <summary>
	/// Returns 0 while the list is null.
	/// </summary>
	public int NumberOfCell()
	{
		if (ListForTableView == null)
		{
			return 0;
		}

		return ListForTableView.Count;
	}

	/// <summary>
	/// Returns null for a null list or an index outside 0 to Count-1. Otherwise it reuses a pooled
	/// cell or creates one, then names it by index and binds that row's data.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView == null)
		{
			return null;
		}

		if (ListForTableView.Count <= index)
		{
			return null;
		}

		if (index < 0)
		{
			return null;
		}

		UIViewGuildMemberCommonSummary matListObj = null;

		if (TableView.HasPooledObj())
		{
			GameObject obj = TableView.GetPooledObj();
			obj.SetActive(true);
			matListObj = obj.GetComponent<UIViewGuildMemberCommonSummary>();
		}
		else
		{
			matListObj = RsGUIManager.CreateUI<UIViewGuildMemberCommonSummary>("UIPartsGuildUserItem", null, true);
		}

		matListObj.name = "UIPartsGuildUserItem" + index;
		matListObj.TeamUserRecruitListDat = ListForTableView[index];

		return matListObj.gameObject;
	}

	/// <summary>
	/// Returned cells go to the pool that CellForRowAtIndexPath draws from.
	/// </summary>
	public void CellRemove(int index, GameObject obj)
	{
		TableView.AddObjToPool(obj);
	}
	#endregion

	void OnClick_ReSearchButton()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogGuildUserSearch", true);
	}
	/// <summary>
	/// Runs the same reload as Init, from page 0 with a full rebuild, but does not set the header
	/// or enable background access again.
	/// </summary>
	private IEnumerator FromMemberDetailCondCoroutine () {
		currentPage = 0;
		m_isAddData = false;
		RequestData();

		while (!connectFin)
		{
			yield return new WaitForEndOfFrame();
		}

		yield return RsUtil.StartCoroutineSafe(this, AddMemberList());
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, CanvasFadeIn());
	}

	/// <summary>
	/// The reload finishes before canvas fades in. canvas2's fade is started without waiting for it
	/// to end.
	/// </summary>
	private IEnumerator CanvasFadeIn () {
		if (masterDataManager.guildWork.MemberListUpdateType == GuildWork.UpdateType.UPDATE_TYPE_FROM_OTHER) {
			LogHelper.Log("update from other ");
			yield return RsUtil.StartCoroutineSafe(this, FromMemberDetailCondCoroutine());
		}
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}
}
