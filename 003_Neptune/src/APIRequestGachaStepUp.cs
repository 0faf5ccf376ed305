using System;
using UnityEngine;

/// <summary>
/// ガチャ（ステップアップ獲得済カードリスト取得）
/// </summary>
public class APIRequestGachaStepUp : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0302"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaStepUp); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
