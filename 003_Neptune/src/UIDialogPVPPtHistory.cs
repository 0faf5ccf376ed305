/*
 * Lists the player's daily point history in a pooled table view, newest first. Init registers this
 * dialog as the table listener and filters the list to entries on or after the account's creation
 * day, keeping at most 50. It then sorts by date descending and rebuilds the table, which calls
 * NumberOfCell, CellForRowAtIndexPath and CellRemove to create, reuse and pool rows. Only the
 * first seven built widgets join the canvas fade. ListForTableView is public and must be assigned
 * before Init; while it is null, no table is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPPtHistory : UIDialog, UITableViewListener
{
	protected override IEnumerator Init()
	{
		this.TableView.Listener = this;
		yield return null;
		bool existItem = false;
		// Replaces the assigned list with a filtered copy.
		this.ListForTableView = this.FilterListForTableView(this.ListForTableView);
		if (this.ListForTableView != null)
		{
			this.ListForTableView.Sort(delegate(APIResponseBattleTowerDailyHistoryData x, APIResponseBattleTowerDailyHistoryData y)
			{
				DateTime lhs = DateTime.Parse(x.date);
				DateTime rhs = DateTime.Parse(y.date);
				return -lhs.CompareTo(rhs);
			});
			yield return this.TableView.Rebuild(0, true);
			existItem = true;
		}
		// The toggle takes existItem, which is true whenever the list is non-null, even if
		// filtering left it empty. OnShown fades the canvas only while it is true.
		this.noHistroyToggle.booleanValue = existItem;
		if (this.ListForTableView != null)
		{
			List<UIWidget> widgetList = new List<UIWidget>();
			List<UIWidget> allWidgets = this.TableView.GetWidgetList();
			for (int i = 0; i < allWidgets.Count; i++)
			{
				// At most CANVAS_FADE_ITEM_NUM (7) widgets are handed to the canvas.
				if (i >= UIDialogPVPPtHistory.CANVAS_FADE_ITEM_NUM)
				{
					break;
				}
				widgetList.Add(allWidgets[i]);
			}
			this.canvas.AddTargetList(0, widgetList, null, null);
			this.canvas.CanvasIn();
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		if (this.noHistroyToggle.booleanValue)
		{
			RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		}
	}

	private List<APIResponseBattleTowerDailyHistoryData> FilterListForTableView(List<APIResponseBattleTowerDailyHistoryData> src)
	{
		if (src == null)
		{
			return null;
		}
		List<APIResponseBattleTowerDailyHistoryData> filtered = new List<APIResponseBattleTowerDailyHistoryData>();
		DateTime createDay = DateTime.Parse(masterDataManager.Instance.UserStatus.playerInfo.createTime);
		// The time of day is dropped so every entry on the creation day passes: a creation time of
		// 14:30 still admits an entry dated that day at 00:00.
		createDay = new DateTime(createDay.Year, createDay.Month, createDay.Day);
		foreach (APIResponseBattleTowerDailyHistoryData apiresponseBattleTowerDailyHistoryData in src)
		{
			DateTime historyDate = DateTime.Parse(apiresponseBattleTowerDailyHistoryData.date);
			if (historyDate >= createDay)
			{
				filtered.Add(apiresponseBattleTowerDailyHistoryData);
			}
			// The cap is checked after each entry, before Init sorts. The 50 kept are therefore
			// the first matches in the order the list arrives, not necessarily the newest.
			if (filtered.Count >= UIDialogPVPPtHistory.ITEM_MAX_NUM)
			{
				break;
			}
		}
		return filtered;
	}

	/// <summary>
	/// Returns false for a null entry; otherwise returns whether its date string parses, after
	/// logging the parsed date and the result.
	/// </summary>
	private bool IsValied(APIResponseBattleTowerDailyHistoryData data)
	{
		if (data == null)
		{
			LogHelper.Log("data null");
			return false;
		}
		DateTime dateTime;
		bool isParsed = DateTime.TryParse(data.date, out dateTime);
		LogHelper.Log(string.Concat(new object[]
		{
			"datetime : date ",
			dateTime.ToShortDateString(),
			"   result : ",
			isParsed
		}));
		return isParsed;
	}

	private void OnClickClose()
	{
		this.OnClick_BackButton();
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
	/// Returns null for an index outside the list. Otherwise it reuses a pooled row, reactivating
	/// it, or creates a new one, then names the row by index and assigns its entry.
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
		UIPartsPVPPtHistoryItem uipartsPVPPtHistoryItem;
		if (this.TableView.HasPooledObj())
		{
			GameObject pooledObj = this.TableView.GetPooledObj();
			pooledObj.SetActive(true);
			uipartsPVPPtHistoryItem = pooledObj.GetComponent<UIPartsPVPPtHistoryItem>();
		}
		else
		{
			uipartsPVPPtHistoryItem = RsGUIManager.CreateUI<UIPartsPVPPtHistoryItem>("UIPartsPVPPtHistoryItem", null, true);
		}
		uipartsPVPPtHistoryItem.name = "UIPartsPVPPtHistoryItem" + index;
		uipartsPVPPtHistoryItem.Result = this.ListForTableView[index];
		return uipartsPVPPtHistoryItem.gameObject;
	}

	/// <summary>
	/// Removed rows go back to the pool for CellForRowAtIndexPath to reuse.
	/// </summary>
	public void CellRemove(int index, GameObject obj)
	{
		this.TableView.AddObjToPool(obj);
	}

	[SerializeField]
	private UITableViewWrapper TableView;

	public List<APIResponseBattleTowerDailyHistoryData> ListForTableView;

	[SerializeField]
	private UICompositeToggle noHistroyToggle;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	private static readonly int CANVAS_FADE_ITEM_NUM = 7;

	private static readonly int ITEM_MAX_NUM = 50;
}
