using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows daily point history, newest first, limited to days on or after the account creation date.
/// </summary>
public class UIDialogPVPPtHistory : UIDialog, UITableViewListener
{
	protected override IEnumerator Init()
	{
		this.TableView.Listener = this;
		yield return null;
		bool existItem = false;
		// A null list stays null, so the table is not built and the empty-state toggle stays off.
		this.ListForTableView = this.FilterListForTableView(this.ListForTableView);
		if (this.ListForTableView != null)
		{
			this.ListForTableView.Sort(delegate(APIResponseBattleTowerDailyHistoryData x, APIResponseBattleTowerDailyHistoryData y)
			{
				// Dates are parsed on every comparison; a string that cannot be parsed makes
				// DateTime.Parse throw.
				DateTime lhs = DateTime.Parse(x.date);
				DateTime rhs = DateTime.Parse(y.date);
				return -lhs.CompareTo(rhs);
			});
			yield return this.TableView.Rebuild(0, true);
			existItem = true;
		}
		this.noHistroyToggle.booleanValue = existItem;
		if (this.ListForTableView != null)
		{
			List<UIWidget> widgetList = new List<UIWidget>();
			List<UIWidget> list = this.TableView.GetWidgetList();
			// Only the first CANVAS_FADE_ITEM_NUM (7) cells get the fade animation; later cells
			// just appear.
			for (int i = 0; i < list.Count; i++)
			{
				if (i >= UIDialogPVPPtHistory.CANVAS_FADE_ITEM_NUM)
				{
					break;
				}
				widgetList.Add(list[i]);
			}
			this.canvas.AddTargetList(0, widgetList, null, null);
			this.canvas.CanvasIn();
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The fade runs only when Init found a list.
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
		List<APIResponseBattleTowerDailyHistoryData> list = new List<APIResponseBattleTowerDailyHistoryData>();
		DateTime dateTime = DateTime.Parse(masterDataManager.Instance.UserStatus.playerInfo.createTime);
		// Drops the time of day so every history entry from the creation day is kept.
		dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
		foreach (APIResponseBattleTowerDailyHistoryData apiresponseBattleTowerDailyHistoryData in src)
		{
			DateTime dateTime2 = DateTime.Parse(apiresponseBattleTowerDailyHistoryData.date);
			if (dateTime2 >= dateTime)
			{
				list.Add(apiresponseBattleTowerDailyHistoryData);
			}
			// Stops after ITEM_MAX_NUM (50) kept entries, taken in the order the source list gives
			// them.
			if (list.Count >= UIDialogPVPPtHistory.ITEM_MAX_NUM)
			{
				break;
			}
		}
		return list;
	}

	private bool IsValied(APIResponseBattleTowerDailyHistoryData data)
	{
		if (data == null)
		{
			LogHelper.Log("data null");
			return false;
		}
		DateTime dateTime;
		bool flag = DateTime.TryParse(data.date, out dateTime);
		LogHelper.Log(string.Concat(new object[]
		{
			"datetime : date ",
			dateTime.ToShortDateString(),
			"   result : ",
			flag
		}));
		return flag;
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
		// Cells are reused from the table's pool when one is available, and only created new
		// otherwise.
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
