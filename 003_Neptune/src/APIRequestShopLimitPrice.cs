using System;
using Shop;

///////////////////////////////////////
/// <summary>
/// お求めやすい価格の商品一覧取得API
/// </summary>
public class APIRequestShopLimitPrice : APIRequestBase
{
	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0113";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( uLimitPrice );
		}
	}
}
