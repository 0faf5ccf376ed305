/*
 * Request for activity 000401 that sends a categoryId and parses the reply as uUserDetect.
 */
using UnityEngine;
using System;

public class APIRequestUserDetectListen : APIRequestBase
{
	public int categoryId;

	#region APIRequestBase 実装

	public override string activityId { get { return "000401"; } }
	public override Type responseType { get { return typeof(uUserDetect); } }

	#endregion
}
