/*
 * Wraps the rookie total power ranking list; PostProc stores it as RankingRookieTotalPower.
 */
using System.Collections.Generic;

public class uRankingRookieTotalPower : APIResponseBase
{
	public List<uRankingRookieTotalPowerData> ranking;

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RankingRookieTotalPower = this;
	}
	#endregion
}
