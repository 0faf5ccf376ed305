/*
 * Fetches the rewards for a finished raid boss, keyed by userRaidbossHistoryId. The reply pairs
 * the boss progress data used in the summary with the list of rewards that were earned.
 */
using System.Collections.Generic;
using System;

////////////////////////////////////////////////////////////
// レイドボス結果画面報酬一覧取得
public class APIRequestRaidbossResultRewardList : APIRequestBase
{
	// パラメータ
	public int  userRaidbossHistoryId;	// このIDを渡して結果データを取得

	// リクエスト先URI
	public override string activityId {
		get {
			return "RB0014";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof( APIResponseRaidbossResultRewardList );
		}
	}
};
///////////////////////////////////////
public class APIResponseRaidbossResultRewardList : APIResponseBase {
	// 集計表示に利用
	public uRaidbossInfoProgressData raidbossProgressData;	// レイドボス進行状況
	
	// レイドボスへの貢献によりもらえたアイテムリスト
	public List<uRewardListData> rewardList;
};
