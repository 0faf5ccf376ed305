/*
 * Holds a list of rank and user-count pairs for analysis.
 */
using System.Collections.Generic;

public class uBattleTowerUserAnalysis : APIResponseBase
{
	public List<uBattleTowerUserAnalysisData> analysisList { get; set; }

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
