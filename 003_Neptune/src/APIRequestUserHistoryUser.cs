/*
 * Parameterless request for activity 020404 whose reply is parsed as uUserHistory.
 */
using System;

public class APIRequestUserHistoryUser : APIRequestBase {

	#region APIRequestBase 实装

	public override string activityId { get { return "020404"; } }
	public override Type responseType { get { return typeof(uUserHistory); } }

	#endregion 
}
