/*
 * Request for activity "GA0601" sending one gacha theme ID; the reply type is APIResponseGachaBox.
 */
using System;
using UnityEngine;

public class APIRequestGachaBox : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0601"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaBox); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
