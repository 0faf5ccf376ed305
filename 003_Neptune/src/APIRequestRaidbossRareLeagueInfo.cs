/*
 * Requests rare raid league information for a nullable eventId, parsed as uRareRaidLeagueInfo.
 */
using System;

///////////////////////////////////////
// レイドボス討伐祭ランキング用
public class APIRequestRaidbossRareLeagueInfo : APIRequestBase
{
	public int? eventId;

	public override string activityId {
		get {
			return "RB0307";
		}
	}
	
	public override Type responseType {
		get {
			return typeof(uRareRaidLeagueInfo);
		}
	}
}
