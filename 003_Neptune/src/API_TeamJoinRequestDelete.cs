/*
 * Parameterless request that cancels the pending join request. PostProc sets the shared
 * UserTeamJoinRequestInfo to null and requestingTeamId to 0 on every reply, whatever result holds,
 * so a caller needing the outcome must read result itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamJoinRequestDelete : APIRequestBase
{
	public override string activityId { get { return "TM0110"; } }
	public override Type responseType { get { return typeof( APIResponseTeamJoinRequestDelete ); } }
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseTeamJoinRequestDelete : APIResponseBase
{
	public int result;

	public override void PostProc( string activityId )
	{
		result = this.result;

		// 参加申請情報を更新
		masterDataManager.Instance.UserTeamJoinRequestInfo = null;

		// リクエスト中のチームIDをクリア
		masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId = 0;
	}
}
