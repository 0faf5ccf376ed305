using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チーム募集一覧取得
/// </summary>
public class uTeamRecruitList : APIResponseBase
{
	/// <summary>
	///  募集一覧
	/// </summary>
	public List<uTeamRecruitData> teamRecruitList = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached recruit list.
		masterDataManager.Instance.UserTeamRecruitList = this;
	}
}
