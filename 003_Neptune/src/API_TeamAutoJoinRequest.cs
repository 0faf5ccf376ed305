/*
 * Sends a team id and a check flag, 0 to confirm and 1 to execute. PostProc copies result into the
 * shared guild TeamInfo on every reply; only when result is true does it also store autoAcceptFlg
 * and set the player's requestingTeamId. That id comes from guildWork.GuildData.teamId at that
 * moment, not from this request's teamId, so GuildData must already hold the requested team.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamAutoJoinRequest : APIRequestBase
{
	public static string ActivityId { get { return "TM0035"; } }

	public override string  activityId { get { return ActivityId; } }
	public override Type   responseType { get { return typeof( APIResponseTeamAutoJoinRequest ); } }

	public int teamId;				//!< ギルドID
	public int check;				//!< 実行フラグ 0: 確認 , 1 : 処理の実行
}

/************************************************
/* レスポンス
/***********************************************/
public class APIResponseTeamAutoJoinRequest : APIResponseBase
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
