/*
 * PostProc stores this reply as masterDataManager's UserJobShowList, whatever the activity ID.
 */
using System.Collections.Generic;

/// <summary>
/// 表示するジョブの一覧
/// </summary>
public class APIResponseJobShowList : APIResponseBase
{
	public List<int> jobIds;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserJobShowList = this;
	}
}
