/*
 * Sends an exchange shop ID to clear that item's new flag and reads back a string result. The
 * public result property only reads and writes the private _result field, so both names hold the
 * same value; its comment gives "1" for success.
 */
using System;

///////////////////////////////////////
/// <summary>
/// 交換所アイテム表示時に新着フラグを消すAPI
/// </summary>
public class APIRequestShopDeleteNewFlag : APIRequestBase
{
	/// <summary>
	/// 交換所ID
	/// </summary>
	public string shopExchangeId;

	// リクエスト先URI
	public override string activityId 
	{
		get 
		{
			return "SH0203";
		}
	}

	// レスポンスデータ型
	public override Type responseType 
	{
		get 
		{
			return typeof(APIResponseShopDeleteNewFlag);
		}
	}
}

///////////////////////////////////////
/// <summary>
/// 交換所アイテム表示時に新着フラグを消すAPI
/// </summary>
public class APIResponseShopDeleteNewFlag : APIResponseBase
{
	/// <summary>
    /// 成否
    /// </summary>
    public string result
    {
        get 
        { 
            return _result;
        }
        set
        {
            _result = value;
        }
    }

    public override void PostProc(string activityId)
    {
        this._result = result;
    }

    /// <summary>
    /// 成功 - 成功時に"1"が返る
    /// </summary>
    private string _result;
}
