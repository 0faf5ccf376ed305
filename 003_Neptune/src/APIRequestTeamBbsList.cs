/*
 * Requests board entries; both fields start at 1, so an untouched instance asks for one item of
 * type 1.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamBbsList : APIRequestBase
{
	public override string activityId { get { return "TM0101"; } }
	public override Type responseType { get { return null; } }

	public int limit = 1;		//!<  取得件数
	public int type = 1;		//!<  取得タイプ　1：掲示板内容取得　2：いいね履歴取得
}
