/*
 * PostProc keeps the latest header reply in the static LastResponse, where callers read rankData
 * after the request. Each new reply replaces the previous one.
 */
using UnityEngine;

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドヘッダーデータ
/// </summary>
public class APIResponseCommonRankingGuildHeader : APIResponseBase {
	public static APIResponseCommonRankingGuildHeader LastResponse;
	public APIResponseCommonRankingGuildItem rankData;
	
	public override void PostProc( string activityId ) {
		LastResponse = this;
	}
}
