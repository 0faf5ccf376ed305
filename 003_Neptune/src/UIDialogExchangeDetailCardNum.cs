/*
 * Shows the exchange confirmation for an item product, where a UIViewAssetSummary widget displays
 * the reward. The caller sets NeedType and then calls SetView. SetView reads the shared shop
 * product, fills labels and toggles for the currency, and stores the owned-minus-needed balance in
 * resultNum. It then selects the sold-out, shortage or buy layout. OnClick_ExecButton sends one
 * exchange with pattern 1. On success the dialog closes, broadcasts UpdateList, shows a reward
 * message naming the summary's asset, and refreshes user status.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：武具Num交換ダイアログクラス
/// </summary>
public class UIDialogExchangeDetailCardNum : UIDialog
{
	[SerializeField] private UIViewAssetSummary viewAssetSummary;
	[SerializeField] private GameObject soldOutObj;
	[SerializeField] private GameObject nonNeedObj;
	[SerializeField] private GameObject buyObj;
	[SerializeField] private GameObject needHaveObj;
	[SerializeField] private UILabel LabelTitle;
	[SerializeField] private UILabel LabelNeedLabel;
	[SerializeField] private UILabel LabelNeedNum;
	[SerializeField] private UILabel LabelOwnLabel;
	[SerializeField] private UILabel LabelOwnNum;
	[SerializeField] private UILabel LabelConfirm;
	[SerializeField] private UILabel LabelSurplusNum;
	[SerializeField] private UICompactToggle BtnYes;
	[SerializeField] private UICompositeToggle ToggleNeed;
	[SerializeField] private UICompositeToggle ToggleHave;
	[SerializeField] private UICompositeToggle ToggleBuyLabel;
	[SerializeField] private GameObject CrystalIcon;

	/// <summary>
	/// Assigned at the very end of SetView, so an early return leaves the previous value.
	/// </summary>
	private int shopExchangeId = -1;
	/// <summary>
	/// Owned minus needed; negative blocks the exchange in OnClick_ExecButton.
	/// </summary>
	private int resultNum = 0;
	private UIPartsExchangeItem.ExchangeNeedType needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
	/// <summary>
	/// Must be set before SetView; otherwise the gold branch is used.
	/// </summary>
	public UIPartsExchangeItem.ExchangeNeedType NeedType { set { needType = value; } }

	public void SetView()
	{
		var product = masterDataManager.shopWork.ProductList;
		if (product == null) {
			return;
		}
		// Only the first acquireList entry is shown.
		var data = product.acquireList [0];
		if (data == null) {
			return;
		}
		if (viewAssetSummary != null) {
			// The widget receives the value, the count and category 12, and its BindAssetName is
			// later used in the success message.
			viewAssetSummary.AssetValue = data.assetValue;
			viewAssetSummary.AssetNum = data.assetNum;
			viewAssetSummary.AssetCategoryId = 12;
		}
		// 持ち数と個数設定
		// 必要
		int ownNum = 0;
		int needNum = 0;
		// 所持アイテム
		switch (needType) {
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			LabelTitle.text = "ゴールドメダルで交換";
			LabelNeedLabel.text = "必要ゴールドメダル";
			LabelOwnLabel.text = "所持ゴールドメダル";
			ToggleNeed.indexValue = 0;
			ToggleHave.indexValue = 0;
			ToggleBuyLabel.indexValue = 0;
			var goldCoinItem = masterDataManager.Instance.GetUserItem (67);
			if (goldCoinItem != null) {
				ownNum = goldCoinItem.itemLife;
			} else {
				ownNum = 0;
			}
			foreach (var d in product.needList) {
				needNum += d.assetNum;
			}
			// Coin amounts use yellow "[ffd400]" markup, while the crystal case uses white.
			LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
			LabelOwnNum.text = "[ffd400]" + ownNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			LabelTitle.text = "プラチナメダルで交換";
			LabelNeedLabel.text = "必要プラチナメダル";
			LabelOwnLabel.text = "所持プラチナメダル";
			ToggleNeed.indexValue = 1;
			ToggleHave.indexValue = 1;
			ToggleBuyLabel.indexValue = 0;
			var plutinamItem = masterDataManager.Instance.GetUserItem (69);
			if (plutinamItem != null) {
				ownNum = plutinamItem.itemLife;
			} else {
				ownNum = 0;
			}
			foreach (var d in product.needList) {
				needNum += d.assetNum;
			}
			LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
			LabelOwnNum.text = "[ffd400]" + ownNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			LabelTitle.text = "ブラックメダルで交換";
			LabelNeedLabel.text = "必要ブラックメダル";
			LabelOwnLabel.text = "所持ブラックメダル";
			ToggleNeed.indexValue = 2;
			ToggleHave.indexValue = 2;
			ToggleBuyLabel.indexValue = 0;
			var blackCoinItem = masterDataManager.Instance.GetUserItem (72);
			if (blackCoinItem != null) {
				ownNum = blackCoinItem.itemLife;
			} else {
				ownNum = 0;
			}
			foreach (var d in product.needList) {
				needNum += d.assetNum;
			}
			LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
			LabelOwnNum.text = "[ffd400]" + ownNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
			LabelTitle.text = "アビリティを購入";
			LabelNeedLabel.text = "必要クリスタル";
			LabelOwnLabel.text = "所持クリスタル";
			ToggleNeed.gameObject.SetActive (false);
			ToggleHave.gameObject.SetActive (false);
			CrystalIcon.SetActive (true);
			// Crystal hides the coin toggles and selects buy-label index 3 instead of 0.
			ToggleBuyLabel.indexValue = 3;
			ownNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			foreach (var d in product.needList) {
				needNum += d.assetNum;
			}
			LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";
			LabelOwnNum.text = "[ffffff]" + ownNum.ToString("N0") + "[-]";
			break;
		}

		// E.g. limit 10 with 10 already exchanged gives surplus 0, which selects sold out below; a
		// limit of 0 or less shows "制限なし".
		int surplus = product.exchangeLimit - product.exchangeCnt;
		resultNum = ownNum - needNum;
		if (product.exchangeLimit > 0) {
			LabelSurplusNum.text = "残り [ffcc00]" + surplus.ToString("N0") + "[-]個";
		} else {
			LabelSurplusNum.text = "制限なし";
		}

		// 個数制限や所持数によって変更する要素
		if (product.exchangeLimit > 0 && surplus <= 0) {
			buyObj.SetActive (false);
			needHaveObj.SetActive (false);
			soldOutObj.SetActive (true);
		} else if (resultNum < 0) {
			if (needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) {
				buyObj.SetActive (false);
				nonNeedObj.SetActive (true);
			} else {
				buyObj.SetActive (true);
				// Non-crystal shortage keeps the buy area with the button deactivated and switches
				// the buy label to index 1.
				BtnYes.Deactive (true, true);
				ToggleBuyLabel.indexValue = 1;
			}
			soldOutObj.SetActive (false);
			needHaveObj.SetActive (true);
			LabelConfirm.text = masterDataManager.GetShortageMessage (needType);
			// The owned number is recoloured red to mark the shortage.
			LabelOwnNum.text = "[ff005a]" + ownNum.ToString("N0") + "[-]";
		} else {
			BtnYes.Active (true, true);
			buyObj.SetActive (true);
			needHaveObj.SetActive (true);
			soldOutObj.SetActive (false);
			nonNeedObj.SetActive (false);
			// The confirmation text names the currency together with "アイテム".
			LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage (needType, "アイテム");
		}
		shopExchangeId = product.shopExchangeId;
	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}

	private void OnClick_CrystalBuyButton ()
	{
		// When the shop dialog closes, SetView runs again so the counts and layout reflect any
		// purchase.
		UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop> ("Others/UIDialogShop", false, (int x) => {
			SetView();
		});
	}

	// 交換ボタン選択
	private void OnClick_ExecButton ()
	{
		// Sends one exchange with a fixed pattern of 1, batched with a user status request.
		if (resultNum >= 0) {
			List<APIRequestBase> req = new List<APIRequestBase> ();
			APIRequestShopExchange shopExchange = new APIRequestShopExchange ();
			shopExchange.shopExchangeId = shopExchangeId;
			shopExchange.pattern = 1;
			shopExchange.exchangeCnt = 1;
			req.Add (shopExchange);
			req.Add (new APIRequestUserStatus ());

			APIAgent.Instance.Access<uRewardList> (req, 
                (uRewardList res) =>
                {
				    cbSuccessForShopExchange();
			    }, 
                (APIError e) =>
                {
				    cbErrorForShopExchange();
			    }, false);
		} else {
			// Shortage path: the message is shown and OK does nothing further, so this dialog
			// stays open.
			UIDialogMsg.ShowDialog(string.Empty,  masterDataManager.GetShortageMessage (needType), UIDialog.CommandType.OK, (int x)=> {
			});
		}
	}

	private void cbSuccessForShopExchange()
	{
		LogHelper.Log ("Success Exchange");
		// Reward type 3 is passed with the name bound on the summary widget.
		string message = masterDataManager.GetRewardMessage (3, viewAssetSummary.BindAssetName);
		message += "\n";
		// 入手場所誘導メッセージ
		string lastMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage(masterDataManager.shopWork.ProductList.prizeReceiveFlg);

		// The dialog is closed and the list is told to update before the reward message appears.
		RsGUIManager.BackDialog();
		// メインのリストを更新
		panel.root.BroadcastMessage("UpdateList",SendMessageOptions.DontRequireReceiver);
		UIDialogMsg.ShowDialog(string.Empty,  message, lastMessage, UIDialog.CommandType.OK, (int x)=> {
			// Only user status is fetched after the message is dismissed.
			APIAgent.Instance.AccessUserStatusOnly ((uUserStatus res) => {
				cbSuccessForItemList ();
			}, (APIError e) => {
				cbErrorForItemList ();
			});
		});
	}

	private void cbErrorForShopExchange()
	{
		// Failure is only logged and leaves the dialog open.
		LogHelper.Log ("Error Exchange");
	}

	private void cbSuccessForItemList ()
	{
	}

	private void cbErrorForItemList ()
	{
	}
}
