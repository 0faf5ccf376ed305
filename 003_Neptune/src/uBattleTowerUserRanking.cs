/// <summary>
/// Holds the player's battle tower ranking and score; PostProc stores it on the masterDataManager
/// singleton, then calls DumpLog.
/// </summary>
public class uBattleTowerUserRanking : APIResponseBase
{
	public int rankingNum;	//! ランキング
	public int score;	//! ランキング集計対象の集計値

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerUserRanking = this;
		masterDataManager.Instance.BattleTowerUserRanking.DumpLog();
	}
	#endregion

}
