/*
 * Requests the exchange purchase history for the one shop given by shopId, parsed as
 * uExchangeHistory.
 */
using System;

///////////////////////////////////////
// レアリティ別交換所購入履歴取得API
public class APIRequestShopExchangeHistory : APIRequestBase
{
	/// <summary>
	/// 交換所ID
	/// </summary>
	public int  shopId;
	
	// リクエスト先URI
	public override string activityId {
		get {
			return "SH0202";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(uExchangeHistory);
		}
	}
}
