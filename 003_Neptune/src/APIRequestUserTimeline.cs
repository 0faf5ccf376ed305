/*
 * Parameterless request for activity 021302 whose reply is parsed as uUserTimeline.
 */
using UnityEngine;
using System;

public class APIRequestUserTimeline : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "021302"; } }
	public override Type responseType { get { return typeof(uUserTimeline); } }

	#endregion
}
