/*
 * Pairs a parameterless request with its reply class, which carries a result flag, a login key and
 * password, and an expiry string. The reply has no PostProc override, so nothing from it is copied
 * into shared state here and callers read the fields from the reply object.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestDataTransPubCodeGet : APIRequestBase
{
	public override string  activityId { get { return "000110"; } }						// アクティビティID
	public override Type    responseType { get { return typeof( APIResponseDataTransPubCodeGet ); } }	// レスポンスタイプ
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseDataTransPubCodeGet : APIResponseBase
{
	public int    		result;		// 引き継ぎ情報取得フラグ
    public string       loginKey;	// ログインキー
    public string       loginPass;	// ログインパスワード
    public string       expire;		// ログインキー、ログインキーのライフタイム
}
