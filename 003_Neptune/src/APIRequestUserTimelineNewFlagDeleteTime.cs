/*
 * Parameterless request for activity 021306 that reports no response type.
 */
using UnityEngine;
using System;

public class APIRequestUserTimelineNewFlagDeleteTime : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "021306"; } }
	public override Type responseType { get { return null; } }

	#endregion
}
