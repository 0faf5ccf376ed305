/*
 * Holds one team's aggregate guild battle results together with its member list. It derives the
 * team's overdrive total by summing its members.
 */
using System.Collections.Generic;

/// <summary>
/// チーム毎の戦績
/// </summary>
public class uGuildbattleTeamResultStatus : APIResponseBase
{
    public int attackBonus;
    public int attackBonusLimit;
    public int chainNum;
    public int defenseBonus;
    public int defenseBonusLimit;
    public int guildbattleId;
    public int guildbattleTeamStatusId;
    public int maxChainCount;
    /// <summary>
    /// Must be set for uGuildbattleTeamResult's MVP lookups and flag updates.
    /// </summary>
    public List<uGuildbattleTeamResultMember> memberList;
    public int teamPoint;
    public int totalAddPoint;
    public int totalAttackCount;
    public int totalBackAttackCount;
    public int totalDefenseCount;
    public int totalRevengeCount;
    public int totalSubPoint;
    public int totalSupportCount;
    public int eventPoint;

    /// <summary>
    /// チーム全体の逆撃獲得回数を返す処理
    /// </summary>
    public int totalOverDriveCount
    {
        get
        {
            // A null memberList yields 0. For members with counts 2, 0 and 3, the total is 5.
            int Value = 0;
            if (memberList != null)
            {
                foreach (uGuildbattleTeamResultMember data in memberList)
                {
                    Value += data.overDriveCount;
                }
            }
            return Value;
        }
    }
}
