/*
 * Request for activity "FM0004", whose reply type is uQuestMissionResult. The ID is also exposed
 * as a static property, so other code can match it without creating an instance.
 */
using System;
using UnityEngine;

/// <summary>
/// フルムーンミッション終了
/// </summary>
public class APIRequestFullMoonMissionResult : APIRequestBase
{
	//============================
	// Public Static Valiable
	//============================
	public static string ActivityId { get { return "FM0004"; } }
	//============================
	// Public Variable
	//============================
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return APIRequestFullMoonMissionResult.ActivityId; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uQuestMissionResult); } }


	public int actionId;
    public int turnStart;
    public int turnEnd;
	/// <summary>
	/// Starts at 0 unless the caller sets it before sending.
	/// </summary>
	public int feverElapsedTime = 0;
}
