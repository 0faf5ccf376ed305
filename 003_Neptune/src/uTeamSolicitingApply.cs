using Network;
using GameDataEnums;

/// <summary> ギルドからの、ユーザーへの申請(不使用) </summary>
public class uTeamSolicitingApply : APIResponseBase
{
	/// <summary>
	/// Result code stored unchanged for the caller.
	/// </summary>
	public int result = 0;

	/// <summary>
	/// PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached apply result.
		masterDataManager.Instance.SolicitingApplyResult = this;
	}
}
