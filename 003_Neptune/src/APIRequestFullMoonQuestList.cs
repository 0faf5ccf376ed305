/*
 * Request for activity "FQ0001" with no parameters; the reply type is uFullMoonQuestList.
 */
using System;
using UnityEngine;

public class APIRequestFullMoonQuestList : APIRequestBase 
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0001"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uFullMoonQuestList); } }
}
