/*
 * Sends a mail address and password plus the same four device fields as the login request; the
 * reply holds result, errorCode and errorMessage and has no PostProc override.
 */
using System;

public class APIRequestDataTransPullMail : APIRequestBase
{
	public override string  activityId { get { return "000107"; } }
	public override Type    responseType { get { return typeof( APIResponseDataTransPullMail ); } }	// レスポンスタイプ

    public string mail;		// 対象メールアドレス
    public string password;	// パスワード

	public int osType;			// 対象デバイスOS
	public string modelName;		// 端末名
	public string osVersion;		// OSバージョン
	public string appVersion;		// アプリバージョン
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPullMail : APIResponseBase
{
	public int   result;
	public int   errorCode;
	public string errorMessage;
}
