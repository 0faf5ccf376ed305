/*
 * Requests a PvP point ranking header for targetId. The reply's PostProc stores itself in the
 * static LastResponse, where callers read rankingNum and score; each new reply replaces the
 * previous one.
 */
using System;

///////////////////////////////////////
public class APIRequestCommonRankingPvpPtHeader : APIRequestBase
{
	public int targetId;
	
	// リクエスト先URI
	public override string activityId {
		get {
			return "BT0202";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(APIResponseCommonRankingPvpPtHeader);
		}
	}
}
///////////////////////////////////////
public class APIResponseCommonRankingPvpPtHeader : APIResponseBase
{
	public static APIResponseCommonRankingPvpPtHeader LastResponse;
	public int rankingNum;
	public int score;
	
	public override void PostProc( string activityId ) {
		LastResponse = this;
	}
}
