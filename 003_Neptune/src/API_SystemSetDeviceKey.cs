/*
 * Sends the device OS type, OS version and device token; the reply class declares no fields and no
 * PostProc override, so nothing from the answer is read here.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemSetDeviceToken : APIRequestBase
{
	public override string activityId { get { return "000201"; } }
	public override Type responseType { get { return typeof( APIResponseSystemSetDeviceToken ); } }

	public int    osType;			// 対象デバイスOS
	public string osVersion;		// OSバージョン
	public string deviceToken;		// デバイストークンID
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseSystemSetDeviceToken : APIResponseBase
{
}
