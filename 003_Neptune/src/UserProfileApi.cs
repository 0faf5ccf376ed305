using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

#region RESPONSE
/// <summary> 
/// ユーザープロフィールAPIレスポンスクラス 
/// </summary>
public class uUserProfile : APIResponseBase
{
	/// <summary>
	/// Explicit values starting at 1, so 0 matches none of the members.
	/// </summary>
	public enum FriendStatus{
		Friend = 1,
		Stranger = 2,
		Applying = 3,
		Applied = 4,
        NO_FREE_FRIEND_MY = 5,
        NO_FREE_FRIEND_YOUR = 6,
        NO_APPLICATION = 7,
        NO_APPLICATION_APPROVAL = 8
    }

	/// <summary> 討伐クエストの救援頻度 </summary>
	public enum eAssistRaidState
	{
		/// <summary> 非常に少ない </summary>
		[RsEnumAlias("非常に少ない")]
		STATE_1,

		/// <summary> 少ない </summary>
		[RsEnumAlias("少ない")]
		STATE_2,

		/// <summary> 普通 </summary>
		[RsEnumAlias("普通")]
		STATE_3,

		/// <summary> 多い </summary>
		[RsEnumAlias("多い")]
		STATE_4,

		/// <summary> 非常に多い </summary>
		[RsEnumAlias("非常に多い")]
		STATE_5,
	}

	/// <summary> チーム勧誘不可ステータス </summary>
	public enum eCannotInviteState
	{
		/// <summary> 勧誘可能 </summary>
		NONE = 0,

		/// <summary> 同じチームA </summary>
		SELF_TEAM = 1,

		/// <summary> 他の加盟申請中 </summary>
		ISAPPLYING = 2,

		/// <summary> 対象はチーム管理者 </summary>
		TARGET_ADMIN = 3,

		/// <summary> スカウトOFF </summary>
		SCOUT_OFF = 4,

		/// <summary> 相手が申請中 </summary>
		TARGETUSER_APPLYING = 5,

		/// <summary> 自分がチーム所属無し </summary>
		SELF_NO_TEAM = 6,

		/// <summary> 自分のチームがチームメンバー上限 </summary>
		SELFTEAM_LIMIT = 7,
	}

	/// <summary> プロフィールデータ(できるだけovverideされる形にします) </summary>
	public uUserProfileData userData;

	public bool isMasterOrExecutive;

	public int teamMember;

	/// <summary> 所属チームデータ(できるだけovverideされる形にします) </summary>
	public uUserProfileTeamData teamData;

	/// <summary> フレンド状況 </summary>
	public uUserProfile.FriendStatus friendStatus;

	/// <summary> ブックマーク登録しているかどうか </summary>
	public int isBookMark;

	/// <summary> ブラックリストに入っているかどうか </summary>
	public int isBlackList;

	/// <summary> 所持ジョブ数 </summary>
	public int userJobCount;

	/// <summary> 所持アビリティ数 </summary>
	public int userAbilityCount;

	/// <summary> 順位 </summary>
	public int battleTowerUserRank;
	/// <summary> 到達ステージ </summary>
	public int stayStage;
	/// <summary> レアレイド撃破数 </summary>
	public int winRareRaidCount;
	/// <summary> プラチナレイド撃破数 </summary>
	public int winPlatinumRaidCount;

	/// <summary> ジョブ情報 </summary>
	public uJobListData jobData;

	/// <summary> 装備数 </summary>
	public string commandAbilityNum;

	/// <summary> 所持数 </summary>
	public string supportAbilityNum;

	/// <summary> チーム勧誘可能かのフラグ(旧仕様) </summary>
	public int teamCanInvite;
    
	/// <summary> 挨拶可能かのフラグ </summary>
	public int isGreet;

	/// <summary> 預かり導書出版可否 </summary>
	public int publishLibrary;

    /// <summary> 遊び情報配列 </summary>
    public List<uPlayData> playData;

	/// <summary> NPCのフラグ </summary>
	public bool isUserRecruit;

	public bool isFriendApplicationCampaign;

    /// <summary> リーダーに装備している装備 </summary>
    public leaderEquipmentData leaderEquipment;

	public override void PostProc(string activityId)
    {
		masterDataManager.Instance.UserProfile = this;
    }

	public override void DumpLog ()
	{
		base.DumpLog ();
	}
}

/// <summary>
/// プロフィールの中のユーザーデータ
/// </summary>
public class uUserProfileData : APIResponseBase{
	
	public int userId;
	public string userCode;
	public int level;
	public string nickname;
	public string description;
	public string lastLoginTime;
	public string loginTime;
	public int loginTimeSort;

	/// <summary> ジョブ情報 </summary>
	public uJobListData jobData;

	/// <summary> ジョブマスター情報 </summary>
	public ValueMisc jobMasterBonus;

	public int stamina;
	public int staminaMax;
	public int recovery;
	public int exp;
	public int gamemoney;
	public int friendPoint;
	public int friendLimitMax;
	public int cardMaxCount;
	public int attackDeckMaxCost;
	public int defenseDeckMaxCost;
	/// <summary>
	/// No unit is shown here. It is kept as the server's raw value.
	/// </summary>
	public int gamePlayTime;
	public int loginCount;
	public int totalStatus;

	/// <summary> 討伐クエストの救援頻度 </summary>
	public uUserProfile.eAssistRaidState freeAssistFrequency;

	/// <summary> ボスカードの情報 </summary>
	public uRaidbossProgressData raidbossProgressData;
	
	public override void DumpLog ()
	{
		base.DumpLog();
	}
}


/// <summary>
/// プロフィールの中のユーザーチームデータ
/// </summary>
public class uUserProfileTeamData : APIResponseBase{
	
	public int teamId;
	public string teamName;
	public int teamLevel;
	public int leagueId;

	public override void DumpLog ()
	{
		base.DumpLog ();
	}
}

#endregion
