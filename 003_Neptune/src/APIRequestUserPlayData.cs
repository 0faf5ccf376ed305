/*
 * Request for activity 021801 with a nullable targetUserId that may be left unset; the reply is
 * parsed as uPlayDataList.
 */
using UnityEngine;
using System;

public class APIRequestUserPlayData : APIRequestBase
{
	public int? targetUserId;

	#region APIRequestBase 実装

	public override string activityId { get { return "021801"; } }
	public override Type responseType { get { return typeof(uPlayDataList); } }

	#endregion
}
