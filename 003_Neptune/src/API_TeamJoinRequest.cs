/*
 * Sends a team id and check flag for a join request. PostProc always copies result into
 * guildWork.TeamInfo; only when result is true does it also store autoAcceptFlg and set
 * requestingTeamId. The id recorded is whatever guildWork.GuildData.teamId holds at that moment,
 * not this request's teamId, so GuildData must already point at the requested team.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamJoinRequest : APIRequestBase
{
	public static string ActivityId { get { return "TM0005"; } }

	public override string  activityId { get { return ActivityId; } }
	public override Type   responseType { get { return typeof( APIResponseTeamJoinRequest ); } }

	public int teamId;				//!< ギルドID
	public int check;				//!< 実行フラグ 0: 確認 , 1 : 処理の実行
}

/************************************************
/* レスポンス
/***********************************************/
public class APIResponseTeamJoinRequest : APIResponseBase
{
	public int autoAcceptFlg;
	public bool result;

	public override void PostProc( string activityId )
	{
		masterDataManager.guildWork.TeamInfo.result = result;
		if ( result )
		{
			masterDataManager.guildWork.TeamInfo.autoAcceptFlg = autoAcceptFlg; //!< 自動加入フラグ	0：手動	1：自動
			// リクエスト中のチームIDを補完
			masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId = masterDataManager.guildWork.GuildData.teamId;
		}
	}
}
