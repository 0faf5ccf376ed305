using System;

///////////////////////////////////////
/// <summary>
/// バトルタワー　到達階層ランキング取得APIリクエスト
/// </summary>
public class APIRequestRankingBattleTowerRanking : APIRequestBase
{
	/// <summary>
	/// 表示件数と表示開始位置
	/// </summary>
	public int limit;
	/// <summary>
	/// Both values are sent on every call, as non-nullable ints.
	/// </summary>
	public int offset;
	
	/// <summary>
	/// APIのファイル名
	/// </summary>
	public override string activityId {
		get {
			return "RA0101";
		}
	}
	
	/// <summary>
	/// ランキング取得のレスポンス
	/// </summary>
	public override Type responseType {
		get {
			return typeof(uRankingBattleTowerRanking);
		}
	}
}
