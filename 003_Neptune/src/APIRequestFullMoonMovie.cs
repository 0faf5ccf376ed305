using System;
using UnityEngine;

/// <summary>
/// フルムーン:ムービー視聴の終了通知を行う
/// </summary>
public class APIRequestFullMoonMovie : APIRequestBase 
{
	// リクエスト関連
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0002"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return null; } }
}
