/*
 * Request for activity IN0007 that sends a list of integer categoryTypes and parses the reply as
 * uNotYetInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class APIRequestUserUserNotYetInfo : APIRequestBase
{
	public List<int> categoryTypes;

	#region APIRequestBase 実装

	public override string activityId { get { return "IN0007"; } }
	public override Type responseType { get { return typeof(uNotYetInfo); } }

	#endregion
}
