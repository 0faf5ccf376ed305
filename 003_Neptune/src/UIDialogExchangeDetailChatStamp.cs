/*
 * Fills a dialog that offers one chat stamp for medals or crystals, using the current product in
 * masterDataManager.shopWork.ProductList. SetView loads the stamp image asynchronously and fills
 * the title, cost and owned labels for the need type set through NeedType beforehand. It then
 * picks one of three states: sold out, shortage or exchangeable. The owned-minus-required
 * difference is kept in resultNum and the product id in shopExchangeId. The crystal-shop button
 * reruns SetView after the shop dialog returns, and both item-list callbacks close this dialog.
 */
using UnityEngine;
using MasterDataTable;

public class UIDialogExchangeDetailChatStamp : UIDialog
{
	// 必要物品
	[SerializeField]
	private GameObject soldOutObj;
	[SerializeField]
	private GameObject nonNeedObj;
	[SerializeField]
	private GameObject buyObj;
	[SerializeField]
	private GameObject needHaveObj;
	
	// スタンプ画像
	[SerializeField]
	private UITexture stampTexture;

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

	ChatStampData stampData;
	/// <summary>
	/// Stays -1 until SetView reaches its last line, where it is copied from the product after
	/// every display step has run.
	/// </summary>
	int shopExchangeId = -1;

	/// <summary>
	/// Owned minus required, computed in SetView; a negative value means the player is short, e.g.
	/// 80 owned against 100 needed gives -20.
	/// </summary>
	int resultNum;
	UIPartsExchangeItem.ExchangeNeedType needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
	/// <summary>
	/// Write-only, and must be set before SetView, whose switch reads it to choose the labels, the
	/// toggles and which balance to count; defaults to GOLD_COIN.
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
		
		// With no current product nothing is drawn, and the labels keep whatever they showed
		// before.
		if (shop == null) {
			return;
		}

		uShopListAssetData asset = shop.acquireList [0];
		
		if (asset == null) {
			return;
		}
		
		// Only the first acquire entry is used; its assetValue selects the chat stamp record whose
		// id drives the image load.
		stampData = masterDataManager.Instance.GetChatStampData (asset.assetValue);

		// The image arrives through a callback that may run after SetView has returned, so the
		// material is assigned only when both the loaded result and the texture reference are
		// present.
		RsSingleton< RsAssetManager>.Instance.LoadChatStampAsync(stampData.chatStampId, (x) => {
			if (x != null && stampTexture != null) {
				stampTexture.material = x;
			}
		});

		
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
			
			// The owned count is the itemLife of the user item with this fixed id, or 0 when the
			// player has no such item; the other medal cases follow the same shape with their own
			// ids.
			uUserItemListData goldMedalData = masterDataManager.Instance.GetUserItem (67);
			if (goldMedalData != null) {
				haveMedalNum = goldMedalData.itemLife;
			} else {
				haveMedalNum = 0;
			}
			
			// The required amount is the sum of every need entry, e.g. entries of 30 and 70 give
			// 100, and an empty list gives 0; N0 below prints it with group separators.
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
		// Crystal pays from the player's crystal balance instead of an item, hides the medal
		// toggles in favour of the crystal icon, and uses white text.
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

		// The limit check comes first, so a used-up product shows sold out even if the player is
		// also short; e.g. limit 5 and count 5 give 0 here.
		if (shop.exchangeLimit > 0 && surplusNum <= 0) { // 交換限度数を使い切っている
			buyObj.SetActive (false);
			needHaveObj.SetActive (false);
			soldOutObj.SetActive (true);
		} else if (resultNum < 0) { // 不足
			// A crystal shortage hides the buy area and shows nonNeedObj; a medal shortage keeps
			// the buy area but disables the Yes button and switches the label to its cannot-buy
			// entry.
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
			// Recolours the owned count set in the switch, to flag the shortfall.
			this.LabelOwnNum.text = "[ff005a]" + haveMedalNum.ToString ("N0") + "[-]";
		} else { // 交換可能
			// Exchangeable: re-enables Yes and hides nonNeedObj, which an earlier shortage state
			// may have shown.
			BtnYes.Active(true, true);
			buyObj.SetActive (true);
			needHaveObj.SetActive (true);
			soldOutObj.SetActive (false);
			nonNeedObj.SetActive (false);
			this.LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage (needType, "スタンプ");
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
		// The callback reruns SetView when the shop dialog returns, so the owned crystal count and
		// the button state reflect any purchase.
		UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, 
		                 delegate(int x) { SetView(); }, null);
	}
	
	/// <summary>
	/// スワップを実行
	/// </summary>
	private void OnClick_ExecButton()
	{
	}
	
	#region API CallBack
	private void cbSuccessForShopExchange()
	{
		LogHelper.Log ("Success Exchange");
	}
	
	private void cbErrorForShopExchange()
	{
		LogHelper.Log ("Error Exchange");
	}
	
	private void cbSuccessForItemList()
	{
		// Both item-list outcomes close this dialog the same way.
		RsGUIManager.BackDialog(true, true);
	}
	
	private void cbErrorForItemList()
	{
		RsGUIManager.BackDialog(true, true);
	}
	#endregion // API CallBack
	#endregion
}
#endregion
