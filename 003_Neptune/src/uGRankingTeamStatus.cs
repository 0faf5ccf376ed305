/// <summary>
/// ギルドバトルランキングチームデータ
/// </summary>
public class uGRankingTeamStatus : APIResponseBase
{
	/// <summary>
	/// Two ids only, shown with a ranking row.
	/// </summary>
	public int userJobId;
	public int jobAvatarId;
}
