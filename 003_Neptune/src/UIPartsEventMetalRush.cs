/*
 * SetPointHiLow fills three labels on this event panel. The point total and king egg count come
 * from the first ranking entry. The reward label shows the first reward of the earliest status not
 * yet received, or the fixed all-received text when no status has receiveFlg 0. Missing data
 * leaves zeros, and any label that is not assigned is skipped.
 */
using UnityEngine;

/// <summary>
/// イベントパーツ
/// </summary>
public class UIPartsEventMetalRush : UIPartsEventQuestBase 
{
	[SerializeField] private UILabel KingEgg_nowWin;
	[SerializeField] private UILabel KingEgg_reward;
	[SerializeField] private UILabel HIAndLOW_Point;
	/// <summary>
	/// ポイント表記
	/// </summary>
	public void SetPointHiLow()
	{
		int KingEgg_nowWinInt = 0;
		int HIAndLOW_PointInt = 0;
		string rewardString = "全ての報酬獲得済み";
		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
			uMetalRushRankingDataList rankingData = masterDataManager.Instance.MetalRushRankingDataList;
			if( rankingData != null )
			{
				KingEgg_nowWinInt = rankingData.ranking[0].kingEggCount;
				HIAndLOW_PointInt = rankingData.ranking[0].point;
			}
		}
		if (masterDataManager.Instance.MetalRushSubjugationReward != null)
		{
			var rewardStatusList = masterDataManager.Instance.MetalRushSubjugationReward.rewardStatus;
			uMetalRushSubjugationRewardStatus data = null;
			foreach (uMetalRushSubjugationRewardStatus rewardStatus in rewardStatusList)
			{
				// The first status in list order with receiveFlg 0 is the next reward. For
				// example, flags 1,1,0,0 pick the third status.
				if (rewardStatus.receiveFlg == 0)
				{
					data = rewardStatus;
					break;
				}
			}
			if (data != null)
			{
				// Only the first reward of that status is shown, formatted as a name with an
				// amount.
				uMetalRushSubjugationRewardList reward = data.rewardList[0];
				rewardString = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, reward.assetNum);
			}
		}

		if (HIAndLOW_Point != null)
		{
			HIAndLOW_Point.text = HIAndLOW_PointInt.ToString();
		}
		if (KingEgg_nowWin != null)
		{
			KingEgg_nowWin.text = KingEgg_nowWinInt.ToString();
		}
		if (KingEgg_reward != null)
		{
			KingEgg_reward.text = rewardString;
		}
	}
}
