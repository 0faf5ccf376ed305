/*
 * Shows one of three server-backed lists in a paged table view: the rookie total power ranking,
 * the no-guild battle point ranking, or the recruiting users list. The list is chosen by
 * GuildInfoRankingType, which a caller sets after requesting the dialog. Init waits for that type,
 * sends a first request for RANKING_FIRST rows, waits for the reply to set connectFin, builds the
 * table and then turns on background paging, which calls AccessBackGround for further rows. The
 * table view pulls rows through NumberOfCell, CellForRowAtIndexPath and CellRemove, which read
 * whichever of the three lists matches the current type. Only the power list has a sort toggle,
 * which refetches it with a no-guild filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildInfoRanking : UIDialog, UITableViewListener
{
	/// <summary>
	/// The values double as the header toggle index (POWER 0, POINT 1, NEWMEMBER 2); NONE at -1
	/// means no list has been chosen yet.
	/// </summary>
	public enum eGuildInfoRankingType
	{
		NONE = -1,
		POWER,
		POINT,
		NEWMEMBER
	}

	/// <summary>
	/// Starts at NONE, and Init does not go past its first loop until another object assigns a real
	/// type, as the search popup does right after requesting this dialog.
	/// </summary>
	public UIDialogGuildInfoRanking.eGuildInfoRankingType GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.NONE;

	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	private UICompositeToggle Toggle_Header;

	[SerializeField]
	private UICompositeToggle Toggle_Footer;

	[SerializeField]
	private UILabel Label_SortBtn;

	[SerializeField]
	private UIWidget widgetTableView;

	[SerializeField]
	private UIScrollView scrollView;

	/// <summary>
	/// Only the list matching GuildInfoRankingType is read. Each list is replaced whole by a
	/// first-page reply and then extended by RebuildListData during background paging.
	/// </summary>
	private List<uRankingRookieTotalPowerData> ListForTableView_Power;

	private List<uRankingBattleTowerPointNoGuildData> ListForTableView_Point;

	private List<uTeamUserRecruitListData> ListForTableView_New;

	public bool IsPvpPointRank;

	public bool IsMember;

	/// <summary>
	/// Set false when a first-page request is sent and true only in its success callback; Init and
	/// co_WaitSortList poll it to know the list has been filled.
	/// </summary>
	private bool connectFin;

	/// <summary>
	/// 0 shows all users and 1 shows only users without a guild; the value 1 is passed as the
	/// no-guild flag on every power request, including background pages.
	/// </summary>
	private int m_isSortType;

	/// <summary>
	/// Blocks a second sort tap while the refetch and rebuild in co_WaitSortList are still running.
	/// </summary>
	private bool m_isChangeSort;

	/// <summary>
	/// Lets OnClick_Avatar open only one profile dialog at a time; it is cleared by that dialog's
	/// close callback.
	/// </summary>
	private bool m_isClick;

	private float m_scrollviewY;

	/// <summary>
	/// Number of rows fetched by the first request for each list, always at offset 0.
	/// </summary>
	private static readonly int RANKING_FIRST = 50;

	private static readonly int RANKING_OFFSET_START_ACCESS_BG = 100;

	private static readonly int RANKING_ADD = 200;

	private static readonly int RANKING_MAX_NUM = 1000;

	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override IEnumerator Init()
	{
		// Must be set before any rebuild so the table view can call back into NumberOfCell and
		// CellForRowAtIndexPath.
		this.TableView.Listener = this;
		this.canvas.CanvasIn();
		// The caller assigns the type only after ReqDialog returns, so this polls once per frame
		// until the value is no longer NONE.
		while (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.NONE)
		{
			yield return null;
		}
		if (this.Toggle_Header != null)
		{
			// The enum cast gives 0, 1 or 2 and selects the matching header tab.
			this.Toggle_Header.indexValue = (int)this.GuildInfoRankingType;
		}
		if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER)
		{
			// The power list starts unfiltered, with sort type 0; it is the only type that turns
			// the footer toggle on.
			this.RequestDataRookiePowerRank(false);
			this.Toggle_Footer.booleanValue = true;
			this.m_isSortType = 0;
			this.m_isChangeSort = false;
			if (this.Label_SortBtn != null)
			{
				this.Label_SortBtn.text = "全て";
			}
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT)
		{
			this.RequestDataPvpPointRank();
			this.Toggle_Footer.booleanValue = false;
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER)
		{
			this.RequestDataNewMember();
			this.Toggle_Footer.booleanValue = false;
		}
		// Each Request method resets connectFin and sets it in its success callback, so the table
		// is built only after the first page has arrived.
		while (!this.connectFin)
		{
			yield return null;
		}
		this.m_isClick = false;
		yield return null;
		yield return this.StartCoroutineSafe(this.AddGuildList());
		// Background paging is enabled only once the first page is shown. The table view calls
		// AccessBackGround with an offset and limit when it wants more rows, and it calls
		// GetNowListCount to learn how many rows it already has. RANKING_ADD,
		// RANKING_OFFSET_START_ACCESS_BG and RANKING_MAX_NUM are the numeric settings handed to
		// it.
		this.TableView.EnableBackGroundAccess(new UITableViewWrapper.AccessBackGround(this.AccessBackGround), new UITableViewWrapper.GetNowListCount(this.GetNowListCount), UIDialogGuildInfoRanking.RANKING_ADD, UIDialogGuildInfoRanking.RANKING_OFFSET_START_ACCESS_BG, UIDialogGuildInfoRanking.RANKING_MAX_NUM);
		yield return null;
		// The row icons are updated again each time scrolling stops, and once now for the first
		// rows.
		this.scrollView.onStoppedMoving = new UIScrollView.OnDragNotification(this.CheckScrollViewPos);
		this.CheckScrollViewPos();
		yield break;
	}

	/// <summary>
	/// Fetches one more page for the current list type with AccessHiddenForever, and
	/// RebuildListData merges each reply into the existing list. FinishAccessBg runs on both
	/// success and error, so the table view's pending background access is ended either way; a
	/// failed page adds no rows.
	/// </summary>
	private void AccessBackGround(int offset, int limit)
	{
		if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER)
		{
			// Uses the current sort type, so appended rows keep the same no-guild filter as the
			// first page.
			APIRequestUserRankingRookieTotalPower req = this.GetRequestDataRookiePowerRank(offset, limit, this.m_isSortType == 1);
			APIAgent.Instance.AccessHiddenForever<uRankingRookieTotalPower>(req, delegate(uRankingRookieTotalPower res)
			{
				Debug.LogWarning("@@@@@ Access!!! res.ranking = " + res.ranking.Count + ", offset = " + offset + ", limit = " + limit, false);
				this.ListForTableView_Power = this.TableView.RebuildListData<uRankingRookieTotalPowerData>(this.ListForTableView_Power, res.ranking);
				this.TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				this.TableView.FinishAccessBg();
			});
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT)
		{
			APIRequestBattleTowerRankingPvpPtNoGuild req2 = this.GetRequestDataPvpPointRank(offset, limit);
			APIAgent.Instance.AccessHiddenForever<uRankingBattleTowerPointNoGuild>(req2, delegate(uRankingBattleTowerPointNoGuild res)
			{
				Debug.LogWarning("@@@@@ Access!!! res.ranking = " + res.ranking.Count + ", offset = " + offset + ", limit = " + limit, false);
				this.ListForTableView_Point = this.TableView.RebuildListData<uRankingBattleTowerPointNoGuildData>(this.ListForTableView_Point, res.ranking);
				this.TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				this.TableView.FinishAccessBg();
			});
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER)
		{
			APIRequestTeamUserRecruitList req3 = this.GetRequestDataNewMember(offset, limit);
			APIAgent.Instance.AccessHiddenForever<uTeamUserRecruitList>(req3, delegate(uTeamUserRecruitList res)
			{
				this.ListForTableView_New = this.TableView.RebuildListData<uTeamUserRecruitListData>(this.ListForTableView_New, res.userRecruitList);
				this.TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				this.TableView.FinishAccessBg();
			});
		}
	}

	/// <summary>
	/// Gives the table view's paging logic the row count of whichever list is active.
	/// </summary>
	private int GetNowListCount()
	{
		return this.NumberOfCell();
	}

	protected override void OnShown()
	{
		base.OnShown();
		this.StartCoroutineSafe(this.FadeIn());
	}

	private IEnumerator FadeIn()
	{
		yield return this.StartCoroutineSafe(this.canvas.FadeIn(false));
		yield return this.StartCoroutineSafe(this.canvas2.FadeIn(false));
		yield break;
	}

	/// <summary>
	/// Runs as a coroutine, so the update happens one frame after scrolling stops, when the placed
	/// cells exist; it then calls NoGuildIcon with fixed values on every ranking row under the
	/// table.
	/// </summary>
	private void CheckScrollViewPos()
	{
		this.StartCoroutineSafe(this.co_CheckScrollViewPos());
	}

	private IEnumerator co_CheckScrollViewPos()
	{
		yield return null;
		foreach (Transform _trans in this.TableView.GetChildList())
		{
			UIPartsGuildInfoRankingList _parts = _trans.GetComponent<UIPartsGuildInfoRankingList>();
			if (_parts != null)
			{
				_parts.NoGuildIcon(0f, 1f, 0.7f, 0.5f);
			}
		}
		yield return null;
		yield break;
	}

	/// <summary>
	/// Fades the main canvas out before the base class handles the back action.
	/// </summary>
	public override void OnClick_BackButton()
	{
		this.StartCoroutineSafe(this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return this.StartCoroutineSafe(this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		yield break;
	}

	/// <summary>
	/// Loads the first RANKING_FIRST rows of the battle point ranking. The list is reset to empty
	/// first, so NumberOfCell returns 0 until the reply replaces it.
	/// </summary>
	private void RequestDataPvpPointRank()
	{
		this.connectFin = false;
		this.ListForTableView_Point = new List<uRankingBattleTowerPointNoGuildData>();
		APIRequestBattleTowerRankingPvpPtNoGuild req = this.GetRequestDataPvpPointRank(0, UIDialogGuildInfoRanking.RANKING_FIRST);
		APIAgent.Instance.Access<uRankingBattleTowerPointNoGuild>(req, delegate(uRankingBattleTowerPointNoGuild res)
		{
			this.connectFin = true;
			this.ListForTableView_Point = res.ranking;
		}, delegate(APIError e)
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private APIRequestBattleTowerRankingPvpPtNoGuild GetRequestDataPvpPointRank(int offset, int limit)
	{
		return new APIRequestBattleTowerRankingPvpPtNoGuild
		{
			offset = offset,
			limit = limit
		};
	}

	/// <summary>
	/// Called unfiltered from Init and with the current filter from co_WaitSortList; _isNoGuild
	/// true adds onTeam = 0 to the request.
	/// </summary>
	private void RequestDataRookiePowerRank(bool _isNoGuild = false)
	{
		this.connectFin = false;
		this.ListForTableView_Power = new List<uRankingRookieTotalPowerData>();
		APIRequestUserRankingRookieTotalPower request = this.GetRequestDataRookiePowerRank(0, UIDialogGuildInfoRanking.RANKING_FIRST, _isNoGuild);
		APIAgent.Instance.Access<uRankingRookieTotalPower>(request, delegate(uRankingRookieTotalPower res)
		{
			this.connectFin = true;
			Debug.LogWarning("@@@@@ Access!!! res.ranking = " + res.ranking.Count + ", offset = " + request.offset + ", limit = " + request.limit, false);
			this.ListForTableView_Power = res.ranking;
		}, delegate(APIError e)
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// onTeam stays unset for the unfiltered list; only the no-guild case sets it to 0.
	/// </summary>
	private APIRequestUserRankingRookieTotalPower GetRequestDataRookiePowerRank(int offset, int limit, bool _isNoGuild = false)
	{
		APIRequestUserRankingRookieTotalPower aPIRequestUserRankingRookieTotalPower = new APIRequestUserRankingRookieTotalPower();
		aPIRequestUserRankingRookieTotalPower.offset = offset;
		aPIRequestUserRankingRookieTotalPower.limit = limit;
		if (_isNoGuild)
		{
			aPIRequestUserRankingRookieTotalPower.onTeam = new int?(0);
		}
		return aPIRequestUserRankingRookieTotalPower;
	}

	private void RequestDataNewMember()
	{
		this.connectFin = false;
		this.ListForTableView_New = new List<uTeamUserRecruitListData>();
		APIRequestTeamUserRecruitList req = this.GetRequestDataNewMember(0, UIDialogGuildInfoRanking.RANKING_FIRST);
		APIAgent.Instance.Access<uTeamUserRecruitList>(req, delegate(uTeamUserRecruitList res)
		{
			this.connectFin = true;
			this.ListForTableView_New = res.userRecruitList;
		}, delegate(APIError e)
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// Offset and limit are sent as nullable ints, and search gets a new, empty dictionary.
	/// </summary>
	private APIRequestTeamUserRecruitList GetRequestDataNewMember(int offset, int limit)
	{
		return new APIRequestTeamUserRecruitList
		{
			offset = new int?(offset),
			limit = new int?(limit),
			search = new APIAccessParameter
			{
				m_nTeamSearch = new Dictionary<string, object>()
			}.m_nTeamSearch
		};
	}

	/// <summary>
	/// Rebuilds the table from the active list. If the list has at least one row, the first row
	/// widgets are handed to canvas2 so that they take part in its fade-in.
	/// </summary>
	private IEnumerator AddGuildList()
	{
		yield return this.TableView.Rebuild(0, true);
		yield return null;
		if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER)
		{
			if (this.ListForTableView_Power.Count > 0)
			{
				this.CanvasToAddWidget(this.canvas2, this.TableView.GetWidgetList());
			}
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT)
		{
			if (this.ListForTableView_Point.Count > 0)
			{
				this.CanvasToAddWidget(this.canvas2, this.TableView.GetWidgetList());
			}
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER && this.ListForTableView_New.Count > 0)
		{
			this.CanvasToAddWidget(this.canvas2, this.TableView.GetWidgetList());
		}
		yield break;
	}

	/// <summary>
	/// A null list counts as 0, as does NONE, so the table view gets no rows before data arrives.
	/// </summary>
	public int NumberOfCell()
	{
		if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER)
		{
			if (this.ListForTableView_Power == null)
			{
				return 0;
			}
			return this.ListForTableView_Power.Count;
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT)
		{
			if (this.ListForTableView_Point == null)
			{
				return 0;
			}
			return this.ListForTableView_Point.Count;
		}
		else
		{
			if (this.GuildInfoRankingType != UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER)
			{
				return 0;
			}
			if (this.ListForTableView_New == null)
			{
				return 0;
			}
			return this.ListForTableView_New.Count;
		}
	}

	/// <summary>
	/// Returns null for an index outside the active list. Otherwise it reuses a pooled row object
	/// if the table view has one, or creates a new one, and fills it from the list entry for the
	/// current type.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER)
		{
			if (this.ListForTableView_Power == null)
			{
				return null;
			}
			if (this.ListForTableView_Power.Count <= index)
			{
				return null;
			}
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT)
		{
			if (this.ListForTableView_Point == null)
			{
				return null;
			}
			if (this.ListForTableView_Point.Count <= index)
			{
				return null;
			}
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER)
		{
			if (this.ListForTableView_New == null)
			{
				return null;
			}
			if (this.ListForTableView_New.Count <= index)
			{
				return null;
			}
		}
		// A negative index passes the count checks above, so it is rejected here before any list
		// is indexed.
		if (index < 0)
		{
			return null;
		}
		UIPartsGuildInfoRankingList uIPartsGuildInfoRankingList = null;
		if (this.TableView.HasPooledObj())
		{
			GameObject pooledObj = this.TableView.GetPooledObj();
			pooledObj.SetActive(true);
			uIPartsGuildInfoRankingList = pooledObj.GetComponent<UIPartsGuildInfoRankingList>();
		}
		else
		{
			uIPartsGuildInfoRankingList = RsGUIManager.CreateUI<UIPartsGuildInfoRankingList>("UIPartsGuildInfoRankingList", null, true);
		}
		// The name carries the index; for example, index 7 gives UIPartsGuildListItem7.
		uIPartsGuildInfoRankingList.name = "UIPartsGuildListItem" + index;
		if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER)
		{
			uIPartsGuildInfoRankingList.IsMember = this.IsMember;
			uIPartsGuildInfoRankingList.BootPower(this.ListForTableView_Power[index]);
			uIPartsGuildInfoRankingList.ParentDialog = this;
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT)
		{
			uIPartsGuildInfoRankingList.IsMember = this.IsMember;
			uIPartsGuildInfoRankingList.BootPoint(this.ListForTableView_Point[index]);
			uIPartsGuildInfoRankingList.ParentDialog = this;
		}
		else if (this.GuildInfoRankingType == UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER)
		{
			uIPartsGuildInfoRankingList.IsMember = this.IsMember;
			uIPartsGuildInfoRankingList.BootNew(this.ListForTableView_New[index]);
			uIPartsGuildInfoRankingList.ParentDialog = this;
		}
		return uIPartsGuildInfoRankingList.gameObject;
	}

	/// <summary>
	/// Hands a removed row back to the pool that CellForRowAtIndexPath draws from.
	/// </summary>
	public void CellRemove(int index, GameObject obj)
	{
		this.TableView.AddObjToPool(obj);
	}

	/// <summary>
	/// Sets the target user id in masterDataManager.profileWork before opening the profile dialog.
	/// Repeat taps are ignored until the dialog's callback clears m_isClick.
	/// </summary>
	public void OnClick_Avatar(int _userId)
	{
		if (this.m_isClick)
		{
			return;
		}
		this.m_isClick = true;
		masterDataManager.profileWork.TargetUserId = _userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, delegate(int x)
		{
			this.m_isClick = false;
		}, null, false);
	}

	/// <summary>
	/// Flips m_isSortType between 0 and 1 and sets the button label to the matching fixed text,
	/// then refetches the power list. The tap is ignored while a previous sort is still loading.
	/// </summary>
	private void OnClick_Sort()
	{
		if (this.m_isChangeSort)
		{
			return;
		}
		if (this.m_isSortType == 0)
		{
			this.m_isChangeSort = true;
			this.m_isSortType = 1;
			if (this.Label_SortBtn != null)
			{
				this.Label_SortBtn.text = "無所属";
			}
		}
		else if (this.m_isSortType == 1)
		{
			this.m_isChangeSort = true;
			this.m_isSortType = 0;
			if (this.Label_SortBtn != null)
			{
				this.Label_SortBtn.text = "全て";
			}
		}
		this.StartCoroutineSafe(this.co_WaitSortList());
	}

	/// <summary>
	/// Hides the table while reloading if it has rows, refetches the power list with the new filter
	/// and rebuilds it. It then restores the table and plays canvas2's fade-in, clearing
	/// m_isChangeSort only at the very end.
	/// </summary>
	private IEnumerator co_WaitSortList()
	{
		if (this.TableView.GetWidgetList().Count > 0 && this.widgetTableView != null)
		{
			this.widgetTableView.alpha = 0f;
		}
		this.ListForTableView_Power = null;
		this.RequestDataRookiePowerRank(this.m_isSortType == 1);
		while (!this.connectFin)
		{
			yield return null;
		}
		yield return this.StartCoroutineSafe(this.AddGuildList());
		yield return null;
		if (this.widgetTableView != null)
		{
			this.widgetTableView.alpha = 1f;
		}
		yield return this.StartCoroutineSafe(this.canvas2.FadeIn(false));
		this.m_isChangeSort = false;
		yield break;
	}

	/// <summary>
	/// Clears slot 0's previous targets, then copies at most six widgets. The break fires after
	/// index 5 is added, so a list of 10 gives indices 0 to 5 and a list of 3 gives all 3.
	/// </summary>
	private void CanvasToAddWidget(UICanvasWidgetBase _canvas, List<UIWidget> widgetList)
	{
		_canvas.ClearTargetList(0, false);
		List<UIWidget> list = new List<UIWidget>();
		for (int i = 0; i < widgetList.Count; i++)
		{
			list.Add(widgetList[i]);
			if (i >= 5)
			{
				break;
			}
		}
		_canvas.AddTargetList(0, list, null, null);
		_canvas.CanvasIn();
	}
}
