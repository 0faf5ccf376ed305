using System;
using UnityEngine;

/// <summary>
/// ガチャ（ビッグガチャの視聴済みフラグ取得）
/// </summary>
public class APIRequestGachaTypeShot : APIRequestBase 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0306"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseGachaTypeShot); } }
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
}

public class APIResponseGachaTypeShot : APIResponseBase 
{
	
	// レスポンスから参照
	/// <summary>ビッグガチャの視聴済みフラグ</summary>
	public bool isPlayed;
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// Stores the viewed flag so other screens can check it before playing the big gacha again.
		masterDataManager.Instance.GachaTypeShot = this;
	}
}
