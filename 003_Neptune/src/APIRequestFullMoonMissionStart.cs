/*
 * Request that starts a full moon mission under activity "FM0003", carrying the previous action
 * ID; the reply type is uFullMoonMissionStart.
 */
using System;
using UnityEngine;

/// <summary>
/// フルムーンミッション開始
/// </summary>
public class APIRequestFullMoonMissionStart : APIRequestBase
{
	//============================
	// Public Variable
	//============================
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FM0003"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uFullMoonMissionStart); } }

	public int beforeActionId;
}
