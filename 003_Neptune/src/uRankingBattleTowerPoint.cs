/*
 * Wraps the battle tower ranking event list; PostProc stores it as RankingBattleTowerPoint.
 */
using System.Collections.Generic;

public class uRankingBattleTowerPoint : APIResponseBase
{
    public List<uRankingBattleTowerPointData> eventList; //! ランキングイベント一覧

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RankingBattleTowerPoint = this;
	}
	#endregion
}
