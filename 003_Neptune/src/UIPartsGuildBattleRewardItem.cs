/*
 * Fills one guild battle reward slot once a caller has set RewardType. SetView waits for that,
 * then picks rewards from the master reward list for the team's grade. WIN and LOSE use battle
 * result rewards with values 1 and 2. COUNT looks for the streak reward for the next win, and
 * FIRST uses a first-time action reward. The chosen asset goes to the asset view and a label names
 * the reward kind. Toggles then hide or switch parts of the slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsGuildBattleRewardItem : MonoBehaviour
{
	[SerializeField]
	private UIViewAssetSummary View_AssetSummary;
	[SerializeField]
	private UILabel Label_RewardType;
	[SerializeField]
	private GameObject Go_WinCount;			// 初勝利処理の時に消すためのプレハブ
	[SerializeField]
	private UICompositeToggle Toggle_Inner;
	[SerializeField]
	private UICompositeToggle Toggle_Reward;

	public eRewardType RewardType = eRewardType.NONE;

	public enum eRewardType
	{
		NONE,
		WIN,
		LOSE,
		COUNT,
		FIRST,
	}

	public IEnumerator SetView() {
		// Polls once per frame, so the coroutine never continues while RewardType stays NONE.
		while (RewardType == eRewardType.NONE) {
			yield return null;
		}

		// The team grade is matched against guildbattleLeagueId when filtering rewards.
		int teamGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
		// Only continuousWin2 drives the streak lookup; continuousWin is just logged.
		int continuesWinCnt = masterDataManager.Instance.UserTeamInfo.teamData.continuousWin2;
		LogHelper.Log (@"drararen_log @@@@@ RewardType : " + RewardType);
		switch (RewardType) {
		case eRewardType.WIN:
			List<GuildbattleRewardData> resultReward = masterDataManager.Instance.MasterGuildbattleRewardList.
				FindAll ( (x) => x.rewardType.Equals(GuildbattleRewardData.eRewardType.BattleResult) && x.guildbattleLeagueId == teamGrade && x.rewardValue == 1 ); // 1 は勝利
			LogHelper.Log (@"drararen_log @@@@@ resultReward.Count : " + resultReward.Count);
			// Only the first match is applied; the break sits inside the null check, so the loop
			// stops after filling the view.
			foreach (var result in resultReward) {
				if (View_AssetSummary != null) {
					View_AssetSummary.AssetNum = result.assetNum;
					View_AssetSummary.AssetCategoryId = (int)result.assetCategoryId;
					View_AssetSummary.AssetValue = result.assetValue;
					break;
				}
			}
			if (Label_RewardType != null) {
				Label_RewardType.text = "勝利報酬";
			}
			break;
		case eRewardType.LOSE:
			List<GuildbattleRewardData> losResultReward = masterDataManager.Instance.MasterGuildbattleRewardList.
				FindAll ( (x) => x.rewardType.Equals(GuildbattleRewardData.eRewardType.BattleResult) && x.guildbattleLeagueId == teamGrade && x.rewardValue == 2 ); // 2 は敗北
			LogHelper.Log (@"drararen_log @@@@@ resultReward.Count : " + losResultReward.Count);
			foreach (var result in losResultReward) {
				
				if (View_AssetSummary != null) {
					View_AssetSummary.AssetNum = result.assetNum;
					View_AssetSummary.AssetCategoryId = (int)result.assetCategoryId;
					View_AssetSummary.AssetValue = result.assetValue;
					break;
				}
			}
			if (Label_RewardType != null) {
				Label_RewardType.text = "参戦報酬";
			}
			break;
		case eRewardType.COUNT:
			LogHelper.Log (@"drararen_log @@@@@ continuesWinCnt : " + masterDataManager.Instance.UserTeamInfo.teamData.continuousWin);
			LogHelper.Log (@"drararen_log @@@@@ continuesWinCnt2 : " + masterDataManager.Instance.UserTeamInfo.teamData.continuousWin2);

			int assetNum = 0;
			int assetCategoryId = 0;
			int assetValue = 0;
			int rewardValue = 0;
			bool isToggleChange = true;

			List<GuildbattleRewardData> winReward = masterDataManager.Instance.MasterGuildbattleRewardList.
				FindAll ((x) => x.rewardType.Equals (GuildbattleRewardData.eRewardType.WinsCounts) && x.guildbattleLeagueId == teamGrade);
			
			foreach (var resultWin in winReward) {
				LogHelper.Log (@"drararen_log @@@@@ _data.rewardValue : " + resultWin.rewardValue);

				// Looks for the reward reached by the next win. With a streak of 3 and thresholds
				// 2 and 5, no entry equals 4, so the fallback keeps 2.
				if (resultWin.rewardValue.Equals (continuesWinCnt + 1)) {
					if (View_AssetSummary != null) {
						View_AssetSummary.AssetNum = resultWin.assetNum;
						View_AssetSummary.AssetCategoryId = (int)resultWin.assetCategoryId;
						View_AssetSummary.AssetValue = resultWin.assetValue;
					}

					if (Label_RewardType != null) {
						Label_RewardType.text = resultWin.rewardValue.ToString () + "連勝報酬";
					}

					// Clearing rewardValue skips the fallback block below, and isToggleChange
					// false keeps Toggle_Reward unchanged.
					assetNum = 0;
					assetCategoryId = 0;
					assetValue = 0;
					rewardValue = 0;
					isToggleChange = false;
					break;
				} else if ( resultWin.rewardValue < continuesWinCnt + 1 && rewardValue < resultWin.rewardValue ){
					assetNum = resultWin.assetNum;
					assetCategoryId = (int)resultWin.assetCategoryId;
					assetValue = resultWin.assetValue;
					rewardValue = resultWin.rewardValue;
				}
			}


			// 対象の報酬が見つからなかった場合、過去で一番大きい
			if (rewardValue != 0) {
				if (View_AssetSummary != null) {
					View_AssetSummary.AssetNum = assetNum;
					View_AssetSummary.AssetCategoryId = assetCategoryId;
					View_AssetSummary.AssetValue = assetValue;
				}

				if (Label_RewardType != null) {
					Label_RewardType.text = rewardValue.ToString () + "連勝報酬";
				}
			} else {
				// No exact match and no lower threshold turns the reward toggle off.
				if (isToggleChange == true && Toggle_Reward != null) {
					Toggle_Reward.booleanValue = false;
				}
			}

			// Hidden only when the streak count is exactly 2.
			if (continuesWinCnt == 2 && Go_WinCount != null) {
				Go_WinCount.SetActive (false);
			}

			break;
		case eRewardType.FIRST:
			// 初回処理のための報酬
			ExtendRewardData extendReward = UISupporter.GetFirstTimeActionReward (5);

			if (extendReward != null) {
				if (View_AssetSummary != null) {
					View_AssetSummary.AssetNum = extendReward.AssetNum;
					View_AssetSummary.AssetCategoryId = (int)extendReward.AssetCategoryId;
					View_AssetSummary.AssetValue =  extendReward.AssetValue;
				}
			}
			if (Label_RewardType != null) {
				Label_RewardType.text = "初回参戦報酬";
			}

			if (Toggle_Inner != null) {
				Toggle_Inner.booleanValue = true;
			}
			break;
		}

		// Waits one more frame before the coroutine ends.
		yield return null;
	}
}
