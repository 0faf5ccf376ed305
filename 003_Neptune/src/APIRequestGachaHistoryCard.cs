using System;
using UnityEngine;

/// <summary>
/// ユーザガチャ履歴取得（カード）
/// </summary>
public class APIRequestGachaHistoryCard : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0401"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaHistoryCard); } }
}
