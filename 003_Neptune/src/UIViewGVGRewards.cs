/*
 * Shows three guild battle rewards: one for participation, one for a win, and one for the next
 * win-streak step. Each is found in MasterGuildbattleRewardList by reward type, the team's grade
 * and a rewardValue, and only while today's battle count is below 3. When a reward is not found,
 * an asset summary is hidden and a no-reward label is shown. When a reward is found, its category,
 * count and value are copied into an asset summary.
 */
using Network.ApiRequestEnum.GvGActionDecideApi;
using UnityEngine;
using Network;
using Network.ApiRequestEnum;
using VikingProject;

public class UIViewGVGRewards : MonoBehaviour
{
	[SerializeField]
	UIViewAssetSummary Asset_JoinReward;
	[SerializeField]
	UILabel Label_NoJoinReward;
	[SerializeField]
	UIViewAssetSummary Asset_WinReward;
	[SerializeField]
	UILabel Label_NoWinReward;
	[SerializeField]
	UIViewAssetSummary Asset_ContinuousWinReward;
	[SerializeField]
	UILabel Label_NoContinuousWinReward;

    public void ApplyParam()
    {
        uGuildbattleEntryInfo	_entry	= masterDataManager.Instance.UserGuildbattleEntryInfo;

		// A null entry info leaves battleCnt at 0, so the rewards are still looked up.
		uGuildbattleData data = _entry == null ? null : _entry.guildbattleData;
		int battleCnt = 0;
		if(_entry!=null) 
		{
			battleCnt = _entry.todayUserBattleCnt;
		}


		// Without team data the grade defaults to 1 and the streak to 0.
		int _teamGrade = 1;
		int _continuesWinCnt = 0;
		if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
		{
			_teamGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
			_continuesWinCnt = masterDataManager.Instance.UserTeamInfo.teamData.continuousWin2;
		}

		GuildbattleRewardData participationReward = null;
		// At 3 or more battles today, all three lookups are skipped. Every reward stays null and
		// each no-reward label is shown.
		if (battleCnt < 3)
		{
			// Find returns the first match or null. The participation row is the one whose
			// rewardValue is 1, and the win row below uses 2.
			participationReward = masterDataManager.Instance.MasterGuildbattleRewardList.Find(x => x.rewardType == GuildbattleRewardData.eRewardType.BattleResult && x.guildbattleLeagueId == _teamGrade && x.rewardValue == 1);
		}

		GuildbattleRewardData winReward = null;
		if (battleCnt < 3)
		{
			winReward = masterDataManager.Instance.MasterGuildbattleRewardList.Find(x => x.rewardType == GuildbattleRewardData.eRewardType.BattleResult && x.guildbattleLeagueId == _teamGrade && x.rewardValue == 2);
		}

		GuildbattleRewardData continuousWinReward = null;
		if (battleCnt < 3)
		{
			// The streak reward targets the next step, so a continuousWin2 of 4 looks for
			// rewardValue 5.
			int nextCount = _continuesWinCnt + 1;
			continuousWinReward = masterDataManager.Instance.MasterGuildbattleRewardList.Find(x => x.rewardType == GuildbattleRewardData.eRewardType.WinsCounts && x.guildbattleLeagueId == _teamGrade && x.rewardValue == nextCount);
		}

		if (participationReward == null)
		{
			Asset_WinReward.gameObject.SetActive(false);
			Label_NoJoinReward.gameObject.SetActive(true);
		}
		else
		{
			Asset_WinReward.AssetCategoryId = (int)participationReward.assetCategoryId;
			Asset_WinReward.AssetNum		= participationReward.assetNum;
			Asset_WinReward.AssetValue		= participationReward.assetValue;
		}

        if (winReward == null)
        {
			Asset_JoinReward.gameObject.SetActive(false);
			Label_NoWinReward.gameObject.SetActive(true);
		}
        else
        {
			Asset_JoinReward.AssetCategoryId = (int)winReward.assetCategoryId;
			Asset_JoinReward.AssetNum		= winReward.assetNum;
			Asset_JoinReward.AssetValue		= winReward.assetValue;
		}

        if (continuousWinReward == null)
        {
			Asset_ContinuousWinReward.gameObject.SetActive(false);
			Label_NoContinuousWinReward.gameObject.SetActive(true);
		}
        else
        {
			Asset_ContinuousWinReward.AssetCategoryId = (int)continuousWinReward.assetCategoryId;
			Asset_ContinuousWinReward.AssetNum		= continuousWinReward.assetNum;
			Asset_ContinuousWinReward.AssetValue	= continuousWinReward.assetValue;
		}
	}
}
