/*
 * Sends a new team name and comment; the reply is read as uTeamInfo, the same type the team info
 * requests use.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamCreate : APIRequestBase
{
    public override string activityId { get { return "TM0002"; } }						// アクティビティID
	public override Type   responseType { get { return typeof(uTeamInfo); } }	// レスポンスタイプ

	public string teamName;			//!< ギルド名
	public string teamComment;		//!< ギルドのコメント
}
