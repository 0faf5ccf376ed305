/*
 * Holds the user's attack and defense battle lists; PostProc publishes them as the manager's
 * BattleTowerBattleHistory.
 */
using System.Collections.Generic;

public class uBattleTowerBattleHistory : APIResponseBase
{
	public List<uBattleTowerBattle> attackHistory;
	public List<uBattleTowerBattle> defenseHistory;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerBattleHistory = this;
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
