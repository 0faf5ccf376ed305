/*
 * Request for activity 021101 that sends integer attack and defense values and reports no response
 * type.
 */
using UnityEngine;
using System;

public class APIRequestUserSetMp : APIRequestBase
{
	public int attack;
	public int defense;

	#region APIRequestBase 実装

	public override string activityId { get { return "021101"; } }
	public override Type responseType { get { return null; } }

	#endregion
}
