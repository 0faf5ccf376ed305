using System;

///////////////////////////////////////
/// <summary>
/// 年齢認証ロジックアクセス
/// </summary>
public class APIRequestCheckAgeLogic : APIRequestBase
{
	/// <summary>
	/// 購入対象の商品識別ID
	/// </summary>
	public string productId;

	// リクエスト先URI
	public override string activityId {
		get {
			return "SH0110";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof(uCheckAgeLogic);
		}
	}

}
