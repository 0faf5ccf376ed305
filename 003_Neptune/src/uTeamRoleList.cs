using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// ギルド役職情報取得
/// </summary>
public class uTeamRoleList : APIResponseBase
{
	/// <summary>
	/// 役職一覧.
	/// </summary>
	public List<uTeamRoleListData> teamRoleList;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Overwrites the cached role list.
		masterDataManager.Instance.UserTeamRoleList = this;
	}
}

/// <summary>
/// ギルド役職ユーザー一覧取得API（団長用）
/// </summary>
public class uTeamRoleListData : APIResponseBase
{
	/// <summary>
	///  役職ID
	/// </summary>
	public int teamRoleId = 0;

	/// <summary>
	///  teamRoleId	役職ID
	/// </summary>
	public int id = 0;

	/// <summary>
	///  役職データ
	/// </summary>
	public uTeamRoleUserData roleUser = null;
	
	/// <summary>
	///  役職効果（複数文字列)
	/// </summary>
	public string roleEffectStr = "";
}

/// <summary>
/// ギルド役職ユーザー一覧取得API（団長用）
/// </summary>
public class uTeamRoleUserData : uTeamUserRoleData
{
	/// <summary>
	///  ユーザーデータ
	/// </summary>
	public uUserStatusData userData = null;
}
