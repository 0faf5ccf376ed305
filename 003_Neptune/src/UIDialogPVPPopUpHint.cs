/*
 * Shows the league the player would move up to next and up to two of its rewards. Init reads the
 * player's rank, follows its NextRank to the next league, and passes that rank to the league view
 * and to the reward lookup. The first two rewards fill the two asset views. A view without a
 * matching reward is hidden, so with a single reward only View_Asset1 stays visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPPopUpHint : UIDialog
{
	[SerializeField]
	private UIViewColosseumLeagueSummary viewLeague;

	[SerializeField]
	private UIViewAssetSummary View_Asset1;

	[SerializeField]
	private UIViewAssetSummary View_Asset2;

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
		if (rewardList.Count >= 1)
		{
			this.View_Asset1.AssetNum = rewardList[0].AssetNum;
			this.View_Asset1.AssetCategoryId = (int)rewardList[0].AssetCategoryId;
			this.View_Asset1.AssetValue = rewardList[0].AssetValue;
		}
		else
		{
			this.View_Asset1.gameObject.SetActive(false);
		}
		if (rewardList.Count >= 2)
		{
			this.View_Asset2.AssetNum = rewardList[1].AssetNum;
			this.View_Asset2.AssetCategoryId = (int)rewardList[1].AssetCategoryId;
			this.View_Asset2.AssetValue = rewardList[1].AssetValue;
		}
		else
		{
			this.View_Asset2.gameObject.SetActive(false);
		}
		yield break;
	}
}
