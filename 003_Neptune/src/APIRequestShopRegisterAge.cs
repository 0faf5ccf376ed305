using System;

///////////////////////////////////////
/// <summary>
/// 年齢登録
/// </summary>
public class APIRequestShopRegisterAge : APIRequestBase
{
    /// <summary>
	/// 年
	/// </summary>
	public int  year;

    /// <summary>
	/// 月
	/// </summary>
	public int  month;

    /// <summary>
	/// 日
	/// </summary>
	public int  day;

	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0111";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( uRegisterAge );
		}
	}

}
