/*
 * PostProc stores this reply as masterDataManager's UserAvatarShowList, ignoring the activity ID.
 */
using System.Collections.Generic;

/// <summary>
/// 表示するアバターの一覧
/// </summary>
public class APIResponseAvatarShowList : APIResponseBase
{
	public List<int> jobAvatarIds;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserAvatarShowList = this;
	}
}
