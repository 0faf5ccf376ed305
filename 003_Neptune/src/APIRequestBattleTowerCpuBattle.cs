/*
 * Request for activity BT0501 with the same two fields and the same response type,
 * uBattleTowerBattle, as the BT0101 and BT0102 battle requests.
 */
using System;

/// <summary>
/// バトルタワー：CPUバトル
/// </summary>
public class APIRequestBattleTowerCpuBattle : APIRequestBase {
#region	Property
	/// <summary>遭遇者ユーザID</summary>
	public int targetUserId ;
	/// <summary>参加者・ユーザのランク</summary>
	public int userRank ;

	public override string activityId { get { return "BT0501";} }
	public override Type responseType { get { return typeof(uBattleTowerBattle); } }
#endregion
}
