/*
 * Request for activity BT0401 that pages its results with limit and offset, answered as
 * uBattleTowerBattleHistory.
 */
using System;

/// <summary>
/// 対人戦の戦歴取得
/// </summary>
public class APIRequestBattleTowerBattleHistory : APIRequestBase {
	/// <summary>取得件数</summary>
	public int limit;
	/// <summary>オフセット</summary>
	public int offset;
	public override string activityId { get { return "BT0401";} }
	public override Type responseType { get { return typeof(uBattleTowerBattleHistory); } }
};
