/*
 * Shows the league ranking. Init waits for the ranking-list API call, then sets the player's
 * ranking order on the self row and the player's user id on the self view. Finally it builds one
 * row per ranking entry. ApiAccess only waits: both callbacks just clear the flag, so an error
 * also ends the wait. createRankingList reads the list from the master data manager, not from the
 * response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPRanking : UIDialog
{
	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UILabel Label_rankName;

	[SerializeField]
	private UILabel Label_upgradeRange;

	[SerializeField]
	private UILabel Label_downgradeRange;

	[SerializeField]
	private UIPartsPVPRankingItem PartsRankingMe;

	[SerializeField]
	private UIViewColosseumLeagueUserStatusSummary VeiwPvpMe;

	protected override IEnumerator Init()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.ApiAccess());
		uBattleTowerUserStatusData userData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		if (this.PartsRankingMe)
		{
			this.PartsRankingMe.SetRankingOrder(userData.rankingNum);
		}
		if (this.VeiwPvpMe)
		{
			this.VeiwPvpMe.TargetUserId = Neptune.OAuth.NpOAuth.Instance.UserId;
		}
		this.createRankingList();
		LogHelper.Log("UIDialogPVPRanking.Init() ok");
		yield break;
	}

	private IEnumerator ApiAccess()
	{
		bool waiting = true;
		APIRequestBattleTowerRankingList request = new APIRequestBattleTowerRankingList();
		// Asks for the ranking starting from position 1.
		request.begin = 1;
		APIAgent.Instance.Access<uBattleTowerRankingList>(request, delegate(uBattleTowerRankingList res)
		{
			waiting = false;
		}, delegate(APIError e)
		{
			waiting = false;
		}, null, false, false, false, false, -1, -1, 0f, false);
		while (waiting)
		{
			yield return null;
		}
		yield break;
	}

	private void createRankingList()
	{
		// Nothing is built when the list is null or empty.
		if (masterDataManager.Instance.BattleTowerRankingList == null || masterDataManager.Instance.BattleTowerRankingList.rankingList.Count == 0)
		{
			return;
		}
		foreach (uBattleTowerRankingListData data in masterDataManager.Instance.BattleTowerRankingList.rankingList)
		{
			UIPartsPVPRankingItem uipartsPVPRankingItem = RsGUIManager.CreateUI<UIPartsPVPRankingItem>("UIPartsPVPRankingItem", this.grid.gameObject, true);
			uipartsPVPRankingItem.Data = data;
		}
		this.grid.Reposition();
	}
}
