/// <summary>
/// ギルバト終了情報
/// </summary>
public class uGuildbattleTeamResult : APIResponseBase
{
	public int guildbattleLeagueId;
    public uGuildbattleData.GuildBattleRule guildbattleRule;
	/// <summary>
	/// These MVP fields hold user ids matched against memberList userId. Zero or below means there
	/// is no MVP of that kind.
	/// </summary>
	public int totalMvp;
    public int backMvp;
    public int frontMvp;
    public int revengeMvp;
    public int overDriveMvp;
    public int guildbattleBefore;
	public string guildbattleEnd;
	public int guildbattleEntryId;
	public int guildbattleId;
	/// <summary>
	/// Uses uGuildbattleHistory.eResult: 1 is win, 2 is lose, 3 is draw.
	/// </summary>
	public uGuildbattleHistory.eResult guildbattleResult;
	public string guildbattleStart;
	public int guildbattleTeamPoint;
	public int joinFlg;
	public int teamId;
	public string teamName;
	public int teamRank;
	public int rankingRank;
	public int getRankingPoint;
    public uGuildbattleTeamResultStatus teamStatus;
    public uUserStatusData userData;        // 勝敗で設定されたときのみ入る

    /// <summary>
    /// 中身のフラグ付け
    /// </summary>
    /// <param name="_isEnemy"></param>
    public void __UpdateInstance(bool _isEnemy)
	{
		// Requires teamStatus and its memberList to be set.
		foreach (uGuildbattleTeamResultMember mem in teamStatus.memberList)
		{
			// Every flag is recomputed from the MVP ids, so a flag is true only when userId
			// matches. One member can hold several MVP flags at once.
			mem.IsEnemy = _isEnemy;
			mem.IsTotalMvp = mem.userId == totalMvp;
			mem.IsAttackMvp = mem.userId == frontMvp;
			mem.IsRevengeMvp = mem.userId == revengeMvp;
			mem.IsBackMvp = mem.userId == backMvp;
			mem.IsOverDriveMvp = mem.userId == overDriveMvp;
		}
	}

    /// <summary>
    /// ギルド名
    /// </summary>
    public string TeamName
	{
		get 
		{
			// A null or empty name falls back to a fixed placeholder, so a blank name is never
			// returned.
			if (string.IsNullOrEmpty(teamName))
			{
				return "ギルド名未登録";
			}
			return teamName;
		}
	}

    /// <summary>
    /// トータルMVP
    /// </summary>
    public uGuildbattleTeamResultMember TotalMvp
	{
		get 
		{
			// An id of zero or below returns null without touching teamStatus. Otherwise, Find
			// returns null when no member has that id.
			if (totalMvp <= 0)
			{
				return null;
			}
			return teamStatus.memberList.Find(x => x.userId == totalMvp); 
		}
	}

    /// <summary>
    /// アタッカーMVP
    /// </summary>
    public uGuildbattleTeamResultMember AttackMvp
	{
		get 
		{
			if (frontMvp <= 0)
			{
				return null;
			}
			// The attacker MVP is taken from frontMvp.
			return teamStatus.memberList.Find(x => x.userId == frontMvp); 
		}
	}

    /// <summary>
    /// リベンジームMVP
    /// </summary>
    public uGuildbattleTeamResultMember RevengeMvp
	{
		get 
		{
			if (revengeMvp <= 0)
			{
				return null;
			}
			return teamStatus.memberList.Find(x => x.userId == revengeMvp); 
		}
	}

    /// <summary>
    /// サポーターMVP
    /// </summary>
    public uGuildbattleTeamResultMember SupportMvp
	{
		get 
		{
			if (backMvp <= 0)
			{
				return null;
			}
			// The supporter MVP is taken from backMvp.
			return teamStatus.memberList.Find(x => x.userId == backMvp); 
		}
	}

    /// <summary>
    /// 逆撃獲得MVP
    /// </summary>
    public uGuildbattleTeamResultMember OverDriveMvp
    {
        get
        {
            if (overDriveMvp <= 0)
            {
                return null;
            }
            return teamStatus.memberList.Find(x => x.userId == overDriveMvp);
        }
    }
}
