using System;
using UnityEngine;

/// <summary>
/// フルムーン情報取得
/// </summary>
public class APIRequestFullMoonTop : APIRequestBase
{
	//============================
	// Public Variable
	//============================
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FM0001"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uFullMoonTop); } }
}
