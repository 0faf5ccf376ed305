using System;
using UnityEngine;

/// <summary>
/// ガチャ（アバター）
/// </summary>
public class APIRequestGachaAvatar : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0202"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaAvatar); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
