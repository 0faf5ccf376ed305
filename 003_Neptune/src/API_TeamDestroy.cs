/*
 * Sends only the check flag, with no team id. The reply exposes result, and PostProc changes no
 * shared state, so callers read the outcome from the reply object itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary

//////////////////////////////////////////////////////////
// ギルド解散
/////////////////////////////////////////////////////////

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamDestroy : APIRequestBase
{
	/// <summary>
	/// Static so the id is readable without an instance; activityId returns this same value.
	/// </summary>
	public static string ActivityId { get { return "TM0004"; } }

	public override string  activityId { get { return ActivityId; } }	//!< activityId
	public override Type    responseType { get { return typeof( APIResponseTeamDestroy ); } }	//!< レスポンスType

	public int check;	//!< 実行フラグ 0 : 確認, 1 : 処理実行
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseTeamDestroy : APIResponseBase
{
	public int result;	//!< 結果 -1 :失敗 , 0: 成功

	public override void PostProc( string activityId )
	{
		// 結果を引き抜く
		result = this.result;
	}
}
