using UnityEngine;

/// <summary>
/// JSON[ teamStatus ]( ギルド戦績 )
/// Apiの戻り値 : ギルドバトルエントリ履歴 API -> /guildbattle/v004/getGuildbattleEntryHistory/ の戻り値の一つ
/// </summary>
public class uGuildTeamStatus : APIResponseBase
{
    /// <summary>
    /// Win, draw and loss totals for the opposing team's record.
    /// </summary>
    public int drawCount;
    public int loseCount;
    public int rankNum;
    public int teamId;
    public string teamName;
    public int winCount;
}
