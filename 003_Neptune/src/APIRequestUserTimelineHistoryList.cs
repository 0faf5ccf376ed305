/*
 * Parameterless request for activity 021307 whose reply is parsed as uUserTimelineHistory.
 */
using UnityEngine;
using System;

public class APIRequestUserTimelineHistoryList : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "021307"; } }
	public override Type responseType { get { return typeof(uUserTimelineHistory); } }

	#endregion
}
