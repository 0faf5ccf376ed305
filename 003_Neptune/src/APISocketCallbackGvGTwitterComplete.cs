/*
 * Carries the rewards granted when a guild battle tweet completes; RewardName names only the first
 * reward and gives null for a null or empty list.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：ツイート完了
/// </summary>
public class APISocketCallbackGvGTwitterComplete : APISocketCallbackBase
{
    public List<uRewardListData> rewardList;

    // 一旦これだけ使うぜいｗ
    public string RewardName
    {
        get
        {
            if (rewardList == null) return null;
            if (rewardList.Count == 0) return null;
            return rewardList[0].GetRewardName();
        }
    }
}
