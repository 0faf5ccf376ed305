/*
 * Sends a request with no parameters whose reply is parsed as uRareRaidbossLeagueAssign.
 */
using System;

///////////////////////////////////////
// レアレイドボスリーグ
public class APIRequestRaidbossRareLeagueAssign : APIRequestBase
{
	public override string activityId {
		get {
			return "RB0301";
		}
	}
	
	public override Type responseType {
		get {
			return typeof(uRareRaidbossLeagueAssign);
		}
	}
}
