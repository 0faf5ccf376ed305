using System;
using UnityEngine;

/// <summary>
/// ユーザガチャ履歴取得（アバター）
/// </summary>
public class APIRequestGachaHistoryAvatar : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0402"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaHistoryAvatar); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
