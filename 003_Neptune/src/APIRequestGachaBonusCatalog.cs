using System;
using UnityEngine;

/// <summary>
/// ガチャ（御礼品リスト）
/// </summary>
public class APIRequestGachaBonusCatalog : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0204"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaBonusCatalog); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
