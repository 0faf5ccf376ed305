using System;

///////////////////////////////////////
/// <summary>
/// バトルタワー　ユーザー到達階層ランキング取得APIリクエスト
/// </summary>
public class APIRequestRankingBattleTowerRankingSelf : APIRequestBase
{
	/// <summary>
	/// バトルタワーのイベントID
	/// </summary>
	public int?  eventId;

	/// <summary>
	/// 対象とするユーザーのユーザーId
	/// </summary>
	public int? userId;

	/// <summary>
	/// APIのファイル名
	/// </summary>
	public override string activityId {
		get {
			return "RA0102";
		}
	}

	/// <summary>
	/// ランキング取得のレスポンス
	/// </summary>
	public override Type responseType {
		get {
			return typeof(uRankingBattleTowerRankingSelf);
		}
	}
}
