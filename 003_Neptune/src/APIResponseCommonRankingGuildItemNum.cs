/*
 * PostProc keeps the latest count reply in the static LastResponse, and each new reply overwrites
 * the previous one.
 */
using UnityEngine;

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドVSアイテム数：リクエスト・レスポンス
/// </summary>
public class APIResponseCommonRankingGuildItemNum : APIResponseBase {
	public static APIResponseCommonRankingGuildItemNum LastResponse;
	public int count;
	
	public override void PostProc( string activityId ) {
		LastResponse = this;
	}
}
