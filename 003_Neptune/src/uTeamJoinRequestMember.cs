using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チーム入会申請ユーザー一覧取得API（団長用）
/// </summary>
public class uTeamJoinRequestMember : APIResponseBase
{
	/// <summary>
	///  入会申請中のユーザー一覧
	/// </summary>
	public List<uJoinRequestMember> joinRequestList = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Overwrites the cached applicant list.
		masterDataManager.Instance.UserTeamJoinRequestMember = this;
	}
}

/// <summary>
/// チーム入会申請ユーザー一覧取得API（団長用）
/// </summary>
public class uJoinRequestMember : APIResponseBase
{
	/// <summary>
	///  総攻撃力
	/// </summary>
	public int totalAttack = 0;

	/// <summary>
	///  総防御力
	/// </summary>
	public int totalDefense = 0;

	/// <summary>
	///  総ステータス
	/// </summary>
	public int totalStatus = 0;
	
	/// <summary>
	/// ユーザーステータス
	/// </summary>
	public uUserStatusData userData = null;

	/// <summary>
	/// Battle tower status and job data may be null if the server omits them.
	/// </summary>
	public uBattleTowerUserStatusData battleTowerStatus = null;
	
	public uJobListData jobData = null;

	/// <summary>
	///  入会申請日
	/// </summary>
	public string createTime = "";

	/// <summary>
	///  最終ログイン時間
	/// </summary>
	public string lastLoginTime = "";


	public override void DumpLog()
	{
		base.DumpLog();
	}
}
