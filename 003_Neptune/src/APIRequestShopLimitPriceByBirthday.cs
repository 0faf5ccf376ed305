using System;
using Shop;

///////////////////////////////////////
/// <summary>
/// 誕生月のユーザーを対象に購入上限額を広げた商品一覧取得API
/// </summary>
public class APIRequestShopLimitPriceByBirthday : APIRequestBase
{
    /// <summary>
	/// 現在の西暦
	/// </summary>
	public int  year;

    /// <summary>
	/// 現在の月
	/// </summary>
	public int  month;

	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0112";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( uLimitPriceByBirthday );
		}
	}
}
