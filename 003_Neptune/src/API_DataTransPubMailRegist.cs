/*
 * Sends mail, password and confirmation in the same shape as the change request but under its own
 * id; its reply likewise holds result, errorCode and errorMessage.
 */
using System;

public class APIRequestDataTransPubMail : APIRequestBase
{
    public override string  activityId { get { return "000105"; } }
    public override Type    responseType { get { return typeof( APIResponseDataTransPubMail ); } }

    public string mail;
    public string password;
    public string confirmPassword;
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPubMail : APIResponseBase
{
    public int   result;
    public int   errorCode;
    public string errorMessage;
}
