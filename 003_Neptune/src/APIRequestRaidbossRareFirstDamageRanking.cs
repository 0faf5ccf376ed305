/*
 * Requests the attack mode raid ranking by event, league and offset. The static ActivityId returns
 * the same ID as the instance property, without building a request.
 */
using System;

///////////////////////////////////////
// レイドボスランキング（アタックモード）用
public class APIRequestRaidbossRareFirstDamageRanking : APIRequestBase
{

	public int? eventId;
	public int? leagueId;
	public int? offset;
		
	// リクエスト先URI
	public override string activityId {
		get {
			return ActivityId;
		}
	}
	
	public static string ActivityId {
		get {
			return "RB0305";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(uRareRaidFirstDamageRanking);
		}
	}
}
