using System.Collections.Generic;

/// <summary>
/// ギルバトランキング情報群
/// </summary>
public class uGuildbattleRankingList : APIResponseBase
{
    // フィールド
    public List<uGuildbattleRanking> rankingList = new List<uGuildbattleRanking>();

    /// <summary>
    /// 後処理
    /// </summary>
    /// <param name="activityId"></param>
    public override void PostProc(string activityId)
    {
        // マスターにいれる
        masterDataManager.Instance.UserGuildbattleRankingList = this;
    }
}
