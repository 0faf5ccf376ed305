using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// 勧誘プレイヤー一覧取得
/// </summary>
public class uTeamSolicitationMember : APIResponseBase
{
	/// <summary>
	///  勧誘ユーザー一覧
	/// </summary>
	public List<uTeamSolicitationMemberData> solicitationMemberList = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached solicited-member list.
		masterDataManager.Instance.UserTeamSolicitationMember = this;
	}
}

/// <summary>
/// 勧誘テーブル、プレイヤー一覧データ
/// </summary>
public class uTeamSolicitationMemberData : uTeamUserRecruitData
{
    
	/// <summary>
	///  勧誘リストID
	/// </summary>
	public int teamSolicitationId = 0;
	
	/// <summary>
	///  対象チームID
	/// </summary>
	public int teamId = 0;
	
	/// <summary>
	///  勧誘対象プレイヤーID
	/// </summary>
	public int targetUserId = 0;
	
	/// <summary>
	///  勧誘したユーザーのID
	/// </summary>
	public int inviteUserId = 0;
	
	/// <summary>
	///  ユーザーステータス
	/// </summary>
	public uUserStatusData userData = null;
	
	/// <summary>
	///  ユーザー装備ジョブ
	/// </summary>
	public uJobListData userEquipJob = null;

	/// <summary>
	/// Battle tower status may be null in the response.
	/// </summary>
	public uBattleTowerUserStatusData battleTowerStatus = null;
	
	/// <summary>
	///  主人公以外の総攻撃力
	/// </summary>
	public int totalAttack = 0;
	
	/// <summary>
	///  主人公以外の総防御力
	/// </summary>
	public int totalDefense = 0;
	
	/// <summary>
	///  総ステータス
	/// </summary>
	public int totalStatus = 0;
	
	/// <summary>
	///  生成日
	/// </summary>
	public string createTime = "";
	
	/// <summary>
	/// リーダー装備
	/// </summary>
	public uLeaderEquipment leaderEquipment = null;
	
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
