using System;

///////////////////////////////////////
/// <summary>
/// バトルタワー　ポイントランキング取得APIリクエスト
/// </summary>
public class APIRequestRankingBattleTowerPoint : APIRequestBase
{
	/// <summary>
	/// APIのファイル名
	/// </summary>
	public override string activityId {
		get {
			return "RA0105";
		}
	}
	
	/// <summary>
	/// ランキング取得のレスポンス
	/// </summary>
	public override Type responseType {
		get {
			return typeof(uRankingBattleTowerPoint);
		}
	}
}
