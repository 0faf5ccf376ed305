/*
 * Shows a crystal product offered for medals and sends the exchange request. The caller assigns
 * ShopExchangeData and NeedType and then calls SetView, which fills the labels, loads the image,
 * sums the cost, picks the exchange pattern, and sets m_isInitialized last. Init waits on that
 * flag before bringing the canvas in, and OnShown then fades it in. OnClick_ExecButton queues the
 * exchange together with status and item-list refreshes. On success, cbSuccessForShopExchange
 * closes the dialog, tells the parent list to update and shows the reward message; when OK is
 * pressed there, user data is refreshed again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterDataTable;
public class UIDialogExchangeDetailCrystal : UIDialog
{
	/// <summary>
	/// Brought in by Init once SetView has finished, then faded in by OnShown.
	/// </summary>
	[SerializeField] UICanvasWidgetBase canvas;
	[SerializeField]
	private UITexture detailTexture;

	[SerializeField]
	private GameObject medalObj;
	[SerializeField]
	private GameObject soldOutObj;
	[SerializeField]
	private GameObject nonNeedObj;
	[SerializeField]
	private GameObject buyObj;

	[SerializeField]
	private UILabel LabelTitle;
	
	[SerializeField]
	private UILabel LabelItemName;
	
	[SerializeField]
	private UILabel LabelDescription;

	[SerializeField]
	private UILabel LabelNeedNum;
	
	[SerializeField]
	private UILabel LabelOwnLabel;
	
	[SerializeField]
	private UILabel LabelOwnNum;
	
	[SerializeField]
	private UILabel LabelSurplusNum;

	// ボタン
	[SerializeField]
	private UICompositeToggle BtnYes;

	[SerializeField]
	private UICompositeToggle ToggleHave;

	[SerializeField]
	private UICompositeToggle ToggleBuyLabel;

	[SerializeField]
	private UICompositeToggle ToggleBuyLabel2;

	[SerializeField]
	private UILabel BuyLabel2;

	[SerializeField]
	private UICompositeToggle ToggleBuyButtonCoin;

	int resultNum;
	UIPartsExchangeItem.ExchangeNeedType needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
	int shopExchangeId = -1;
	/// <summary>
	/// The pattern sent with the exchange request; SetView sets it from the need entries at its
	/// end, and it is 1 otherwise.
	/// </summary>
	int exchangePattern = 1;

	public UIPartsExchangeItem.ExchangeNeedType NeedType{ set{ needType = value; } }
	/// <summary>
	/// The product to show; it must be assigned before SetView, which returns without drawing when
	/// it is null.
	/// </summary>
	[HideInInspector] public uShopListProductList ShopExchangeData;

	/// <summary>
	/// The gate for Init: cleared at the start of SetView and set only on its last line.
	/// </summary>
	private bool m_isInitialized;

	#region UIDialog member
	#region public method
	/// <summary>
	// 更新
	/// </summary>
	public void SetView ()
	{
		// Cleared first so that a rerun holds Init back until the new data is in place; SetView
		// must run to its end (ShopExchangeData set and the first acquire entry non-null) for the
		// canvas to come in.
		m_isInitialized = false;
		
		// データ
		if (ShopExchangeData == null) {
			return;
		}
		
		uShopListAssetData asset = ShopExchangeData.acquireList [0];
		
		if (asset == null) {
			return;
		}
		
		this.LabelItemName.text = ShopExchangeData.productTitle;
		this.LabelDescription.text = ShopExchangeData.productDescription;
	
		// The image is loaded by the first acquire entry's assetValue and set when the callback
		// delivers a non-null texture, possibly after SetView returns.
		RsSingleton< RsAssetManager>.Instance.LoadCristalImageAsync (asset.assetValue, (x) => {
			if (x != null) {
				this.detailTexture.mainTexture = x;
			}
		});
		
		int haveMedalNum = 0;
		int needMedalNum = 0;
		int exchPattern = 1;
		// This first switch only sets per-type text and toggles; the second switch reads the
		// balances. Types listed in neither switch leave both counts at 0.
		switch (needType) {
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			this.LabelTitle.text = "ゴールドメダルで交換";
			this.LabelOwnLabel.text = "ゴールドメダル所持数";
			this.ToggleHave.indexValue = 0;
			this.BuyLabel2.text = "ゴールドメダルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "ゴールドメダルで");
			ToggleBuyButtonCoin.booleanValue = false;
			break;
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			this.LabelTitle.text = "プラチナメダルで交換";
			this.LabelOwnLabel.text = "プラチナメダル所持数";
			this.ToggleHave.indexValue = 1;
			this.BuyLabel2.text = "プラチナメダルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "プラチナメダルで");
			ToggleBuyButtonCoin.booleanValue = true;
			break;
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			this.LabelTitle.text = "ブラックメダルで交換";
			this.LabelOwnLabel.text = "ブラックメダル所持数";
			this.ToggleHave.indexValue = 2;
			this.BuyLabel2.text = "ブラックメダルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "ブラックメダルで");
			break;
		}

		switch (needType) {
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			uUserItemListData goldMedalData = masterDataManager.Instance.GetUserItem (67);
			if (goldMedalData != null) {
				haveMedalNum = goldMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			// Adds each need entry to the cost and takes the pattern of the last entry whose
			// pattern is not 1; e.g. patterns 1, 2, 3 give 3, and all 1 keep the default of 1.
			foreach (uShopListAssetData needData in ShopExchangeData.needList) {
				needMedalNum += needData.assetNum;
				// パターンを更新
				if(needData.pattern != 1 ) {
					exchPattern = needData.pattern;
				}
			}
			this.LabelOwnNum.text = "[ffd400]" + haveMedalNum.ToString ("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			uUserItemListData platinumMedalData = masterDataManager.Instance.GetUserItem (69);
			if (platinumMedalData != null) {
				haveMedalNum = platinumMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			foreach (uShopListAssetData needData in ShopExchangeData.needList) {
				needMedalNum += needData.assetNum;
				// パターンを更新
				if(needData.pattern != 1 ) {
					exchPattern = needData.pattern;
				}
			}
			this.LabelOwnNum.text = "[ffd400]" + haveMedalNum.ToString ("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			uUserItemListData blackMedalData = masterDataManager.Instance.GetUserItem (72);
			if (blackMedalData != null) {
				haveMedalNum = blackMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			foreach (uShopListAssetData needData in ShopExchangeData.needList) {
				needMedalNum += needData.assetNum;
				// パターンを更新
				if(needData.pattern != 1 ) {
					exchPattern = needData.pattern;
				}
			}
			this.LabelOwnNum.text = "[ffd400]" + haveMedalNum.ToString ("N0") + "[-]";
			break;
		}
		
		// 交換限度数
		int surplusNum = ShopExchangeData.exchangeLimit - ShopExchangeData.exchangeCnt;

		// 消費メダル計算
		resultNum = haveMedalNum - needMedalNum;
		// 残り交換回数表示
		if (ShopExchangeData.exchangeLimit > 0) { // 交換限度数0なら制限無し
			LabelSurplusNum.text = "残り [ffcc00]" + surplusNum.ToString() + "[-]個";
		} else {
			LabelSurplusNum.text = "制限なし";
		}

		// Sold out wins over shortage because it is checked first; e.g. a limit of 3 with 3 done
		// hides the buy and medal areas.
		if (ShopExchangeData.exchangeLimit > 0 && surplusNum <= 0) { // 交換限度数を使い切っている
			buyObj.SetActive (false);
			soldOutObj.SetActive (true);
			medalObj.SetActive (false);
		} else if (resultNum < 0) { // 不足
			if(needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) { // クリスタル購入ダイアログの場合
				buyObj.SetActive (false);
				nonNeedObj.SetActive (true);
			} else {
				buyObj.SetActive(true);
				// Here the Yes button is a composite toggle, so setting it false shows its
				// shortage state instead of calling a deactivate method.
				BtnYes.booleanValue = false;
			}
			soldOutObj.SetActive (false);
			medalObj.SetActive (true);
			this.LabelOwnNum.text = "[ff005a]" + haveMedalNum.ToString () + "[-]";
		} else { // 交換可能
			BtnYes.booleanValue = true;
			buyObj.SetActive (true);
			soldOutObj.SetActive (false);
			nonNeedObj.SetActive (false);
			medalObj.SetActive (true);
		}

		// The cost is written after the state branches, without a colour tag, unlike the owned
		// count.
		this.LabelNeedNum.text = needMedalNum.ToString ("N0");
		shopExchangeId = ShopExchangeData.shopExchangeId;
		exchangePattern = exchPattern;

		m_isInitialized = true;
	}

	/// <summary>
	/// 初期化完了まで待ってからキャンバスを表示
	/// </summary>
	protected override IEnumerator Init()
	{
		// Polls once per frame until SetView completes, so the canvas never comes in with empty
		// labels.
		while (!m_isInitialized) {
			yield return null;
		}
		canvas.CanvasIn();
	}

	/// <summary>
	/// 表示後のアニメーション開始
	/// </summary>
	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
	#endregion
	
	#region private method
	/// <summary>
	/// スワップを実行
	/// </summary>
	private void OnClick_ExecButton()
	{
		// Uses resultNum from the last SetView; zero or more sends the request, e.g. 100 owned for
		// 100 needed.
		if(resultNum >= 0) {
			List<APIRequestBase> requestQueue = new List<APIRequestBase>();
			APIRequestShopExchange shopExchangeRequest = new APIRequestShopExchange ();
			shopExchangeRequest.shopExchangeId = shopExchangeId;	// shopExchangeを指定
			shopExchangeRequest.pattern = exchangePattern;
			shopExchangeRequest.exchangeCnt = 1;					// 交換数
			requestQueue.Add(shopExchangeRequest);
			// Status and item list are queued behind the exchange, so one Access call also returns
			// the refreshed balances.
			requestQueue.Add(new APIRequestUserStatus());
			requestQueue.Add(new APIRequestItemList());
			
			APIAgent.Instance.Access(requestQueue, 
			 (uRewardList res) => {	// 成功時
					cbSuccessForShopExchange();
			}, 
			(APIError e) =>{	// エラー時
					cbErrorForShopExchange();
			});
		} else {
			// On a shortage, the message's OK button closes this dialog.
			UIDialogMsg.ShowDialog(string.Empty, masterDataManager.GetShortageMessage (needType), UIDialog.CommandType.OK, delegate(int i6) {
				RsGUIManager.BackDialog(true, true);
			});
		}
	}
	
	#region API CallBack
	private void cbSuccessForShopExchange()
	{
		LogHelper.Log ("Success Exchange");
		// 獲得した報酬内容を出力		
		string prizeText = masterDataManager.GetRewardMessage(3, ShopExchangeData.productTitle) + "\n";
		// The receive flag comes from the shared shop product, not from ShopExchangeData. With
		// flag 1 and the CRYSTAL type it becomes 2, and the reward text reads 購入 instead of 獲得.
		int receiveFlag = masterDataManager.shopWork.ProductList.prizeReceiveFlg;
		// クリスタルで購入した場合は「獲得」を「購入」へ変更する
		if (receiveFlag == 1 && needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) {
			receiveFlag = 2;
			prizeText = prizeText.Replace("獲得", "購入");
		}
		string placeText = masterDataManager.GetBuyExchangeRecivePlaceMessage (receiveFlag);
		// The dialog closes before UpdateList is broadcast to the panel root; DontRequireReceiver
		// lets objects without that method ignore the message.
		RsGUIManager.BackDialog (true, true);
		panel.root.BroadcastMessage ("UpdateList", SendMessageOptions.DontRequireReceiver);
		UIDialogMsg.ShowDialog(string.Empty, prizeText, placeText
		                       , UIDialog.CommandType.OK, delegate(int index) {
			// After OK, the user status, the bit status of category 1 and the item list are
			// fetched again in one queue.
			List<APIRequestBase> requestQueue = new List<APIRequestBase>();
			requestQueue.Add(new APIRequestUserStatus ());
			APIRequestUserBitStatus requestBit = new APIRequestUserBitStatus ();
			requestBit.categoryId = 1;
			requestQueue.Add(requestBit);
			requestQueue.Add(new APIRequestItemList());	

			APIRequestItemList itemListStatusRequest = new APIRequestItemList ();

			APIAgent.Instance.Access(requestQueue,
			     (uUserStatus res) =>
			     {
			         cbSuccessForItemList();
			     },
			     (APIError e) =>
			     {
			         cbErrorForItemList();
			     });
		});
	}
	
	private void cbErrorForShopExchange()
	{
		LogHelper.Log ("Error Exchange");
	}
		
	private void cbSuccessForItemList()
	{
	}
	
	private void cbErrorForItemList()
	{
		
	}
	#endregion // API CallBack
	#endregion
}
#endregion
