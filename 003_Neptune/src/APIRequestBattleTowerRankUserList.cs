/*
 * Request for activity BT0006, answered as uBattleTowerRankUserList; the rank is nullable, so it
 * can be left unset.
 */
using System;

/// <summary>指定ランク所属ユーザリスト</summary>
public class APIRequestBattleTowerRankUserList : APIRequestBase {
	/// <summary>指定ランク</summary>
	public int? displayRank ;			// nullable

	public override string activityId { get { return "BT0006";} }
	public override Type responseType { get { return typeof(uBattleTowerRankUserList); } }
};
