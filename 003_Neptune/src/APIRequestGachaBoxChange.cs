/*
 * Request for activity "GA0602" sending one gacha theme ID; the reply type is
 * APIResponseGachaBoxChange, which carries the box number.
 */
using System;
using UnityEngine;

public class APIRequestGachaBoxChange : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0602"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaBoxChange); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}
