/*
 * Request for activity 020002 that sends targetUserId and visit, and parses the reply as
 * uUserProfile.
 */
using System;
using UnityEngine;

public class APIRequestUserProfile : APIRequestBase
{
	public int targetUserId;
	public int visit;

	#region APIRequestBase 実装

	public override string activityId { get { return "020002"; } }
	public override Type responseType { get { return typeof(uUserProfile); } }

	#endregion 
}
