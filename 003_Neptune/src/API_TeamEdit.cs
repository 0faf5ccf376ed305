/*
 * Edits team settings under a confirm-or-execute check flag. The two flags are nullable ints, so
 * each can be left null on its own while the strings and teamId are sent as set. The reply carries
 * result and a full uTeamInfo in teamData, but PostProc stores nothing shared, so callers take
 * both from the reply.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;	// OrderedDictionary


//////////////////////////////////////////////////////////
// ギルド編集
//////////////////////////////////////////////////////////


/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamEdit : APIRequestBase
{
    public static string ActivityId { get { return "TM0003"; } }

    public override string activityId { get { return ActivityId; } } //!< activityId
    public override Type responseType { get { return typeof(APIResponseTeamEdit); } }

	/// <summary>
	/// Plain int, so it is 0 unless set before the request is built.
	/// </summary>
	public int teamId;						//!< チームID
	public string teamName;					//!< ギルド名
	public string teamMemo;					//!< マイポーメモ
	public string teamComment;				//!< ギルドコメント
	public int? teamAutoAcceptFlg;			//!< 自動加入フラグ	0：手動	1：自動
	public int? teamAcceptRookieFlg;		//!< ルーキー受入	0：受入不可	1：受入可
	public int check;						//!< 実行フラグ	0：確認	1：処理実行
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseTeamEdit : APIResponseBase
{
	public int result;				//!< 結果	-1：失敗 0：成功
	public uTeamInfo teamData;		//!< ギルド情報

	public override void PostProc( string activityId )
	{
		result = this.result;
	}
}
