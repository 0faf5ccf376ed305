/// <summary>
/// One ranking entry: a user's status, their point and their ranking number.
/// </summary>
public class uBattleTowerRankingListData : APIResponseBase
{
	public uBattleTowerUserStatusData userData;
	public int point;
	public int rankingNum;
}
