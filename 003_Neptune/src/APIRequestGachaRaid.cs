using System;
using UnityEngine;

/// <summary>
/// ガチャ（レイド開始）
/// </summary>
public class APIRequestGachaRaid : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0303"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaRaid); } }
}
