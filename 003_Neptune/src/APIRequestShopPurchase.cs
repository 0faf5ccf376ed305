/*
 * Sends a store purchase to the server and names no response type. PreProc fills osType from
 * APIAgent and osVersion from the device just before sending, so callers need not set them.
 * SetPurchaseData copies the product ID, receipt and signature out of an NpPurchaseReceiptData.
 */
using System;

///////////////////////////////////////
/// <summary>
/// 購入用API
/// </summary>
public class APIRequestShopPurchase : APIRequestBase
{
	public int osType;
	public string osVersion;
	public string deviceToken;
	public string productId;
	public string receipt;
	public string signedData;
	public string receiptData;
	public string signature;
	
	// リクエスト先URI
	public override string activityId {
		get {
			return "SH0103";
		}
	}
	
	// レスポンスデータ型
	public override Type responseType {
		get {
			return null;
		}
	}
	
	// リクエスト直前データ形成
	public override void PreProc()
	{
		// 状況下で変化する値を自動格納
		int    os    = (int)APIAgent.Instance.OsType;
		string osVer = Neptune.Common.NpDeviceInfo.GetOSVersion();
		
		// 型に従ったデータを格納
		osType    = os;
		osVersion = osVer;
	}
	
	// 購入データをリクエストデータに格納
	public void SetPurchaseData( Neptune.Purchase.NpPurchaseReceiptData receipt ) {
		
		// Receiptデータを元に格納
		productId  = receipt.ProductId;
		// The receipt text is stored in signedData, not in the receipt field.
		signedData = receipt.Receipt;
		signature  = receipt.Signature;
	}
}
