/*
 * Shows guild search results, either recommended guilds or a conditioned or new-guild search, as
 * the shared guild work flags decide. Init sends a first request for GUILD_FIRST rows and polls
 * connectFin until a callback completes. It then rebuilds the table, fades in the first cells and,
 * for the plain search only, turns on background paging through AccessBackGround. The dialog is
 * also the table's data source: cells are built from ListForTableView with pooled item objects,
 * and row-height queries queue indexes that OnUpdate passes back to the table one per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildSearchResult : UIDialog, UITableViewListener, UITableViewListener2
{
	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	protected UILabel labelNoData;

	[SerializeField]
	protected UILabel labelTitle;

	[SerializeField]
	private GameObject marquee;

	[SerializeField]
	private UIWidget terminator;

	private Action finishCallback;

	private bool isTutorial;

	private bool connectFin;

	/// <summary>
	/// Null until the first response arrives. The plain search error path replaces null with an
	/// empty list, while the recommend error path leaves it unchanged.
	/// </summary>
	private List<uTeamRecruitData> ListForTableView;

	/// <summary>
	/// Indexes whose row height the table asked for, waiting for OnUpdate to request their cell
	/// setup.
	/// </summary>
	private Queue<int> LoadPartsQueue = new Queue<int>();

	public bool IsNewGuild;

	/// <summary>
	/// GUILD_FIRST sizes the first request; the other three constants are only passed to
	/// EnableBackGroundAccess in Init.
	/// </summary>
	private static readonly int GUILD_FIRST = 30;

	private static readonly int GUILD_OFFSET_START_ACCESS_BG = 30;

	private static readonly int GUILD_ADD = 60;

	private static readonly int GUILD_MAX_NUM = 10000;

	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override IEnumerator Init()
	{
		// The listener is set before any rebuild so that the table's row and cell queries reach
		// this dialog.
		this.TableView.Listener = this;
		if (masterDataManager.guildWork.isRecommendSearch)
		{
			this.RecommendRequestData();
			this.labelTitle.text = string.Format("{0}", "オススメギルド検索結果");
			this.labelNoData.text = "オススメギルドはありません";
			this.marquee.gameObject.SetActive(true);
			this.terminator.height = 60;
		}
		else
		{
			this.RequestData();
			if (this.IsNewGuild)
			{
				this.labelTitle.text = string.Format("{0}", "新着ギルド検索結果");
			}
			else
			{
				this.labelTitle.text = string.Format("{0}", "ギルド検索結果");
			}
			this.labelNoData.text = "検索に一致するギルドはありません";
			this.marquee.gameObject.SetActive(false);
			this.terminator.height = 30;
		}
		// connectFin is set once the first request completes, whether it succeeds or fails.
		while (!this.connectFin)
		{
			yield return null;
		}
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, this.AddGuildList());
		yield return null;
		this.canvas.CanvasIn();
		// Background paging is enabled only for the plain search. The table then calls
		// AccessBackGround with an offset and limit, and reads the current size through
		// GetNowListCount.
		if (!masterDataManager.guildWork.isRecommendSearch)
		{
			this.TableView.EnableBackGroundAccess(new UITableViewWrapper.AccessBackGround(this.AccessBackGround), new UITableViewWrapper.GetNowListCount(this.GetNowListCount), UIDialogGuildSearchResult.GUILD_ADD, UIDialogGuildSearchResult.GUILD_OFFSET_START_ACCESS_BG, UIDialogGuildSearchResult.GUILD_MAX_NUM);
		}
		yield break;
	}

	public void BootAsTutorial(Action finishCallback)
	{
		this.isTutorial = true;
		this.finishCallback = finishCallback;
	}

	/// <summary>
	/// Requests one more page of the matching kind without showing the access indicator.
	/// FinishAccessBg is called on both success and error so the table is released for its next
	/// request.
	/// </summary>
	private void AccessBackGround(int offset, int limit)
	{
		Debug.LogWarning("@@@@@ AccessBackGround!!!!");
		if (masterDataManager.guildWork.isRecommendSearch)
		{
			APIRequestTeamRecommendList aPIRequestTeamRecommendList = new APIRequestTeamRecommendList();
			aPIRequestTeamRecommendList.offset = new int?(offset);
			aPIRequestTeamRecommendList.limit = new int?(limit);
			APIAgent.Instance.AccessHiddenForever<uTeamRecruitList>(aPIRequestTeamRecommendList, delegate(uTeamRecruitList res)
			{
				// RebuildListData returns the merged list, which replaces the field so that later
				// cell and count queries see the new rows.
				this.ListForTableView = this.TableView.RebuildListData<uTeamRecruitData>(this.ListForTableView, res.teamRecruitList);
				this.TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				this.TableView.FinishAccessBg();
			});
		}
		else
		{
			APIRequestTeamRecruitList requestData = this.GetRequestData(offset, limit);
			APIAgent.Instance.AccessHiddenForever<uTeamRecruitList>(requestData, delegate(uTeamRecruitList res)
			{
				this.ListForTableView = this.TableView.RebuildListData<uTeamRecruitData>(this.ListForTableView, res.teamRecruitList);
				this.TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				this.TableView.FinishAccessBg();
			});
		}
	}

	public new int GetNowListCount()
	{
		return this.ListForTableView.Count;
	}

	private void RecommendRequestData()
	{
		// Cleared before sending so that Init's wait loop blocks until this response arrives.
		this.connectFin = false;
		APIRequestTeamRecommendList aPIRequestTeamRecommendList = new APIRequestTeamRecommendList();
		aPIRequestTeamRecommendList.offset = new int?(0);
		aPIRequestTeamRecommendList.limit = new int?(UIDialogGuildSearchResult.GUILD_FIRST);
		APIAgent.Instance.Access<uTeamRecruitList>(aPIRequestTeamRecommendList, delegate(uTeamRecruitList res)
		{
			LogHelper.Log("======検索結果数: " + res.teamRecruitList.Count);
			// The response is also stored on the shared master data instance, not only in this
			// dialog.
			masterDataManager.Instance.UserTeamRecruitList = res;
			this.ListForTableView = res.teamRecruitList;
			this.connectFin = true;
		}, delegate(APIError e)
		{
			this.connectFin = true;
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void RequestData()
	{
		this.connectFin = false;
		APIRequestTeamRecruitList requestData = this.GetRequestData(0, UIDialogGuildSearchResult.GUILD_FIRST);
		APIAgent.Instance.Access<uTeamRecruitList>(requestData, delegate(uTeamRecruitList res)
		{
			this.connectFin = true;
			this.ListForTableView = res.teamRecruitList;
		}, delegate(APIError e)
		{
			// An empty list stands in for a failed first search, so AddGuildList shows the no-data
			// label instead of building rows.
			if (this.ListForTableView == null)
			{
				this.ListForTableView = new List<uTeamRecruitData>();
			}
			this.connectFin = true;
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// Builds a search dictionary from the shared conditions. For NARROR, each numeric condition is
	/// added only when it is above zero, so zero means no filter, but searchField_4 is always
	/// added. For NAME, only a non-empty teamName is added, and other search types leave the
	/// dictionary empty. Example: autoAccept 1, strength 0 and guildName "" give autoAcceptFlg 1
	/// and searchField_4 only. For a new-guild search the dictionary is not attached, so the
	/// request carries only offset and limit.
	/// </summary>
	public APIRequestTeamRecruitList GetRequestData(int offset, int limit)
	{
		APIAccessParameter aPIAccessParameter = new APIAccessParameter();
		aPIAccessParameter.m_nTeamSearch = new Dictionary<string, object>();
		switch (masterDataManager.guildWork.guildSearchCond.guildSearchType)
		{
		case GuildWork.GuildSearchType.NARROR:
		{
			GuildSearchCond guildSearchCond = masterDataManager.guildWork.guildSearchCond;
			if (guildSearchCond.autoAccept > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("autoAcceptFlg", guildSearchCond.autoAccept);
			}
			if (guildSearchCond.guildLeagueId > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("guildLeagueId", guildSearchCond.guildLeagueId);
			}
			if (guildSearchCond.battleStartTime > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("battleStartTime", guildSearchCond.battleStartTime);
			}
			if (guildSearchCond.emptySeat > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("memberStatus", guildSearchCond.emptySeat);
			}
			if (guildSearchCond.eventPace > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("searchField_1", guildSearchCond.eventPace);
			}
			if (guildSearchCond.chatPace > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("searchField_2", guildSearchCond.chatPace);
			}
			if (guildSearchCond.gvgPace > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("searchField_3", guildSearchCond.gvgPace);
			}
			aPIAccessParameter.m_nTeamSearch.Add("searchField_4", guildSearchCond.welcomoRookie);
			if (guildSearchCond.strength > 0)
			{
				aPIAccessParameter.m_nTeamSearch.Add("searchField_5", guildSearchCond.strength);
			}
			if (!string.IsNullOrEmpty(guildSearchCond.guildName))
			{
				aPIAccessParameter.m_nTeamSearch.Add("teamName", guildSearchCond.guildName);
			}
			break;
		}
		case GuildWork.GuildSearchType.NAME:
			// Same test as the IsNullOrEmpty check in the NARROR branch.
			if (masterDataManager.guildWork.guildSearchCond.guildName != null && masterDataManager.guildWork.guildSearchCond.guildName != string.Empty)
			{
				aPIAccessParameter.m_nTeamSearch.Add("teamName", masterDataManager.guildWork.guildSearchCond.guildName);
			}
			break;
		}
		APIRequestTeamRecruitList aPIRequestTeamRecruitList = new APIRequestTeamRecruitList();
		aPIRequestTeamRecruitList.offset = new int?(offset);
		aPIRequestTeamRecruitList.limit = new int?(limit);
		if (!this.IsNewGuild)
		{
			aPIRequestTeamRecruitList.search = aPIAccessParameter.m_nTeamSearch;
		}
		return aPIRequestTeamRecruitList;
	}

	/// <summary>
	/// Rebuilds the table from row 0 and shows the no-data label when the list is null or empty. It
	/// then hands at most the first three row widgets to canvas2 for its entry animation. Example:
	/// with 5 widgets, indexes 0, 1 and 2 are added and the loop breaks at i = 3.
	/// </summary>
	private IEnumerator AddGuildList()
	{
		yield return this.TableView.Rebuild(0, true);
		if (this.ListForTableView != null && this.ListForTableView.Count > 0)
		{
			this.labelNoData.gameObject.SetActive(false);
		}
		else
		{
			this.labelNoData.gameObject.SetActive(true);
		}
		List<UIWidget> widgetList = this.TableView.GetWidgetList();
		List<UIWidget> addList = new List<UIWidget>();
		if (widgetList.Count > 0)
		{
			// Clears earlier targets so that a second run from FromGuildDetailCondCoroutine does
			// not animate stale widgets.
			this.canvas2.ClearTargetList(0, false);
			for (int i = 0; i < widgetList.Count; i++)
			{
				if (i > 2)
				{
					break;
				}
				addList.Add(widgetList[i]);
			}
			this.canvas2.AddTargetList(0, addList, null, null);
			this.canvas2.CanvasIn();
		}
		yield return null;
		yield break;
	}

	private void OnClick_ReSearchButton()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogGuildSearchGuild", true, null, null, false);
	}

	/// <summary>
	/// Repeats the plain search with the current conditions and rebuilds the list; it is run only
	/// when the update type is UPDATE_TYPE_FROM_OTHER.
	/// </summary>
	private IEnumerator FromGuildDetailCondCoroutine()
	{
		this.RequestData();
		// Unlike Init, this waits per end of frame.
		while (!this.connectFin)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return RsUtil.StartCoroutineSafe(this, this.AddGuildList());
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.CanvasFadeIn());
	}

	private IEnumerator CanvasFadeIn()
	{
		if (masterDataManager.guildWork.GuildListUpdateType == GuildWork.UpdateType.UPDATE_TYPE_FROM_OTHER)
		{
			yield return RsUtil.StartCoroutineSafe(this, this.FromGuildDetailCondCoroutine());
		}
		// The main canvas fade is awaited, while canvas2's fade is started without waiting.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn(false));
		yield break;
	}

	/// <summary>
	/// Builds a short joined message. If the NEW_GUILD_ENTRY PlayerPrefs flag is still 0, it sets
	/// the flag and shows a coloured greeting instead, so the greeting appears once per stored
	/// preference set. Pressing OK removes every dialog.
	/// </summary>
	private void cbSuccessForTeamJoinRequestAuto()
	{
		LogHelper.Log("cbSuccessForTeamJoinRequestAuto");
		string message = masterDataManager.guildWork.GuildData.teamName + "に\n加わりました";
		if (PlayerPrefs.GetInt("NEW_GUILD_ENTRY", 0) == 0)
		{
			PlayerPrefs.SetInt("NEW_GUILD_ENTRY", 1);
			message = string.Concat(new object[]
			{
				"[ff9900]",
				masterDataManager.guildWork.GuildData.teamName,
				"[-]\nに加入しました！\n\nギルドメンバーに挨拶しよう！"
			});
		}
		UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate(int x)
		{
			RsGUIManager.RemoveDialogAll(true, null, false);
		});
	}

	private void cbErrorForTeamJoinRequestAuto()
	{
	}

	private void OnClick_Home()
	{
		UISupporter.ReqScreenMyPage(null);
	}

	public override void OnClick_BackButton()
	{
		// Fades the canvas out fully before the base back handling closes the dialog.
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		yield break;
	}

	public int NumberOfCell()
	{
		if (this.ListForTableView == null)
		{
			return 0;
		}
		return this.ListForTableView.Count;
	}

	/// <summary>
	/// Returns null for a null list or an index outside 0 to Count-1. Otherwise it reuses a pooled
	/// item, reactivating it, or creates a new one. TeamData is cleared and GuildMemberData
	/// reassigned on every call because a pooled item still carries the previous row's data.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (this.ListForTableView == null)
		{
			return null;
		}
		if (this.ListForTableView.Count <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		UIPartsGuildListItem uIPartsGuildListItem = null;
		if (this.TableView.HasPooledObj())
		{
			GameObject pooledObj = this.TableView.GetPooledObj();
			pooledObj.SetActive(true);
			uIPartsGuildListItem = pooledObj.GetComponent<UIPartsGuildListItem>();
		}
		else
		{
			uIPartsGuildListItem = RsGUIManager.CreateUI<UIPartsGuildListItem>("UIPartsGuildListItem", null, true);
		}
		uIPartsGuildListItem.name = "UIPartsGuildListItem" + index;
		uIPartsGuildListItem.TeamData = null;
		uIPartsGuildListItem.GuildMemberData = this.ListForTableView[index];
		if (this.isTutorial)
		{
			// Every row built during a tutorial boot receives the same finish callback.
			uIPartsGuildListItem.BootAsTutorial(this.finishCallback);
		}
		return uIPartsGuildListItem.gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		// Returns the row object to the pool that CellForRowAtIndexPath draws from. A summary
		// component, if present, is reset so that its state does not carry over to the next row.
		this.TableView.AddObjToPool(obj);
		UIViewGuildCommonSummary summary = obj.GetComponent<UIViewGuildCommonSummary>();
		if (summary != null)
		{
			summary.Reset();
			Debug.LogWarning("@@@@@ OKKOKOKO");
		}
	}

	/// <summary>
	/// Every row has the fixed height 324. The index is only queued here, and its cell setup
	/// happens later in OnUpdate; repeated queries for one index queue it again.
	/// </summary>
	public int HeightForRowAtIndexPath(int index)
	{
		this.LoadPartsQueue.Enqueue(index);
		return 324;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		// Only one queued index is handled per frame, which spreads cell setup across frames.
		if (this.LoadPartsQueue.Count > 0)
		{
			int requestIndex = this.LoadPartsQueue.Dequeue();
			this.TableView.RequestCellSetting(requestIndex);
		}
	}
}
