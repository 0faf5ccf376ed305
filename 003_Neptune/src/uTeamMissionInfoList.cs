using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チームミッション登録済み一括取得
/// </summary>
public class uTeamMissionInfoList : APIResponseBase
{
	/// <summary>
	///  登録情報
	/// </summary>
	public List<uTeamMissionInfoListData> missionList = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Overwrites the cached mission list. Missions link to their category by
		// teamMissionCategoryId.
		masterDataManager.Instance.TeamMissionInfoList = this;
	}
}

/// <summary>
/// チームミッション登録済み一括取得
/// </summary>
public class uTeamMissionInfoListData : APIResponseBase
{
	/// <summary>
	///  チームミッションID
	/// </summary>
	public int teamMissionId = 0;

	/// <summary>
	///  チームミッションカテゴリID
	/// </summary>
	public int teamMissionCategoryId = 0;
	
	/// <summary>
	/// ミッション名
	/// </summary>
	public string missionName = "";
	
	/// <summary>
	///  チームミッション概要
	/// </summary>
	public string description = "";
	
	/// <summary>
	/// ミッション達成条件必要値
	/// </summary>
	public int needValue = 0;
	
	/// <summary>
	///  優先度
	/// </summary>
	public int priority = 0;

	/// <summary>
	///  ミッション達成フラグ
	/// </summary>
	public int isClear = 0;

	/// <summary>
	///  ミッション達成報酬
	/// </summary>
	public List<uTeamMissionInfoListRewardData> rewardList = null;

	/// <summary>
	/// 報酬種別 (uTeamMissionInfoListRewardData.rewardType); the guild mission reward dialog
	/// cannot show types 4 and 6.
	/// </summary>
	public enum RewardType
	{
		TEAM_PLAYER_MEDAL = 4,	// チーム副賞
	}
}

/// <summary>
/// 達成報酬
/// </summary>
public class uTeamMissionInfoListRewardData : APIResponseBase
{
	/// <summary>
	/// rewardID
	/// </summary>
	public int teamMissionRewardId = 0;
	
	/// <summary>
	///  ミッションID
	/// </summary>
	public int teamMissionId = 0;

	/// <summary>
	///  報酬種別
	/// </summary>
	public int rewardType = 0;
	
	/// <summary>
	///  報酬値
	/// </summary>
	public int rewardValue = 0;
	
	/// <summary>
	///  報酬量
	/// </summary>
	public int rewardNum = 0;
}
