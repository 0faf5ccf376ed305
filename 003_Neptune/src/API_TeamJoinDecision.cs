/*
 * Sends one decision for one or more user ids: a single decide value, 1 to approve or 2 to reject
 * per the notes, covers the whole list. The reply's result stays on the reply object, since
 * PostProc writes no shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamJoinDecision : APIRequestBase
{
	public override string  activityId { get { return "TM0007"; } }
	public override Type   responseType { get { return typeof( APIResponseTeamJoinDecision ); } }

	public List<int> userId;		//!< 対象userId 1つ or （userId=aaa&userId=bbb）のように複数指定
	public int decide;				//!< 結果をセット 1：承認 or 2:拒否
	public int check;				//!< フラグセット
}

/************************************************
/* レスポンス
/***********************************************/
public class APIResponseTeamJoinDecision : APIResponseBase
{
	public int result;	//!< 0: 成功 , -1：失敗

	public override void PostProc( string activityId )
	{
		result = this.result;
	}
}
