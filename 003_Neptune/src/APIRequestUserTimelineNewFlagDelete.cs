/*
 * Request for activity 021301 that sends a notificationType list of untyped items and reports no
 * response type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIRequestUserTimelineNewFlagDelete : APIRequestBase
{
	public List<object> notificationType;

	#region APIRequestBase 実装

	public override string activityId { get { return "021301"; } }
	public override Type responseType { get { return null; } }

	#endregion
}
