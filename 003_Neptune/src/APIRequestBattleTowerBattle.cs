/*
 * Request for activity BT0101 that sends a target user ID and a rank, answered as
 * uBattleTowerBattle like the BT0102 and BT0501 battle requests.
 */
using System;

/// <summary>
/// バトルタワー：対人戦バトル
/// </summary>
public class APIRequestBattleTowerBattle : APIRequestBase {
	/// <summary>遭遇者ユーザID</summary>
	public int targetUserId ;
	/// <summary>参加者・ユーザのランク</summary>
	public int userRank ;

	public override string activityId { get { return "BT0101";} }
	public override Type responseType { get { return typeof(uBattleTowerBattle); } }
};
