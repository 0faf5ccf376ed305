/*
 * Requests the guild raid ranking by event and offset. The static ActivityId returns the same ID
 * as the instance property, without needing an instance.
 */
using System;

///////////////////////////////////////
// レイドボスランキング（アタックモード - 討伐祭 - ギルドランキング）用
public class APIRequestRaidbossRareGuildRanking : APIRequestBase
{
	public int? eventId;
	public int? offset;
		
	// リクエスト先URI
	public override string activityId {
		get {
			return ActivityId;
		}
	}
	
	public static string ActivityId {
		get {
			return "RB0308";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(uRareRaidFirstDamageRanking);
		}
	}
}
