/*
 * Request for activity RB0504 that sends a userRaidbossId and parses the reply as
 * APIResponseUserMarquee.
 */
using UnityEngine;
using System;

public class APIRequestUserMarqueeRaid : APIRequestBase
{
	public int userRaidbossId;

	#region APIRequestBase 実装

	public override string activityId { get { return "RB0504"; } }
	public override Type responseType { get { return typeof(APIResponseUserMarquee); } }

	#endregion
}
