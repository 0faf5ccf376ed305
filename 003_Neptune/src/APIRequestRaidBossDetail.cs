/*
 * Requests parameters for the raid bosses whose IDs are in raidbossIds. The uRaidbossDetailList
 * reply stores itself in masterDataManager.
 */
using System;



///////////////////////////////////////
/// <summary>
/// レイドボスのパラメーターリクエスト
/// </summary>
public class APIRequestRaidBossDetail : APIRequestBase
{
	public int[] raidbossIds;
	
	public override string activityId {
		get {
			return "RB1002";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( uRaidbossDetailList );
		}
	}
};
