/*
 * Request for activity 020601 that sends an integer type and reports no response type.
 */
using System;

public class APIRequestUserDeleteBadge : APIRequestBase
{
	public int type;


	#region APIRequestBase 実装

	public override string activityId { get { return "020601"; } }
	public override Type responseType { get { return null; } }

	#endregion 
}
