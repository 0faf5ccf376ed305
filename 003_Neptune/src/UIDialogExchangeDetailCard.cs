/*
 * Shows the exchange confirmation for one card product selected in the shop. The caller first sets
 * NeedType, then calls SetView. SetView reads the shared product from masterDataManager.shopWork,
 * looks up the card, and starts loading its image. It also fills the labels for the chosen
 * currency and works out the owned-minus-needed balance and the exchange pattern. It then switches
 * the layout between the sold-out, shortage and buy states. Init holds the canvas entrance until
 * SetView has finished. OnClick_ExecButton sends the exchange request. On success the dialog
 * closes, the list is told to update, a reward message is shown, and status and cards are fetched
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：武具交換ダイアログクラス
/// </summary>
public class UIDialogExchangeDetailCard : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private GameObject medalObj;
	[SerializeField] private GameObject soldOutObj;
	[SerializeField] private GameObject nonNeedObj;
	[SerializeField] private GameObject buyObj;
	[SerializeField] private GameObject needHaveObj;
	[SerializeField] private UITexture detailTexture;
	[SerializeField] private UILabel LabelCardName;
	[SerializeField] private UILabel LabelCardText;
	[SerializeField] private UILabel LabelTitle;
	[SerializeField] private UILabel LabelNeedLabel;
	[SerializeField] private UILabel LabelNeedNum;
	[SerializeField] private UILabel LabelOwnLabel;
	[SerializeField] private UILabel LabelOwnNum;
	[SerializeField] private UILabel LabelConfirm;
	[SerializeField] private UILabel LabelSurplusNum;
	[SerializeField] private UICompositeToggle ToggleNeed;
	[SerializeField] private UICompositeToggle ToggleHave;
	[SerializeField] private UICompositeToggle ToggleBuyLabel;
	[SerializeField] private UICompositeToggle ToggleBuyButtonCoin;

	[SerializeField] private UILabel LabelBuyLabel2;
	[SerializeField] private UICompositeToggle ToggleBuyLabel2;
	[SerializeField] private UICompositeToggle BtnYes;
	[SerializeField] private GameObject CrystalIcon;

	/// <summary>
	/// Stays -1 until SetView copies the product's id; OnClick_ExecButton sends this value as the
	/// exchange target.
	/// </summary>
	private int shopExchangeId = -1;
	/// <summary>
	/// Owned count minus needed count, set by SetView; a negative value means a shortage, and
	/// OnClick_ExecButton reads it to decide whether to send the request.
	/// </summary>
	private int resultNum = 0;
	/// <summary>
	/// Becomes the last needList pattern that is not 1, and stays 1 when every entry has pattern 1;
	/// it is sent as the request's pattern.
	/// </summary>
	private int exchangePattern = 1;		// 交換から値を設定する交換パターン
	/// <summary>
	/// Defaults to gold; the NeedType setter must run before SetView for any other branch of the
	/// switch to be taken.
	/// </summary>
	private UIPartsExchangeItem.ExchangeNeedType needType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
	private CardData cardData = null;
	public UIPartsExchangeItem.ExchangeNeedType NeedType { set { needType = value; } }
	/// <summary>
	/// Gate for the Init coroutine; SetView sets it true only at its very end.
	/// </summary>
	private bool m_isInitialized = false;

	public void SetView()
	{
		// Cleared first, so that Init keeps waiting while the view is rebuilt; any early return
		// below leaves it false.
		m_isInitialized = false;
		var product = masterDataManager.shopWork.ProductList;
		if (product != null) {
			product.DumpLog();
		}
		if (product == null) {
			LogHelper.Log("dev_log @@@@@ NO product");
			// Each early-return check shows the same error, and pressing OK closes this dialog
			// through OnClick_BackButton.
			UIDialogMsg.ShowDialog("error", "武具データが見つかりませんでした", UIDialog.CommandType.OK, (int x) => OnClick_BackButton());
			return;
		}
		shopExchangeId = product.shopExchangeId;
		// Only the first acquireList entry is treated as the card to show.
		var data = product.acquireList [0];
		if (data == null) {
			LogHelper.Log("dev_log @@@@@ NO assetData");
			UIDialogMsg.ShowDialog("error", "武具データが見つかりませんでした", UIDialog.CommandType.OK, (int x) => OnClick_BackButton());
			return;
		}
		// カードデータ取得
		cardData = masterDataManager.Instance.GetCardData (data.assetValue);
		if (cardData == null) {
			LogHelper.Log("dev_log @@@@@ NO cardData : " + data.assetValue);
			UIDialogMsg.ShowDialog("error", "武具データが見つかりませんでした", UIDialog.CommandType.OK, (int x) => OnClick_BackButton());
			return;
		}
		// 画像読み込み
		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync (cardData.CardId, detailTexture, (Material x) => 
		{
			// The material arrives later, so the texture is checked again inside the callback
			// before it is assigned.
			if (x != null && detailTexture != null) {
				detailTexture.material = x;
			}
		});
		// ネーム
		if (LabelCardName != null) {
			string cardName = cardData.Name;
			// The quantity is appended only above one, e.g. assetNum 3 gives "name×3"; with 1 the
			// plain name is shown.
			if (data.assetNum > 1) {
				cardName += "×" + data.assetNum;
			}
			LabelCardName.text = cardName;
		}
		// 説明
		if (LabelCardText != null) {
			LabelCardText.text = cardData.Description;
		}

		// 持ち数と個数設定
		// 必要
		int ownNum = 0;
		int needNum = 0;

		int pattern = 1;

		// 所持アイテム
		switch (needType) {
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			LabelTitle.text = "ゴールドメダルで交換";
			LabelNeedLabel.text = "必要ゴールドメダル";
			LabelOwnLabel.text = "ゴールドメダル所持数";
			ToggleNeed.indexValue = 0;
			ToggleHave.indexValue = 0;

			LabelBuyLabel2.text = "ゴールドメダルで";
			 UISupporter.SetToggleLabel(ToggleBuyLabel2, "ゴールドメダルで");	
			// True only for gold and false for platinum; the black case leaves it unchanged, and
			// the crystal case hides it.
			ToggleBuyButtonCoin.booleanValue = true;
			// Owned count is the itemLife of user item 67, or 0 when the user has no such item.
			var goldCoinItem = masterDataManager.Instance.GetUserItem (67);
			if (goldCoinItem != null) {
				ownNum = goldCoinItem.itemLife;
			} else {
				ownNum = 0;
			}
			foreach (var d in product.needList) {
				needNum += d.assetNum;
				// カード交換の場合は最後のnumberをスライダー用として採用する
				if (d.pattern != 1) {
					// E.g. patterns 1, 3, 2 in that order leave pattern 2.
					pattern = d.pattern;
				}
			}
			LabelNeedNum.text = needNum.ToString("N0");
			// The "[ffffff]…[-]" markup colours the number white, and N0 adds digit grouping, e.g.
			// 12345 becomes "12,345"; the shortage branch later recolours it red.
			LabelOwnNum.text = "[ffffff]" + ownNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			LabelTitle.text = "プラチナメダルで交換";
			LabelNeedLabel.text = "必要プラチナメダル";
			LabelOwnLabel.text = "プラチナメダル所持数";
			ToggleNeed.indexValue = 1;
			ToggleHave.indexValue = 1;

			LabelBuyLabel2.text = "プラチナメダルで";
			 UISupporter.SetToggleLabel(ToggleBuyLabel2, "プラチナメダルで");	
			ToggleBuyButtonCoin.booleanValue = false;
			var plutinamItem = masterDataManager.Instance.GetUserItem (69);
			if (plutinamItem != null) {
				ownNum = plutinamItem.itemLife;
			} else {
				ownNum = 0;
			}
			foreach (var d in product.needList) {
				needNum += d.assetNum;
				// カード交換の場合は最後のnumberをスライダー用として採用する
				if (d.pattern != 1) {
					pattern = d.pattern;
				}
			}
			LabelNeedNum.text = needNum.ToString("N0");
			LabelOwnNum.text = "[ffffff]" + ownNum.ToString("N0") + "[-]";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			LabelTitle.text = "ブラックメダルで交換";
			LabelNeedLabel.text = "必要ブラックメダル";
			LabelOwnLabel.text = "ブラックメダル所持数";
			ToggleNeed.indexValue = 2;
			ToggleHave.indexValue = 2;
			
			LabelBuyLabel2.text = "ブラックメダルで";
			 UISupporter.SetToggleLabel(ToggleBuyLabel2, "ブラックメダルで");	
			var blackCoinItem = masterDataManager.Instance.GetUserItem (72);
			if (blackCoinItem != null) {
				ownNum = blackCoinItem.itemLife;
			} else {
				ownNum = 0;
			}
			foreach (var d in product.needList) {
				needNum += d.assetNum;
				// カード交換の場合は最後のnumberをスライダー用として採用する
				if (d.pattern != 1) {
					pattern = d.pattern;
				}
			}
			LabelNeedNum.text = needNum.ToString("N0");
			LabelOwnNum.text = "[ffffff]" + ownNum.ToString("N0") + "[-]";
			break;
		// Crystal hides the coin toggles, shows CrystalIcon instead, and takes the owned count
		// from playerInfo.crystal rather than from a user item.
		case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
			LabelTitle.text = "アビリティを購入";
			LabelNeedLabel.text = "必要クリスタル";
			LabelOwnLabel.text = "クリスタル所持数";
			ToggleNeed.gameObject.SetActive (false);
			ToggleHave.gameObject.SetActive (false);
			ToggleBuyButtonCoin.gameObject.SetActive (false);
			CrystalIcon.SetActive (true);
			LabelBuyLabel2.text = "クリスタルで";
			 UISupporter.SetToggleLabel(ToggleBuyLabel2, "クリスタルで");	
			ownNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			foreach (var d in product.needList) {
				needNum += d.assetNum;
				// カード交換の場合は最後のnumberをスライダー用として採用する
				if (d.pattern != 1) {
					pattern = d.pattern;
				}
			}
			LabelNeedNum.text = needNum.ToString("N0");
			LabelOwnNum.text = "[ffffff]" + ownNum.ToString("N0") + "[-]";
			break;
		}
		exchangePattern = pattern;

		// E.g. limit 5 with 3 already exchanged gives 2 remaining; a limit of 0 or less is shown
		// as unlimited.
		int surplus = product.exchangeLimit - product.exchangeCnt;
		resultNum = ownNum - needNum;
		if (LabelSurplusNum != null) {
			if (product.exchangeLimit > 0) {
				LabelSurplusNum.text = "残り [ffcc00]" + surplus.ToString("N0") + "[-]個";
			} else {
				LabelSurplusNum.text = "制限なし";
			}
		}

		// 個数制限や所持数によって変更する要素
		if (product.exchangeLimit > 0 && surplus <= 0) {
			if (buyObj != null) {
				buyObj.SetActive (false);
			}
			if (needHaveObj != null) {
				needHaveObj.SetActive (false);
			}
			if (soldOutObj != null) {
				soldOutObj.SetActive (true);
			}
			if (medalObj != null) {
				medalObj.SetActive (false);
			}
		} else if (resultNum < 0) {
			// For non-crystal currencies the buy area stays visible with BtnYes switched off; for
			// crystal it is hidden and nonNeedObj is shown.
			if (needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) {
				// クリスタルの場合は、チケット交換への誘導アイテムがないのでそのまま
				buyObj.SetActive (false);
				nonNeedObj.SetActive (true);
			} else {
				buyObj.SetActive (true);
				BtnYes.booleanValue = false;
			}
			if (soldOutObj != null) {
				soldOutObj.SetActive (false);
			}
			if (needHaveObj != null) {
				needHaveObj.SetActive (true);
			}
			if (medalObj != null) {
				medalObj.SetActive (true);
			}
			if (LabelConfirm != null) {
				LabelConfirm.text = masterDataManager.GetShortageMessage (needType);
			}
			if (LabelOwnNum != null) {
				LabelOwnNum.text = "[ff005a]" + ownNum.ToString("N0") + "[-]";
			}
		} else {
			// Enough currency: the button is enabled and the confirmation text names the currency
			// and "カード".
			BtnYes.booleanValue = true;
			if (buyObj != null) {
				buyObj.SetActive (true);
			}
			if (needHaveObj != null) {
				needHaveObj.SetActive (true);
			}
			if (soldOutObj != null) {
				soldOutObj.SetActive (false);
			}
			if (nonNeedObj != null) {
				nonNeedObj.SetActive (false);
			}
			if (medalObj != null) {
				medalObj.SetActive (true);
			}
			if (LabelConfirm != null) {
				LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage (needType, "カード");
			}
		}
		LabelNeedNum.text = needNum.ToString ("N0");
		// Set last so that Init only slides the canvas in once every label is filled.
		m_isInitialized = true;
	}

	/// <summary>
	/// Polls once per frame until SetView completes, then plays the canvas entrance.
	/// </summary>
	protected override IEnumerator Init ()
	{
		while (!m_isInitialized) {
			yield return null;
		}
		canvas.CanvasIn ();
		yield break;
	}

	protected override void OnShown ()
	{
		// The fade-in runs as a separate coroutine once the dialog reports it is shown.
		this.StartCoroutineSafe (co_ShownCanvasAnim ());
	}

	private IEnumerator co_ShownCanvasAnim ()
	{
		yield return this.StartCoroutineSafe (canvas.FadeIn (false));
	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}

	private void OnClick_CrystalBuyButton ()
	{
		// Opens the shop dialog; when it closes, the callback reruns SetView so the owned counts
		// and button state reflect any purchase.
		UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop> ("Others/UIDialogShop", false, (int x) => {
			SetView();
		});
	}

	// 交換ボタン選択
	private void OnClick_ExecButton ()
	{
		// A single exchange is requested with the stored id and pattern. User status and item list
		// requests are batched with it so that local counts are refreshed in the same access.
		if (resultNum >= 0) {
			List<APIRequestBase> req = new List<APIRequestBase> ();
			APIRequestShopExchange shopExchange = new APIRequestShopExchange ();
			shopExchange.shopExchangeId = shopExchangeId;
			shopExchange.pattern = exchangePattern;
			shopExchange.exchangeCnt = 1;
			req.Add (shopExchange);
			req.Add (new APIRequestUserStatus ());
			req.Add (new APIRequestItemList ());

			APIAgent.Instance.Access<uRewardList> (req, 
                (uRewardList res) =>
                {
				cbSuccessForShopExchange();
			}, (APIError e) =>
                {
				cbErrorForShopExchange();
			}, false);
		} else {
			// Shortage path: the message depends on needType, and OK calls
			// RsGUIManager.BackDialog.
			UIDialogMsg.ShowDialog(string.Empty,  masterDataManager.GetShortageMessage (needType), UIDialog.CommandType.OK, 
				(int x)=>{
					RsGUIManager.BackDialog();
				}
			);
		}
	}

	private void cbSuccessForShopExchange()
	{
		LogHelper.Log ("Success Exchange");
		// The message uses cardData from the last successful SetView. The receive-place text is
		// chosen by prizeReceiveFlg of the shared shop product.
		string message = masterDataManager.GetRewardMessage (1, cardData.Name);
		message += "\n";
		// 入手場所誘導メッセージ
		string lastMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage(masterDataManager.shopWork.ProductList.prizeReceiveFlg);

		// The dialog is closed before the broadcast. DontRequireReceiver means no error is raised
		// if no object under the root handles UpdateList.
		RsGUIManager.BackDialog();
		// メインのリストを更新
		panel.root.BroadcastMessage("UpdateList",SendMessageOptions.DontRequireReceiver);
		UIDialogMsg.ShowDialog(string.Empty,  message, lastMessage, UIDialog.CommandType.OK, (int x)=> {
			// After the reward message is dismissed, user status and card list are fetched again.
			List<APIRequestBase> userReq = new List<APIRequestBase> ();
			userReq.Add (new APIRequestUserStatus ());
			userReq.Add (new APIRequestCardList ());

			APIAgent.Instance.Access<uUserStatus> (userReq, (uUserStatus res) => {
				cbSuccessForItemList ();
			}, (APIError e) => {
				cbErrorForItemList ();
			}, false);
		});
	}

	private void cbErrorForShopExchange()
	{
		// On failure only a log line is written; the dialog stays open.
		LogHelper.Log ("Error Exchange");
	}

	private void cbSuccessForItemList ()
	{
	}

	private void cbErrorForItemList ()
	{
	}
}
