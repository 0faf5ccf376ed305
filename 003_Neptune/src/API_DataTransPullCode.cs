/*
 * Sends a transfer user id and transfer code plus the same four device fields the login request
 * sends: OS type, model, OS version and app version. The reply class is empty.
 */
using System;

public class APIRequestDataTransPullCode : APIRequestBase
{
	public override string activityId { get { return "000103"; } }
	public override Type  responseType{ get{ return typeof(APIResponseDataTransPullCode); } }

	public string transferUserId;	// 引継ぎ先ユーザーID
	public string transferCode;		// 引継ぎコード

	public int    osType;			// 対象デバイスOS
	public string modelName;		// 端末名
	public string osVersion;		// OSバージョン
	public string appVersion;		// アプリバージョン
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPullCode : APIResponseBase
{
}
