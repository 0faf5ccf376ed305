/*
 * Requests gacha run counts for one theme or for a list of themes, and holds the reply. The reply
 * has totals for a single theme plus a per-theme list. PostProc stores the reply on
 * masterDataManager.Instance, and GetGachaStatus searches the per-theme list by theme ID.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャ（実行回数取得）
/// </summary>
public class APIRequestGachaStatus : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0304"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaStatus); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
	public List<int> gachaThemeIds;
}

public class APIResponseGachaStatus : APIResponseBase 
{
	
	// レスポンスから参照
	public int gachaThemeId;
	/// <summary>実行回数</summary>
	public int execNum;	
	/// <summary>プレイ回数</summary>
	public int playNum;
	/// <summary>セット回数</summary>
	public int setNum;
	/// <summary>ガチャテーマIDごとの実行回数</summary>
	public List<APIResponseGachaStatusItem> gachaThemeList;
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaStatus = this;
	}
	
	/// <summary>
	/// Returns the entry for themeId, or null when the list is null, empty or has no match; if
	/// several entries share the ID, the first one is returned.
	/// </summary>
	public APIResponseGachaStatusItem GetGachaStatus(int themeId)
	{
		if (this.gachaThemeList == null || this.gachaThemeList.Count == 0) return null;
		return this.gachaThemeList.Find(x => x.gachaThemeId == themeId);
	}
}

public class APIResponseGachaStatusItem : APIResponseBase 
{
	public int gachaThemeId;
	public int execNum;
	public int playNum;
	public int setNum;
}
