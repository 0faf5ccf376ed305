/*
 * Request for activity "GA0301" sending a gacha theme ID; the reply type is uGachaAvalon.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャ（アバロン）
/// </summary>
public class APIRequestGachaAvalon : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0301"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaAvalon); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
	/// <summary>
	/// Lets the request name several themes at once; the list is null unless the caller sets it.
	/// </summary>
	public List<int> gachaThemeIds;
}
