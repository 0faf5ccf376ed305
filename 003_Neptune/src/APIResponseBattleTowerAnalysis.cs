/*
 * Response that lists analysis entries; PostProc stores it as the shared BattleTowerAnalysis on
 * masterDataManager.
 */
using System.Collections.Generic;

/// <summary>
/// 対人戦分析前の取得結果
/// </summary>
public class APIResponseBattleTowerAnalysis : APIResponseBase {
	public List<APIBattleTowerAnalysisCntx> analysisList;

	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.BattleTowerAnalysis = this;
	}
}
