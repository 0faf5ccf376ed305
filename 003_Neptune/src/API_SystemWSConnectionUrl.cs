// API通信WS連携用
using System;

/***********************************************
* リクエスト
/**********************************************/
public class APIRequestSystemWSConnectionUrl : APIRequestBase {
	public override string activityId { get { return "000701"; } }
    public override Type responseType { get { return typeof(uWsUrl); } }
}

public class uWsUrl : APIResponseBase
{
    public string url;
    /// <summary>
    /// Stores the whole reply, not just url, as the shared WsUrl, so readers reach the address
    /// through its url field; each new reply replaces the previous one.
    /// </summary>
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.WsUrl = this;
    }
}
