/*
 * Request for activity 021202 that sends a groupId and parses the reply as uLoginBonusDetail.
 */
using UnityEngine;
using System;

public class APIRequestUserLoginBonusDetail : APIRequestBase
{
	public int groupId;

	#region	APIRequestBase 実装

	public override string activityId { get { return "021202"; } }
	public override Type responseType { get { return typeof(uLoginBonusDetail); } }

	#endregion 
}
