/// <summary>
/// Response holding a single rankMax value and nothing else.
/// </summary>
public class uBattleTowerUserTodayRankMax : APIResponseBase
{
	public int rankMax;
}
