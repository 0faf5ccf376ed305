/*
 * Confirms the exchange of the shop product stored in masterDataManager.shopWork.ProductList. Init
 * builds the view from that product. It puts the first acquire entry in the summary and clones one
 * row per need entry into the grid. It enables the yes button only when the user holds enough of
 * every need, then fills the limit and deadline labels. OK sends the exchange and a user status
 * request in one batch. On success, bReload is set and a result message is shown, and its OK
 * refetches the item list. Only a successful refetch backs out of the dialog, passing bReload.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogBlackMarketItemExchangeConfirm : UIDialog {
	
	
	//パーツ
	[SerializeField]
	UIViewAssetSummary viewAssetSummary;

	[SerializeField]
	UILabel labelExChangeLimit;

	[SerializeField]
	UILabel labelCloseTime;

	[SerializeField]
	UIGrid gridNeedList;

	[SerializeField]
	GameObject objNeedItem;

	[SerializeField]
	UICompactToggle ButtonYes;

	[SerializeField]
	UILabel TextConfirm;
	
	private bool bReload = false;

	protected override IEnumerator Init()
	{
		uShopListProductList productInfo = masterDataManager.shopWork.ProductList;
		
		//見返りの素材のみを表示する。
		foreach(uShopListAssetData acquire in productInfo.acquireList)
		{
			// The loop breaks after its first pass, so only the first acquire entry is shown. An
			// empty list leaves the summary unchanged.
			viewAssetSummary.AssetCategoryId = acquire.assetCategoryId;
			viewAssetSummary.AssetValue = acquire.assetValue;
			break;
		}
		
		//必要アイテムを表示する
		//個数足りてるかどうか
		bool isNeedItem = true;

		foreach(uShopListAssetData need in productInfo.needList)
		{
			// objNeedItem is the template for each row. It stays active until it is switched off
			// at the end of Init, so the clones made here come out active.
			GameObject item = (GameObject)GameObject.Instantiate(objNeedItem);
			
			UIViewAssetSummary aa = item.GetComponent<UIViewAssetSummary>();
			aa.AssetNum = need.assetNum;
			aa.AssetCategoryId = need.assetCategoryId;
			aa.AssetValue = need.assetValue;
			// Prefixes "x" to the count label as it stands after the three assignments above. For
			// example, "3" becomes "x3".
			aa.labelAssetNum.text =  "x" + aa.labelAssetNum.text;
			
			RsUtil.Attach (item, gridNeedList.gameObject);
			
			//ユーザーのアイテムと比較
			
			uUserItemListData userdata = masterDataManager.Instance.GetUserItem(need.assetValue);
			// Once one need fails, the rest are not checked. A need fails when the item is missing
			// (null) or itemLife is below assetNum; for example, 4 held against 5 needed. An empty
			// needList keeps the flag true, so the button is active.
			if(isNeedItem)
			{
				if (userdata == null || userdata.itemLife < need.assetNum)
				{
					isNeedItem = false;
				}
			}
		}
		gridNeedList.Reposition ();

		if (isNeedItem) 
		{
			ButtonYes.Active();
		}
		else
		{
			TextConfirm.text = "交換アイテムが不足しています";
			ButtonYes.Deactive();
		}
		
		//限界値

		if (productInfo.exchangeLimit > 0)
		{
			// Remaining exchanges are the limit minus the count used. For example, a limit of 5
			// with 2 used shows 3. A limit of 0 or below shows as unlimited.
			labelExChangeLimit.text = "交換あと:[FFFF00]"+(productInfo.exchangeLimit - productInfo.exchangeCnt) +"[-]回";
		}
		else
		{
			labelExChangeLimit.text = "交換制限:無制限";
		}

		if(string.IsNullOrEmpty(productInfo.closeTime) && productInfo.resetStatus == 0)
		{
			labelCloseTime.text = "期限なし";
		}
		else if(productInfo.resetStatus == 1)
		{
			// Uses tomorrow's local date. AddDays carries into the next month or year, so on the
			// last day of a month this shows the 1st of the next month.
			DateTime nextDate = System.DateTime.Now.AddDays(1);
			labelCloseTime.text = "" + nextDate.Month + "/" + nextDate.Day + " 0時まで";
		}
		else if(productInfo.resetStatus == 2)
		{
			// Takes the first of the current month and adds one month. In December this rolls over
			// to January of the next year.
			DateTime nextDate = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(1);
			labelCloseTime.text = "" + nextDate.Month + "/1 0時まで" ;
		}
		else
		{
			// Reached when resetStatus is neither 1 nor 2 and either closeTime is non-empty or
			// resetStatus is non-zero. DateTime.Parse throws if closeTime is not a parsable date.
			DateTime nextDate = DateTime.Parse(productInfo.closeTime);
			labelCloseTime.text = "" + nextDate.Month + "/" + nextDate.Day + " " + nextDate.Hour + "時まで";
		}
		
		objNeedItem.SetActive(false);
		yield return null;
	}
	
	/// <summary>
	/// 戻る
	/// </summary>
	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton();
	}
	
	/// <summary>
	///交換ボタン
	/// </summary>
	void OnClick_OkButton()
	{
		// The id is read from the shared shopWork at click time, the same product Init displayed.
		int shopExchangeId = (int)masterDataManager.shopWork.ProductList.shopExchangeId;


		List<APIRequestBase> requests = new List<APIRequestBase>();

		APIRequestShopExchange request = new  APIRequestShopExchange();
		request.shopExchangeId = shopExchangeId;
		requests.Add(request);
		// The user status request rides in the same Access call as the exchange.
		requests.Add(new APIRequestUserStatus());
		
		APIAgent.Instance.Access<uRewardList>(requests, 
		                                      
		                                      res => 
		                                      {
			cbSuccessForShopExchange();
		},
		                                      
		                                      e => 
		                                      {
			cbErrorForShopExchange();
		});
	}
	
	
	/// <summary>
	/// 交換時のコールバック
	/// </summary>
	private void cbSuccessForShopExchange()
	{
		LogHelper.Log("Success Exchange");

		// bReload is set only on this success path, so the later BackDialog asks for a reload only
		// after a completed exchange.
		bReload = true;

		UIDialogMsg.ShowDialog(string.Empty, "[ffff00]" + viewAssetSummary.labelAssetName.text + "[ffffff]\nを交換しました\n",
		                       "※プレゼントボックスからお受け取りください",
		                       UIDialog.CommandType.OK,
		                       x => 
		                       {
					//ユーザーアイテムリストを取得し直す
					APIRequestItemList request = new APIRequestItemList();
					// Only the success callback of this refetch calls BackDialog, so the dialog
					// closes after the item list arrives.
					APIAgent.Instance.Access<uUserItemList>(request, 
					                                        cbSuccessForItemList, 
										cbErrorForItemList); 

				}
			
			);
	
	}
	
	/// <summary>
	/// 交換失敗時のコールバック
	/// </summary>
	private void cbErrorForShopExchange()
	{
	}
	
	/// <summary>
	/// ユーザーアイテムリスト取得成功時
	/// </summary>
	/// <param name="res">Res.</param>
	private void cbSuccessForItemList(uUserItemList res)
	{
		RsGUIManager.BackDialog(true, bReload);
	}
	
	/// <summary>
	///ユーザーアイテムリスト取得失敗時
	/// </summary>
	/// <param name="e">E.</param>
	private void cbErrorForItemList(APIError e)
	{
	}
}
