/*
 * Parameterless request whose reply gives an app id, user code, transfer code and expiry time; the
 * reply has no PostProc override, so nothing is stored centrally.
 */
using System;

public class APIRequestDataTransPubCode : APIRequestBase
{
	public override string activityId { get { return "000102"; } }
	public override Type  responseType{ get{ return typeof(APIResponseDataTransPubCode); } }
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPubCode : APIResponseBase
{
	public int appliId;
	public string userCode;
	public string transferCode;
	public string expireTime;
}
