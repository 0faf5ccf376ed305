using System;
using UnityEngine;

/// <summary>
/// ガチャ（シート抽選リスト）
/// </summary>
public class APIRequestGachaSheetList : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0501"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaSheetList); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
