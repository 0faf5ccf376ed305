/*
 * Sends only a mail address; the reply holds integer result and errorCode, with no message field
 * and no PostProc override.
 */
using System;

public class APIRequestDataTransPubMailForget : APIRequestBase
{
	public override string  activityId { get { return "000109"; } }
    public override Type    responseType { get { return typeof( APIResponseDataTransPubMailForget ); } }

    public string mail;
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPubMailForget : APIResponseBase
{
    public int   result;
    public int   errorCode;
}
