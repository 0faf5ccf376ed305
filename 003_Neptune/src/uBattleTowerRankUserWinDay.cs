/// <summary>
/// Holds a win number that PostProc publishes to the master data manager.
/// </summary>
public class uBattleTowerRankUserWinDay : APIResponseBase
{
	public int winNum;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerRankUserWinDay = this;
	}
}
