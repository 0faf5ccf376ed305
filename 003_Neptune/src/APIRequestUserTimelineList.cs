/*
 * Request for activity 021303 that sends a limit and parses the reply as uUserTimelineList.
 */
using UnityEngine;
using System;

public class APIRequestUserTimelineList : APIRequestBase
{
	public int limit;

	#region APIRequestBase 実装

	public override string activityId { get { return "021303"; } }
	public override Type responseType { get { return typeof(uUserTimelineList); } }

	#endregion
}
