/*
 * Lists the log entries of a guild battle. When GuildbattleId is 0, the list follows the current
 * battle through the socket service: Init subscribes to its live-list callback and OnTerminate
 * unsubscribes. When GuildbattleId is nonzero, one API request fetches the log for that battle.
 * Both paths hand the result to OnReceiveLiveList, which stores it and rebuilds the table. The
 * table then pulls rows through the UITableViewListener methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGLiveList : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private GameObject PartsPrefab;

	[SerializeField]
	private UICompositeToggle Toggle_Title;

	[SerializeField]
	private UICompositeToggle Toggle_ListType;

	[SerializeField]
	private UILabel Label_NoData;

	private List<APISocketCallbackGvGLiveData> ListForTableView;

	public int GuildbattleId;

	public uGuildbattleHistoryDetail TeamResult;

	private int MyTeamId;

	private APISocketParameterGvGLiveList.HistoryType selectedHistoryType = APISocketParameterGvGLiveList.HistoryType.ALL;

	protected override void OnStart()
	{
		base.OnStart();
		if ((bool)UIFaceGuildBattleHeader.Instance)
		{
			UIFaceGuildBattleHeader.Instance.SetFrontOf(this);
		}
	}

	protected override IEnumerator Init()
	{
		if (GuildbattleId == 0)
		{
			if (UIScreenGuildBattle.GvgStatus == null)
			{
				InitFailed();
				yield break;
			}
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveLiveListCallback += OnReceiveLiveList;
		}
		// The own-team id comes from the stored team data for a past battle and from the live
		// status for the current one. CellForRowAtIndexPath uses it to mark the player's own
		// entries.
		MyTeamId = ((GuildbattleId != 0) ? masterDataManager.Instance.UserTeamInfo.teamData.teamId : UIScreenGuildBattle.GvgStatus.MyTeamId);
		Toggle_ListType.indexValue = 0;
		TableView.Listener = this;
		RsUtil.StartCoroutineSafe(this, Reload());
	}

	protected override void OnTerminate()
	{
		if (GuildbattleId == 0 && RsSingleton<UIAPISocketGvG>.Instance != null)
		{
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveLiveListCallback -= OnReceiveLiveList;
		}
	}

	private void OnClick_ListType()
	{
		// The list type cycles 0, 1, 2 and back to 0, and the title toggle follows it.
		if (Toggle_ListType.indexValue == 2)
		{
			Toggle_ListType.indexValue = 0;
		}
		else
		{
			Toggle_ListType.indexValue++;
		}
		Toggle_Title.indexValue = Toggle_ListType.indexValue;
		// The history type value is the index plus one, so index 2 sends 3.
		selectedHistoryType = (APISocketParameterGvGLiveList.HistoryType)(Toggle_ListType.indexValue + 1);
		RsUtil.StartCoroutineSafe(this, Reload());
	}

	private IEnumerator Reload()
	{
		((Component)Label_NoData).gameObject.SetActive(false);
		// The list is cleared and the table rebuilt empty before each request, so old rows vanish
		// while the new data is pending.
		ListForTableView = null;
		yield return TableView.Rebuild(0, true);
		if (GuildbattleId == 0)
		{
			// The socket result arrives later through the subscribed OnReceiveLiveList, not
			// through this call.
			RsSingleton<UIAPISocketGvG>.Instance.RequestLiveList(selectedHistoryType);
			yield break;
		}
		APIRequestGuildBattleAttackLog request = new APIRequestGuildBattleAttackLog();
		request.guildbattleId = GuildbattleId;
		request.historyType = (int)selectedHistoryType;
		APIAgent.Instance.Access<APISocketCallbackGvGLiveList>(request, OnReceiveLiveList, delegate
		{
		}, (List<APIAccessRequestUnit>)null, false, false, false, false, -1, -1, 0f, false);
	}

	private void OnReceiveLiveList(APISocketCallbackGvGLiveList liveList)
	{
		// An empty or missing history list only shows the no-data label; the table stays empty
		// from Reload.
		if (liveList.historyList == null || liveList.historyList.Count == 0)
		{
			((Component)Label_NoData).gameObject.SetActive(true);
			return;
		}
		ListForTableView = liveList.historyList;
		TableView.Rebuild(0, true);
	}

	public int NumberOfCell()
	{
		return (ListForTableView != null) ? ListForTableView.Count : 0;
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		// Out-of-range indices, or no data at all, yield no cell.
		if (ListForTableView == null || ListForTableView.Count <= index || index < 0)
		{
			return null;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(PartsPrefab);
		gameObject.GetComponent<UIPartsGVGLiveItem>().SetData(ListForTableView[index].teamId == MyTeamId, ListForTableView[index], TeamResult);
		return gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		UnityEngine.Object.Destroy(obj);
	}
}
