/*
 * Fills the colosseum login bonus dialog during Init. It shows the user's current PVP rank in the
 * league view and the first entry of RewardList in the asset view. RewardList has to be assigned
 * before Init runs.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class UIDialogColosseumLoginBonus : UIDialog
{

	[SerializeField]
	private UIViewColosseumLeagueSummary View_League;

	[SerializeField]
	private UIViewAssetSummary View_Asset;
	public List<BattleTowerRankRewardData> RewardList { get; set; }

	protected override IEnumerator Init()
	{
		uBattleTowerUserStatusData pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		BattleTowerRankData _battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(pvpStatus.rank);

		if (View_League) {
			View_League.Rank = _battleTowerRankData.Rank;
		}

		if (RewardList != null) {
			// The loop breaks after its first pass, so only the first reward is shown. An empty or
			// null list leaves View_Asset unchanged.
			foreach (BattleTowerRankRewardData _reward in RewardList) {
				View_Asset.AssetNum = _reward.AssetNum;
				View_Asset.AssetCategoryId = (int)_reward.AssetCategoryId;
				View_Asset.AssetValue = _reward.AssetValue;
				break;
			}

		}
		yield break;
	}
		
}
