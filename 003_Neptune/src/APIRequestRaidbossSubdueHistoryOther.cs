/*
 * Fetches another user's raid boss defeat history; the request carries no parameters. When the
 * reply arrives, PostProc stores the whole response in
 * masterDataManager.Instance.RaidbossSubdueHistoryOther, replacing any earlier one. Each entry in
 * historyList gives the log, boss and user IDs.
 */
using System;
using System.Collections.Generic;

///////////////////////////////////////
// レイドボス個人履歴（他ユーザー用）
public class APIRequestRaidbossSubdueHistoryOther : APIRequestBase
{
	// リクエスト先URI
	public override string activityId {
		get {
			return "RB0015";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(APIResponseRaidbossSubdueHistoryOther);
		}
	}
}
///////////////////////////////////////
public class APIResponseRaidbossSubdueHistoryOther : APIResponseBase
{
	public List<APIResponseRaidbossSubdueHistoryOtherDetail> historyList;
	
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.RaidbossSubdueHistoryOther = this;
	}
}
public class APIResponseRaidbossSubdueHistoryOtherDetail : APIResponseBase
{
	public int userRaidbossDefeatLogId;		// 討伐ログID
	public int raidbossId;					// レイドボスID
	public int userId;						// ユーザーID
}
