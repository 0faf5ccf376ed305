/*
 * Fills the dialog with data for the league after the player's current rank, read from the stored
 * battle-tower status. When the current rank has no next league, Init exits at once and leaves
 * every label as set in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPNextLeague : UIDialog
{
    protected override IEnumerator Init()
    {
        var pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
        var pvpLeagueStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerRankStatus;

        var currentRankData = masterDataManager.Instance.GetBattleTowerRankData(pvpStatus.rank);
        BattleTowerRankData nextRankData = null;

        if (!currentRankData.ExistsNextLeague) yield break;

        nextRankData = masterDataManager.Instance.GetBattleTowerRankData(currentRankData.NextRank);

        LabelLeagueName.text = nextRankData.RankName;

        RsAssetManager.Instance.LoadLeagueRankIconAsync(
            nextRankData.Rank,
            (Texture2D x) =>
            {
                TextureLeague.mainTexture = x;
            });

        // Thousands separators, so a capacity of 12000 shows as "12,000".
        LabelNumber.text = "定員 " + string.Format("{0:#,0}", nextRankData.FixedNumber) + "人";
        LabelPower.text = string.Format("{0:#,0}", 50000);
        LabelPt.text = "滞在Pt " + string.Format("{0:#,0}", 200) + "Pt";

        // Reward
        var rewardList = masterDataManager.Instance.GetPvpRewardListForRank(nextRankData.Rank);
        // Only the first reward of the next rank is shown.
        if (rewardList != null && rewardList.Count > 0)
        {
            SummaryReward.AssetCategoryId = (int)rewardList[0].AssetCategoryId;
            SummaryReward.AssetNum = (int)rewardList[0].AssetNum;
            SummaryReward.AssetValue = (int)rewardList[0].AssetValue;
        }

        // Each bonus is divided by 100 and shown as a percentage, so 250 becomes "+2.5%".
        // LabelBonusValueList needs at least three entries.
        LabelBonusValueList[0].text = "+" + (nextRankData.GuildbattleStatusBonus / 100.0f) + "%";
        LabelBonusValueList[1].text = "+" + (nextRankData.TensionBonus / 100.0f) + "%";
        LabelBonusValueList[2].text = "+" + (nextRankData.RaidbossStatusBonus / 100.0f) + "%";
    }

    [SerializeField] UILabel LabelLeagueName;
    [SerializeField] UITexture TextureLeague;
    [SerializeField] UILabel LabelNumber;
    [SerializeField] UILabel LabelPower;
    [SerializeField] UILabel LabelPt;
    // 報酬
    [SerializeField] UIViewAssetSummary SummaryReward;
    // NexRankBonus
    [SerializeField] List<UILabel> LabelBonusTitleList;
    [SerializeField] List<UILabel> LabelBonusValueList;
}
