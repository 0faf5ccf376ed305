/*
 * Requests a raid boss ranking by world, with nullable paging fields. A static ActivityId exposes
 * the same ID without needing an instance.
 */
using System;

///////////////////////////////////////
// レイドボスランキング
internal class APIRequestRaidbossKingEggDamageRanking : APIRequestBase
{

	public int? worldId;
	public int? offset;
	public int? limit;
	
		
	
	public override string activityId {
		get {
			return ActivityId;
		}
	}
	
	
	public static string ActivityId {
		get {
			return "RB0315";
		}
	}
	
	
	public override Type responseType {
		get {
			return typeof(uRareRaidFirstDamageRanking);
		}
	}
};
