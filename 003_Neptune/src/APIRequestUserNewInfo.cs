/*
 * Request for activity IN0006 that sends displayPlaceBit and parses the reply as uNewInfo.
 */
using UnityEngine;
using System;

public class APIRequestUserNewInfo : APIRequestBase
{
	public int displayPlaceBit;

	#region APIRequestBase 実装

	public override string activityId { get { return "IN0006"; } }
	public override Type responseType { get { return typeof(uNewInfo); } }

	#endregion 

	/// <summary>
	/// Each value is a distinct power of two, so flags can be OR-ed into displayPlaceBit. For
	/// example, HOME | INFO is 0x0002 | 0x0008 = 0x000A, which is 10.
	/// </summary>
	public enum BIT
	{
		LOGIN = 0x0001,
		HOME  = 0x0002,
		MENU  = 0x0004,
		INFO  = 0x0008,
	}
}
