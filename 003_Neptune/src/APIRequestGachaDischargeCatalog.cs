using System;
using UnityEngine;

/// <summary>
/// ガチャ（排出一覧）
/// </summary>
public class APIRequestGachaDischargeCatalog : APIRequestBase 
{
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
	
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0203"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaDischargeCatalog); } }
}
