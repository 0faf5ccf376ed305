/*
 * Parameterless request for activity 021304 whose reply is parsed as uUserNewsCountInfo.
 */
using UnityEngine;
using System;

public class APIRequestUserNewsCountInfo : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "021304"; } }
	public override Type responseType { get { return typeof(uUserNewsCountInfo); } }

	#endregion
}
