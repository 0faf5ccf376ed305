/*
 * Parameterless request for activity 020001 whose reply is parsed as uUserStatus.
 */
using System;
using UnityEngine;

public class APIRequestUserStatus : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "020001"; } }
	public override Type responseType { get { return typeof(uUserStatus); } }

	#endregion 
}
