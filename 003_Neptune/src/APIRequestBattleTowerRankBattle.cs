/*
 * Request for activity BT0102 that sends a target user ID and a rank; it shares uBattleTowerBattle
 * as its response type with BT0101 and BT0501.
 */
using System;

/// <summary>
/// バトルタワー：ランキングバトル
/// </summary>
public class APIRequestBattleTowerRankBattle : APIRequestBase {
	/// <summary>遭遇者ユーザID</summary>
	public int targetUserId ;
	/// <summary>参加者・ユーザのランク</summary>
	public int userRank ;

	public override string activityId { get { return "BT0102";} }
	public override Type responseType { get { return typeof(uBattleTowerBattle); } }
};
