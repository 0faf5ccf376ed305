using UnityEngine;
using System;

/// <summary>
/// 課金/ストア販売価格情報
/// </summary>
[System.Serializable]
public class ShopPurchaseData : response_BASE
{
	/// <summary>
	/// ストア課金価格ID
	/// </summary>
	public int ShopPurchasePriceId;
	/// <summary>
	/// 地域/端末種別
	/// </summary>
	public int TierType;
	/// <summary>
	/// Tierバージョン
	/// </summary>
	public int TierVer;
	/// <summary>
	/// Tier
	/// </summary>
	public int Tier;
	/// <summary>
	/// 金額
	/// </summary>
	public int Price;
}
