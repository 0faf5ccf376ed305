/*
 * Request for activity "GA0201" with no parameters; its reply type is APIResponseGacha, which
 * holds the gacha theme list.
 */
using System;
using UnityEngine;

public class APIRequestGacha : APIRequestBase 
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0201"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGacha); } }
}
