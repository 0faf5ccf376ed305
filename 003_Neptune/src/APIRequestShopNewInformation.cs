using System;
using System.Collections.Generic;

///////////////////////////////////////
/// <summary>
/// NEWアイコン用情報取得API
/// </summary>
public class APIRequestShopNewInformation : APIRequestBase
{
    /// <summary>
	/// アイコンの表示場所
	/// </summary>
	public List<System.Object> placeIds;

	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0601";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( uShopNewInformation );
		}
	}
}
