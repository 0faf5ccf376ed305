/*
 * Parameterless request for activity 000002 whose reply is parsed as uMypage.
 */
using System;
using UnityEngine;

public class APIRequestUserMypage : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "000002"; } }
	public override Type responseType { get { return typeof(uMypage); } }

	#endregion 
}
