/*
 * Shows the rewards of the league after the player's current one. Init follows the current rank's
 * NextRank to the next league and sets that rank on the league view. It then adds one reward row
 * per master reward of that rank to the grid and repositions it once. The row tap handler does
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPRookieReward : UIDialog
{
	[SerializeField]
	private UIViewColosseumLeagueSummary viewLeague;

	[SerializeField]
	private UIGrid grid;

	protected override IEnumerator Init()
	{
		uBattleTowerUserStatusData pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		BattleTowerRankData _battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(pvpStatus.rank);
		BattleTowerRankData _nextBattleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(_battleTowerRankData.NextRank);
		if (this.viewLeague)
		{
			this.viewLeague.Rank = (_nextBattleTowerRankData.Rank);
		}
		List<BattleTowerRankRewardData> rewardList = masterDataManager.Instance.GetPvpRewardListForRank(_nextBattleTowerRankData.Rank);
		foreach (BattleTowerRankRewardData reward in rewardList)
		{
			UIPartsPvpRankRewardListItem parts = RsGUIManager.CreateUI<UIPartsPvpRankRewardListItem>("UIPartsPvpRankRewardListItem", this.grid.gameObject, true);
			parts.SetData(reward);
		}
		this.grid.Reposition();
		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	public void OnClick_Parts(UIPartsPVPLeagueListItem _icon)
	{
	}
}
