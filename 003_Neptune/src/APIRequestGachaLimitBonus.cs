using System;
using UnityEngine;

/// <summary>
/// ガチャ（天井特典）
/// </summary>
public class APIRequestGachaLimitBonus : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0403"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaLimitBonus); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
