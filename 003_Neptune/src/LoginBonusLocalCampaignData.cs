/*
 * Row attaching a WebView URL and a request header string to a LoginBonusId.
 */
using UnityEngine;
using System;

[Serializable]
//	ログインボーナスキャンペーンURL
public class LoginBonusLocalCampaignData : response_BASE 
{
	public int				LoginBonusLocalCampaignId;					
	public int				LoginBonusId;
	public string 			WebviewUrl;									// WebView用URL
	public string 			WebviewHeader;								// リクエストヘッダ
}
