/// <summary>
/// Holds a point and event id with a time range; PostProc publishes it to the manager.
/// </summary>
public class uBattleTowerRankingPoint : APIResponseBase
{
	public int point;
	public int eventId;
	public string fromDateTime;
	public string toDateTime;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerRankingPoint = this;
	}
}
