/*
 * Requests rare raid boss event information with no parameters, parsing the reply as
 * uRareRaidbossEventInfo.
 */
using System;

////////////////////////////////////////////////////////////
// raidboss_upper_info共通の共闘バルーン関係で使用(とか言いながらこのAPIを使用しているのはここだけ)
public class APIRequestRaidbossRareEventInfo : APIRequestBase
{
	public override string activityId {
		get {
			return "RB0300";
		}
	}
	
	public override Type responseType {
		get {
			return typeof(uRareRaidbossEventInfo);
		}
	}
}
