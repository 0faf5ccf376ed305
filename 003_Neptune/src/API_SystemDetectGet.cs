/*
 * Fetches detect flags for the listed category ids. PostProc gives the reply to
 * masterDataManager.Instance.SystemDetectGet, which APIDetect.IsDetect reads by taking the first
 * detectList entry with a matching categoryId.
 */
using System;
using System.Collections.Generic;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemDetectGet : APIRequestBase
{
	public override string activityId { get { return "000403"; } }
	public override Type responseType { get { return typeof( APIResponseSystemDetectGet ); } }

	public List<int> categoryIds;		//!<  検知情報取得カテゴリID配列
}

/***********************************************
/* レスポンス
/**********************************************/

public class APIResponseSystemDetectGet : APIResponseBase
{
	public List<APIResponseSystemDetectCntx> detectList;

	public override void PostProc( string activityId )
	{
		// 情報を更新
		masterDataManager.Instance.SystemDetectGet = this;
    }
}

public class APIResponseSystemDetectCntx : APIResponseBase {
	public APIDetect.CATEGORY categoryId;
	/// <summary>
	/// Each flag is a separate element matched by equality in IsDetect, so asking for 0x3 matches
	/// only an element equal to 3, not elements 1 and 2.
	/// </summary>
	public List<int> detectBits;
}
