/*
 * Request for activity "FQ0003" with no parameters; its reply type is uFullMoonRewardStatus.
 */
using System;
using UnityEngine;

public class APIRequestFullMoonRewardStatus : APIRequestBase 
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0003"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uFullMoonRewardStatus); } }
}
