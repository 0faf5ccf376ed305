/*
 * Request for activity "FM0005", whose reply type is uFullMoonMissionJump; the caller fills in the
 * stage ID and the jump choice before sending it.
 */
using System;
using UnityEngine;

/// <summary>
/// フルムーンミッションジャンプ
/// </summary>
public class APIRequestFullMoonMissionJump : APIRequestBase
{
	//============================
	// Public Variable
	//============================
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FM0005"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uFullMoonMissionJump); } }

	public int stageId;
	public int jumpFlg; //1でジャンプを選択した
}
