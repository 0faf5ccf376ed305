/*
 * Sends the IDs in historyIds to the unread check for another user's defeat history and reads back
 * one int result. historyIds holds plain objects, so each value is boxed when added.
 */
using System.Collections.Generic;
using System;

///////////////////////////////////////
// 討伐履歴の未読判定用API  他ユーザー
public class APIRequestRaidbossReadSubdueHistoryOther : APIRequestBase
{
	public List<System.Object> historyIds;

	// リクエスト先URI
	public override string activityId {
		get {
			return "RB0016";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(APIResponseRaidbossReadSubdueHistoryOther);
		}
	}
}
///////////////////////////////////////
public class APIResponseRaidbossReadSubdueHistoryOther : APIResponseBase {
	public int result;

	public APIResponseRaidbossReadSubdueHistoryOther() {
	}
}
