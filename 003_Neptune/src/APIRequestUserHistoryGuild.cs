/*
 * Parameterless request for activity 020405 whose reply is parsed as uGuildHistory.
 */
using UnityEngine;
using System;

public class APIRequestUserHistoryGuild : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "020405"; } }
	public override Type responseType { get { return typeof(uGuildHistory); } }

	#endregion
}
