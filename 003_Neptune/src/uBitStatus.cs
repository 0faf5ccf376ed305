/*
 * Holds bit status entries; PostProc publishes them as the manager's UserBitStatus.
 */
using System.Collections.Generic;

public class uBitStatus : APIResponseBase
{
	public List<uBitStatusList> bitStatusList { get; set; }

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserBitStatus = this;
	}
}
