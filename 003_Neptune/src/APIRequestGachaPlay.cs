using System;
using UnityEngine;

/// <summary>
/// ガチャ（プレイ）
/// </summary>
public class APIRequestGachaPlay : APIRequestBase 
{
	// リクエストから呼ばれる
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
    /// <summary>課金種別</summary>
	public int		priceType;
    /// <summary>価格</summary>
	public int	assetValue;
    /// <summary>プレイ回数</summary>
	public int	playCount;
    /// <summary>ビックガチャフラグ</summary>
	public int	isTypeShot;
	
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0101"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uGachaPlay); } }
}

/// <summary>
/// ガチャ（レイドガチャプレイ）
/// </summary>
public class APIRequestRaidGachaPlay : APIRequestGachaPlay 
{
	// 共通処理
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "GA0102"; } }
}
