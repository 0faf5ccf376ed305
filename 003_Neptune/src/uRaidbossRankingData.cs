/// <summary>
/// Ranking row types that inherit rank and score: this one adds user data, the team variant adds
/// team data, and both carry job and leader equipment.
/// </summary>
public class uRaidbossRankingData : uRaidbossRankingScoreData
{
	public uRaidbossRankingUserData      userData;
	public uJobListData                  jobData;
	public leaderEquipmentData		leaderEquipment;                //! リーダー武器
}

public class uRaidbossRankingTeamData : uRaidbossRankingScoreData
{
	public uTeamData                  teamData;
	public uJobListData               jobData;
	public leaderEquipmentData		leaderEquipment;                //! リーダー武器
}

/// <summary>
/// Base holding only rank and score; it is also used on its own for the player's rank entries.
/// </summary>
public class uRaidbossRankingScoreData : APIResponseBase
{
    public int              rank;                 //! ランキング順位
    public int              score;                //! ポイント・ダメージ
}
public class uRaidbossRankingUserData : APIResponseBase
{
	public int              userId;                   //! ユーザーID
	public string           nickname;                 //! ニックネーム
}
