/// <summary>
/// ギルドバトルランキングデータ
/// </summary>
public class uGuildbattleRanking : APIResponseBase
{
    public int teamId;
    public string teamName;
    /// <summary>
    /// teamStatus and userData are nested objects carrying job and avatar ids.
    /// </summary>
    public uGRankingTeamStatus teamStatus;
    public uGUserStatus userData;           // ユーザー情報
    public int rank;
    public int point;                       //ギルドバトルポイント
}
