/*
 * Request for activity BT0015 that pages its results by offset and limit, answered as
 * uRankingBattleTowerPointNoGuild.
 */
using System;

/// <summary>ランキング順位でのユーザ一覧を表示（ギルドなしユーザのみ含む）</summary>
public class APIRequestBattleTowerRankingPvpPtNoGuild : APIRequestBase {
	/// <summary>取得 開始位置</summary>
	public int offset;
	/// <summary>取得数</summary>
	public int limit;

	public override string activityId { get { return "BT0015";} }
	public override Type responseType { get { return typeof(uRankingBattleTowerPointNoGuild); } }
};
