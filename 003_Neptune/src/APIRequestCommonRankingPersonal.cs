/*
 * Declares a ranking personal info request whose reply is a list of entries, each with a rank
 * order and a nickname. PreProc is overridden with an empty body and does not call base.PreProc,
 * so the base step does not run for this request.
 */
using System.Collections.Generic;
using System;

///////////////////////////////////////
/// <summary>
/// ランキング個人情報取得リクエスト用
/// </summary>
public class APIRequestCommonRankingPersonal : APIRequestBase
{
	
	// リクエスト先URI
	public override string activityId {
		get {
			return "XXXXXX";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingPersonal );
		}
	}
	
	// リクエスト直前データ形成
	public override void PreProc() {
	}
}

///////////////////////////////////////
/// <summary>
/// ランキング個人情報リクエスト格納用
/// </summary>
public class APIResponseCommonRankingPersonal : APIResponseBase {

	public List<APIResponseCommonRankingPersonalItem> list;
}

///////////////////////////////////////
/// <summary>
/// ランキング個人情報個別項目用
/// </summary>
public class APIResponseCommonRankingPersonalItem : APIResponseBase {
	public int rankingOrder;
	public string nickname;
}
