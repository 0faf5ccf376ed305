/*
 * Shows the player's raid boss defeat history in a table view, in one of three modes: area bosses,
 * rare bosses, or both merged with the newest defeat first. Init waits for the history request,
 * then Apply picks the list for listIndex from masterDataManager's UserRaidbossHistory, and the
 * table pulls its cells through the UITableViewListener methods. OnClick_Change cycles the mode
 * and rebuilds through co_CreateSortList. When the chosen list is empty, ListForTableView stays
 * null, so the table shows no cells and toggleLabelAlert is shown instead.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class UIDialogMonsterSubjugationBeatoffHistory : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private GameObject PartsPrefab;

	[SerializeField]
	private UICompositeToggle toggleLabelAlert;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	private UICompositeToggle toggleRaidButton;

	/// <summary>
	/// Current mode: 0 area bosses, 1 rare bosses, 2 both merged; Apply also copies it into
	/// toggleRaidButton.indexValue.
	/// </summary>
	private int listIndex;

	/// <summary>
	/// Null means no rows. Modes 0 and 1 point this at the manager's own list, while mode 2 builds
	/// a new sorted list.
	/// </summary>
	private System.Collections.Generic.List<uRaidbossHistoryData> ListForTableView;

	protected override System.Collections.IEnumerator Init()
	{
		APIRequestRaidbossHistory request = new APIRequestRaidbossHistory();
		// Apply runs only after this request has completed.
		yield return APIAgent.Instance.Access<uUserRaidbossHistory>(request, delegate(uUserRaidbossHistory res)
		{
		}, delegate(APIError e)
		{
		});
		// The dialog always opens in the merged mode.
		listIndex = 2;
		Apply();
		TableView.Listener = this;
		yield return TableView.Rebuild();
		canvasAnim.CanvasIn();
		// Rebuild must finish first, so that canvas2 targets the cell widgets it created.
		canvas2.AddTargetList(0, TableView.GetWidgetList());
		canvas2.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		checkSubTutorial();
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}

	private void ChangeSortType()
	{
		RsUtil.StartCoroutineSafe(this, co_CreateSortList());
	}

	private IEnumerator co_CreateSortList()
	{
		// Apply never sets this back to null, so it is cleared and the table rebuilt empty here.
		// Without that, switching to an empty mode would keep showing the previous mode's rows
		// beside the alert.
		ListForTableView = null;
		yield return TableView.Rebuild();
		Apply();
		yield return TableView.Rebuild();
		// The old targets belong to cells destroyed by the rebuilds, so they are dropped before
		// the new cells are added.
		canvas2.ClearTargetList();
		canvas2.AddTargetList(0, TableView.GetWidgetList());
		canvas2.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}

	private void checkSubTutorial()
	{
	}

	private void OnClick_Change()
	{
		listIndex++;
		// Wraps after the last mode: from 2 the index goes to 3, which resets to 0.
		if (listIndex > 2)
		{
			listIndex = 0;
		}
		ChangeSortType();
	}

	public int NumberOfCell()
	{
		if (ListForTableView == null)
		{
			return 0;
		}
		return ListForTableView.Count;
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView == null)
		{
			return null;
		}
		// Out-of-range indexes in either direction yield no cell instead of throwing.
		if (ListForTableView.Count <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		// Each call makes a new prefab instance bound to one history entry; CellRemove destroys it
		// when the table discards the cell.
		GameObject gameObject = UnityEngine.Object.Instantiate(PartsPrefab);
		UIViewRaidHistoryListSummary component = gameObject.GetComponent<UIViewRaidHistoryListSummary>();
		component.RaidbossHistoryData = ListForTableView[index];
		return gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		UnityEngine.Object.Destroy(obj);
	}

	private void Apply()
	{
		toggleRaidButton.indexValue = listIndex;
		// The alert is hidden by default and shown only when the chosen list has no entries. Its
		// index depends on the mode: 1 for mode 0, 2 for mode 1, 0 for mode 2.
		toggleLabelAlert.gameObject.SetActive(false);
		switch (listIndex)
		{
		case 0:
			if (masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.areaBossList.Count > 0)
			{
				ListForTableView = masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.areaBossList;
			}
			else
			{
				toggleLabelAlert.gameObject.SetActive(true);
				toggleLabelAlert.indexValue = 1;
			}
			break;
		case 1:
			if (masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.rareBossList.Count > 0)
			{
				ListForTableView = masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.rareBossList;
			}
			else
			{
				toggleLabelAlert.gameObject.SetActive(true);
				toggleLabelAlert.indexValue = 2;
			}
			break;
		case 2:
		{
			System.Collections.Generic.List<uRaidbossHistoryData> list = new System.Collections.Generic.List<uRaidbossHistoryData>();
			if (masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.areaBossList.Count > 0)
			{
				foreach (uRaidbossHistoryData areaBoss in masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.areaBossList)
				{
					list.Add(areaBoss);
				}
			}
			if (masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.rareBossList.Count > 0)
			{
				foreach (uRaidbossHistoryData rareBoss in masterDataManager.Instance.UserRaidbossHistory.userRaidbossHistory.rareBossList)
				{
					list.Add(rareBoss);
				}
			}
			if (list.Count > 0)
			{
				// OrderByDescending is a stable sort, so on equal defeatTime the area entry stays
				// ahead of the rare one. For example, area [5] and rare [9, 5] give 9 (rare), 5
				// (area), 5 (rare).
				System.Collections.Generic.List<uRaidbossHistoryData> listSort = list.OrderByDescending((uRaidbossHistoryData x) => x.defeatTime).ToList();
				ListForTableView = listSort;
			}
			else
			{
				toggleLabelAlert.gameObject.SetActive(true);
				toggleLabelAlert.indexValue = 0;
			}
			break;
		}
		}
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section08");
	}

	private void OnClick_Castle()
	{
		UIMonsterSubjugation.OnClick_Castle();
	}
}
