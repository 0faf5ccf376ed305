/*
 * Parameterless request for activity 021305 whose reply is parsed as uLoginNewMsgList.
 */
using UnityEngine;
using System;

public class APIRequestUserLoginCountInfo : APIRequestBase
{
	#region APIRequestBase 実装

	public override string activityId { get { return "021305"; } }
	public override Type responseType { get { return typeof(uLoginNewMsgList); } }

	#endregion
}
