/*
 * Offers one deck-cost asset from the current shop product for medals or crystals and performs the
 * exchange. SetView reads masterDataManager.shopWork.ProductList, feeds the first acquire entry
 * into the asset summary view and fills the labels for the need type set beforehand. It then sets
 * one of three states (sold out, shortage or exchangeable), keeping resultNum and shopExchangeId
 * for OnClick_ExecButton. A successful exchange closes the dialog, updates the parent list and
 * shows the reward and place messages; when OK is pressed there, the user status is refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using MasterDataTable;
using CommonLogic;

public class UIDialogExchangeDetailDeckCost : UIDialog
{
	// 必要物品
	[SerializeField]
	private UIViewAssetSummary viewAssetSummary;
	[SerializeField]
	private GameObject soldOutObj;
	[SerializeField]
	private GameObject nonNeedObj;
	[SerializeField]
	private GameObject buyObj;
	[SerializeField]
	private GameObject needHaveObj;

	// 各種ラベル
	[SerializeField]
	private UILabel LabelTitle;
	
	[SerializeField]
	private UILabel LabelNeedLabel;

	[SerializeField]
	private UILabel LabelNeedNum;
	
	[SerializeField]
	private UILabel LabelOwnLabel;
	
	[SerializeField]
	private UILabel LabelOwnNum;
	
	[SerializeField]
	private UILabel LabelConfirm;

	[SerializeField]
	private UILabel LabelSurplusNum;

	// ボタン
	[SerializeField]
	private UICompactToggle BtnYes;

	[SerializeField]
	private UICompositeToggle ToggleNeed;
	[SerializeField]
	private UICompositeToggle ToggleHave;

	[SerializeField]
	private UICompositeToggle ToggleBuyLabel;	// 「交換し スタンプを購入」のlabel

	[SerializeField]
	private GameObject CrystalIcon;

	/// <summary>
	/// Stays -1 until SetView reaches its last line; it is sent as the exchange id.
	/// </summary>
	int shopExchangeId = -1;

	int resultNum;
	UIPartsExchangeItem.ExchangeNeedType needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
	/// <summary>
	/// Must be set before SetView; it chooses the labels, the toggles and which balance is
	/// compared.
	/// </summary>
	public UIPartsExchangeItem.ExchangeNeedType NeedType{ set{ needType = value; } }
		
	#region UIDialog member
	#region public method
	/// <summary>
	// 更新
	/// </summary>
	public void SetView ()
	{
		// データ
		uShopListProductList shop = masterDataManager.shopWork.ProductList;
		
		// Without a current product nothing is drawn, and resultNum keeps its previous value.
		if (shop == null) {
			return;
		}

		uShopListAssetData asset = shop.acquireList [0];
		
		if (asset == null) {
			return;
		}

		// ステータスビューを設定
		if( viewAssetSummary != null ) {
			viewAssetSummary.AssetValue = asset.assetValue;
			viewAssetSummary.AssetNum = asset.assetNum;
			viewAssetSummary.AssetCategoryId = 26;
		}

		int haveMedalNum = 0;
		int needMedalNum = 0;
		switch (needType) {
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			this.LabelTitle.text = "ゴールドメダルで交換";
			this.LabelNeedLabel.text = "必要ゴールドメダル";
			this.LabelOwnLabel.text = "所持ゴールドメダル";
			this.ToggleNeed.indexValue = 0;
			this.ToggleHave.indexValue = 0;
			this.ToggleBuyLabel.indexValue = 0; // ゴールドメダルで、の箇所
			
			// The owned count is the itemLife of the user item with this fixed id, or 0 when
			// absent; the platinum and black cases differ only in id, toggle index and text.
			uUserItemListData goldMedalData = masterDataManager.Instance.GetUserItem (67);
			if (goldMedalData != null) {
				haveMedalNum = goldMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			// The cost is the sum of every need entry's assetNum, e.g. 50 and 50 give 100; an
			// empty list costs 0.
			foreach (uShopListAssetData needData in shop.needList) {
				needMedalNum += needData.assetNum;
			}
			this.LabelNeedNum.text = "[ffd400]" + needMedalNum.ToString("N0") + "[-]";
			this.LabelOwnNum.text = "[ffd400]" + haveMedalNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			this.LabelTitle.text = "プラチナメダルで交換";
			this.LabelNeedLabel.text = "必要プラチナメダル";
			this.LabelOwnLabel.text = "所持プラチナメダル";
			this.ToggleNeed.indexValue = 1;
			this.ToggleHave.indexValue = 1;
			this.ToggleBuyLabel.indexValue = 0; // ゴールドメダルで、の箇所
			
			uUserItemListData platinumMedalData = masterDataManager.Instance.GetUserItem (69);
			if (platinumMedalData != null) {
				haveMedalNum = platinumMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			foreach (uShopListAssetData needData in shop.needList) {
				needMedalNum += needData.assetNum;
			}
			this.LabelNeedNum.text = "[ffd400]" + needMedalNum.ToString("N0") + "[-]";
			this.LabelOwnNum.text = "[ffd400]" + haveMedalNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			this.LabelTitle.text = "ブラックメダルで交換";
			this.LabelNeedLabel.text = "必要ブラックメダル";
			this.LabelOwnLabel.text = "所持ブラックメダル";
			this.ToggleNeed.indexValue = 2;
			this.ToggleHave.indexValue = 2;
			this.ToggleBuyLabel.indexValue = 0; // ゴールドメダルで、の箇所
			
			uUserItemListData blackMedalData = masterDataManager.Instance.GetUserItem (72);
			if (blackMedalData != null) {
				haveMedalNum = blackMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			foreach (uShopListAssetData needData in shop.needList) {
				needMedalNum += needData.assetNum;
			}
			this.LabelNeedNum.text = "[ffd400]" + needMedalNum.ToString("N0") + "[-]";
			this.LabelOwnNum.text = "[ffd400]" + haveMedalNum.ToString("N0") + "[-]";
			break;
		// Crystal compares against the player's crystal balance, hides both medal toggles and
		// shows the crystal icon with white numbers.
		case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
			this.LabelTitle.text = "アビリティを購入";
			this.LabelNeedLabel.text = "必要クリスタル";
			this.LabelOwnLabel.text = "所持クリスタル";
			this.ToggleNeed.gameObject.SetActive(false);
			this.ToggleHave.gameObject.SetActive(false);
			CrystalIcon.SetActive(true);
			this.ToggleBuyLabel.indexValue = 3; // クリスタルを、の箇所

			haveMedalNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			foreach (uShopListAssetData needData in shop.needList) {
				needMedalNum += needData.assetNum;
			}
			this.LabelNeedNum.text = "[ffffff]" + needMedalNum.ToString("N0") + "[-]";
			this.LabelOwnNum.text = "[ffffff]" + haveMedalNum.ToString("N0") + "[-]";
			break;
		}
		
		// 交換限度数
		int surplusNum = shop.exchangeLimit - shop.exchangeCnt;
		
		// 消費メダル計算
		resultNum = haveMedalNum - needMedalNum;

		// 残り交換回数表示
		if (shop.exchangeLimit > 0) { // 交換限度数0なら制限無し
			LabelSurplusNum.text = "残り [ffcc00]" + surplusNum.ToString ("N0") + "[-]個";
		} else {
			LabelSurplusNum.text = "制限なし";
		}

		// Checked before the shortage, so a used-up product reads sold out regardless of balance.
		if (shop.exchangeLimit > 0 && surplusNum <= 0) { // 交換限度数を使い切っている
			buyObj.SetActive (false);
			needHaveObj.SetActive (false);
			soldOutObj.SetActive (true);
		} else if (resultNum < 0) { // 不足
			// For crystal, the buy area is replaced by nonNeedObj; for medals, the buy area stays
			// but Yes is deactivated and the label switches to its cannot-buy entry.
			if(needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) { // クリスタル購入ダイアログの場合
				buyObj.SetActive (false);
				nonNeedObj.SetActive (true);
			} else {
				buyObj.SetActive(true);
				BtnYes.Deactive(true, true);
				ToggleBuyLabel.indexValue = 1; // 購入できない
			}
			soldOutObj.SetActive (false);
			needHaveObj.SetActive (true);
			this.LabelConfirm.text = masterDataManager.GetShortageMessage (needType);
			// On a shortage, recolours the owned count set in the switch.
			this.LabelOwnNum.text = "[ff005a]" + haveMedalNum.ToString ("N0") + "[-]";
		} else { // 交換可能
			// The exchangeable branch turns Yes back on and hides nonNeedObj, so a prior shortage
			// state does not linger when SetView reruns.
			BtnYes.Active(true, true);
			buyObj.SetActive (true);
			needHaveObj.SetActive (true);
			soldOutObj.SetActive (false);
			nonNeedObj.SetActive (false);
			this.LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage (needType, "アイテム");
		}
		
		shopExchangeId = shop.shopExchangeId;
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
	/// クリスタル購入画面
	/// </summary>
	private void OnClick_CrystalBuyButton()
	{
		// Returning from the shop reruns SetView, so a crystal purchase updates the balance and
		// the state.
		UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, 
		                 delegate(int x) { SetView(); }, null);
	}
	
	/// <summary>
	/// 交換を実行
	/// </summary>
	private void OnClick_ExecButton()
	{
		// The gate uses resultNum from the last SetView; e.g. 120 owned for 100 needed gives 20,
		// so the request is sent.
		if (resultNum >= 0) {
			List<APIRequestBase> requestQueue = new List<APIRequestBase>();
			APIRequestShopExchange shopExchangeRequest = new APIRequestShopExchange ();
			shopExchangeRequest.shopExchangeId = shopExchangeId;	// shopExchangeを指定
			shopExchangeRequest.pattern = 1;	// デッキ系の時はpattern 1固定
			shopExchangeRequest.exchangeCnt = 1;							// 交換数
			requestQueue.Add(shopExchangeRequest);
			// User status is queued after the exchange, so balances come back refreshed in the
			// same call.
			requestQueue.Add(new APIRequestUserStatus());
			
			APIAgent.Instance.Access(requestQueue,
			     (uRewardList res) => {
					// 獲得した報酬内容を出力
					cbSuccessForShopExchange();
					},
			(APIError e) =>{
					cbErrorForShopExchange();
			});
        } else {
			// The shortage message's OK only closes the message; this dialog stays open.
			UIDialogMsg.ShowDialog(string.Empty, masterDataManager.GetShortageMessage (needType), UIDialog.CommandType.OK,
			                       delegate(int i6) {
				return;
			});
		}
    }
	
	#region API CallBack
	private void cbSuccessForShopExchange()
	{
		LogHelper.Log ("Success Exchange");
		// 獲得した報酬内容を出力
		string prizeText = masterDataManager.GetRewardMessage(3, viewAssetSummary.BindAssetName) + "\n";
		string placeText = masterDataManager.GetBuyExchangeRecivePlaceMessage (masterDataManager.shopWork.ProductList.prizeReceiveFlg);
		// Closes this dialog first; the broadcast then tells any UpdateList handler under the
		// panel root to refresh, and objects without that method ignore it.
		RsGUIManager.BackDialog (true, true);
		// 親の一覧を更新
		panel.root.BroadcastMessage ("UpdateList", SendMessageOptions.DontRequireReceiver);
		UIDialogMsg.ShowDialog(string.Empty, prizeText, placeText
		                       , UIDialog.CommandType.OK, delegate(int index) {

			// After OK, only the user status is refreshed, and both outcomes go to handlers with
			// empty bodies.
			APIAgent.Instance.AccessUserStatusOnly(
				(uUserStatus res) => {
					cbSuccessForItemList();
				},
				(APIError e) => {
					cbErrorForItemList();
				},
				false
			);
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
