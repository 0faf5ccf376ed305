/*
 * Sends a mail address with a password and its confirmation; the reply holds result, errorCode and
 * errorMessage and has no PostProc override, so callers read them directly.
 */
using System;

public class APIRequestDataTransPubMailChange : APIRequestBase
{
    public override string  activityId { get { return "000106"; } }
    public override Type    responseType { get { return typeof( APIResponseDataTransPubMailChange ); } }

    public string mail;
    public string password;
    public string confirmPassword;
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPubMailChange : APIResponseBase
{
    public int   result;
    public int   errorCode;
    public string errorMessage;
}
