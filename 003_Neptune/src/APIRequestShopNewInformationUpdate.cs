using System;

///////////////////////////////////////
/// <summary>
/// NEWアイコン用情報更新API
/// </summary>
public class APIRequestShopNewInformationUpdate : APIRequestBase
{
    /// <summary>
	/// アイコンの表示場所
	/// </summary>
	public string placeId;

	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0602";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( APIResponseShopNewInformationUpdate );
		}
	}
}

///////////////////////////////////////
/// <summary>
/// NEWアイコン用情報更新API
/// </summary>
/// <returns status="number>1" name="shopNewInformation">-</returns>
/// <returns status="number>1" name="result">成功</returns>
public class APIResponseShopNewInformationUpdate : APIResponseBase
{
    /// <summary>
    /// 成功時には"1"
    /// </summary>
    public int result;

    public override void PostProc(string activityId)
    {
        // Assigns the field to itself, which has no effect.
        this.result = result;
    }
}
