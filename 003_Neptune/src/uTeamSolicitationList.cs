using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// 勧誘ギルド一覧取得
/// </summary>
public class uTeamSolicitationList : APIResponseBase
{
	/// <summary>
	///  勧誘チーム一覧
	/// </summary>
	public List<uTeamRecruitData> teamSolicitationList = null;
	
	/// <summary>
	///  新着フラグ(0, 1)
	/// </summary>
	public int isNew = 0;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached solicitation list; isNew is 0 or 1.
		masterDataManager.Instance.UserTeamSolicitationList = this;
	}
}
