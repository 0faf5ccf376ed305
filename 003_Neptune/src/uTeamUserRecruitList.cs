/*
 * PostProc stores the received user recruit list on masterDataManager, replacing the earlier one.
 */
using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
///  ユーザー募集一覧取得
/// </summary>
public class uTeamUserRecruitList : APIResponseBase
{
	/// <summary>
	///  ユーザー募集一覧
	/// </summary>
	public List<uTeamUserRecruitListData> userRecruitList = null;

	/// <summary>
	///  アプリ内データを更新（上書き）
	/// </summary>
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.UserTeamUserRecruitList = this;
	}
}

/// <summary>
/// Adds no fields, so entries have every field and getter of uTeamUserRecruitData.
/// </summary>
public class uTeamUserRecruitListData : uTeamUserRecruitData
{
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
