/*
 * Parameterless request that reads back a mail address; the reply holds an integer result and the
 * mail string, and with no PostProc override it is read from the reply object.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestDataTransPubMailGet : APIRequestBase
{
	public override string  activityId { get { return "000108"; } }						// アクティビティID
	public override Type    responseType { get { return typeof( APIResponseDataTransPubMailGet ); } }	// レスポンスタイプ
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPubMailGet : APIResponseBase
{
    public int          result;
	public string       mail;
}
