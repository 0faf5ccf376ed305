/*
 * Request for activity 021001 that sends targetUserId, type, limit and the integer fields newOnly
 * and noSave, and parses the reply as uSocialMessageList.
 */
using UnityEngine;
using System;

public class APIRequestUserMessageList : APIRequestBase
{
	public int targetUserId;
	public int type;
	public int limit;
	public int newOnly;
	public int noSave;

	#region APIRequestBase 実装

	public override string activityId { get { return "021001"; } }
	public override Type responseType { get { return typeof(uSocialMessageList); } }

	#endregion
}
