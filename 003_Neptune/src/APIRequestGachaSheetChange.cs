/*
 * Request for activity "GA0502" sending one gacha theme ID; the reply type is
 * APIResponseGachaSheetChange, which carries the sheet number.
 */
using System;
using UnityEngine;

public class APIRequestGachaSheetChange : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0502"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaSheetChange); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
