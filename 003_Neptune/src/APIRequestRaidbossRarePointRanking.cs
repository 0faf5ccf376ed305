/*
 * Requests the point mode raid ranking by event, league and offset. A static ActivityId mirrors
 * the instance property.
 */
using System;

///////////////////////////////////////
// レイドボスランキング（ポイントモード）用
public class APIRequestRaidbossRarePointRanking : APIRequestBase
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
			return "RB0306";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(uRareRaidFirstDamageRanking);
		}
	}
}
