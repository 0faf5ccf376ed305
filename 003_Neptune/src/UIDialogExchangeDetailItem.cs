/*
 * Shows the confirmation view for buying one shop item with a single kind of payment: gold,
 * platinum or black medals, or crystals. The caller sets NeedType and calls SetView. SetView reads
 * the current product from masterDataManager.shopWork, fills the labels and toggles, stores owned
 * minus needed in resultNum, and keeps the exchange id and pattern for the request. Init fades the
 * canvas in only after SetView has run to its end; if SetView returns early, Init keeps waiting.
 * The Yes button sends one batched exchange request, and a success leads to a result message whose
 * OK sends a second refresh batch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Master;

// データ交換ダイアログ 詳細表示（アイテム交換用）クラス
public class UIDialogExchangeDetailItem : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;			// フェードイン・フェードアウト用の CanvasWidget

	[SerializeField]
	private UIViewItemSummary viewItemSummary;	// アイテムサマリビュー
	[SerializeField]
	private GameObject medalObj;
	[SerializeField]
	private GameObject soldOutObj;		// 描画切替オブジェクト（SoldOut 状態）
	[SerializeField]
	private GameObject nonNeedObj;		// 描画切替オブジェクト（必要通貨なし状態）
	[SerializeField]
	private GameObject buyObj;			// 描画切替オブジェクト（Buy ターミナル）
	[SerializeField]
	private GameObject needHaveObj;		// 描画切替オブジェクト（NeedHave メニュー）
	[SerializeField]
	private UILabel LabelTitle;			// タイトルラベル
	[SerializeField]
	private UILabel LabelNeedLabel;		// 必要枚数ラベル
	[SerializeField]
	private UILabel LabelNeedNum;		// 必要枚数数値ラベル
	[SerializeField]
	private UILabel LabelOwnLabel;		// 所持枚数ラベル
	[SerializeField]
	private UILabel LabelOwnNum;		// 所持枚数数値ラベル
	[SerializeField]
	private UILabel LabelConfirm;		// 確認メッセージラベル
	[SerializeField]
	private UILabel LabelSurplusNum;	// 残り回数ラベル ※0:制限なし
	[SerializeField]
	private UICompositeToggle BtnYes;   // Yes or No 選択

	// NeedHave mode
	[SerializeField]
	private UICompositeToggle ToggleNeed;
	[SerializeField]
	private UICompositeToggle ToggleHave;

	// Buy mode
	[SerializeField]
	private UILabel LabelBuyLabel2;
	[SerializeField]
	private UICompositeToggle ToggleBuyLabel;
	[SerializeField]
	private UICompositeToggle ToggleBuyLabel2;
	[SerializeField]
	private UICompositeToggle ToggleBuyButtonCoin;
	[SerializeField]
	private GameObject CrystalIcon;

	// 自身で管理する情報
	private int resultNum;		// 交換結果の個数
	/// <summary>
	/// Selects every title, toggle index and balance source in SetView, and the shortage message in
	/// OnClick_ExecButton, so NeedType has to be assigned before SetView runs.
	/// </summary>
	private UIPartsExchangeItem.ExchangeNeedType needType;	// 必要通貨タイプ

	// API用パラメータ
	private int shopExchangeId = -1;	// ショップ交換ID
	/// <summary>
	/// SetView overwrites both API fields on each complete run; until then the id stays -1 and the
	/// pattern stays 1.
	/// </summary>
	private int exchangePattern = 1;	// 交換パターン

	// アイテムリスト表示が正常に行われたかのフラグ
	private bool m_isInitialized = false;

	// 必要通貨タイププロパティ
	public UIPartsExchangeItem.ExchangeNeedType NeedType {
		set { needType = value; }
	}


	// ビュー設定
	public void SetView()
	{
		// Cleared first so that the flag is true only when this run passes every early return.
		m_isInitialized = false;

		// ショップ一覧データ
		uShopListProductList shopListProductList = masterDataManager.shopWork.ProductList;
		if(shopListProductList == null) {
			return;
		}

		// アイテムサマリビュー
		uShopListAssetData shopAssetData = shopListProductList.acquireList[0];
		if(shopAssetData == null) {
			return;
		}
		if(viewItemSummary != null) {
			viewItemSummary.ItemId = shopAssetData.assetValue;
			viewItemSummary.ItemNum = shopAssetData.assetNum;
		}

		int ownNeedNum = 0;	// 所持数
		int needNum    = 0;	// 必要通貨数
		// Pattern stays 1 unless a need entry carries another value, and then the last such entry
		// wins; for example, patterns 1, 3, 1 give 3. needNum sums every entry, so 10 plus 5 gives
		// 15.
		int pattern    = 1;	// 交換パターン ※デフォルトは 1
		bool isShortage = false;	// 不足表示中か

		// 必要通貨の種類別
		switch(needType) {
			// --- 金コイン
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			// タイトル
			LabelTitle.text = "ゴールドメダルで交換";

			// タイトル系
			LabelNeedLabel.text = "必要ゴールドメダル";
			LabelOwnLabel.text  = "ゴールドメダル所持数";

			// NeedHave モード
			ToggleNeed.indexValue = 0;
			ToggleHave.indexValue = 0;
	
			// Buy モード
			ToggleBuyButtonCoin.booleanValue = false;
			LabelBuyLabel2.text = "ゴールドメダルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "ゴールドメダルで");

			// ゴールドコイン取得
			uUserItemListData userItemData = masterDataManager.Instance.GetUserItem(67);
			if(userItemData != null) {
				ownNeedNum = userItemData.itemLife;
			}
			else {
				ownNeedNum = 0;
			}

			// 必要通貨数と交換パターンの取得
			foreach(uShopListAssetData need_asset in shopListProductList.needList) {
				needNum += need_asset.assetNum;

				if(need_asset.pattern != 1) {	// ※パターン 1 はデフォルトの交換方法
					pattern = need_asset.pattern;
				}
			}

			break;

			// --- プラチナコイン
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			// タイトル
			LabelTitle.text = "プラチナメダルで交換";

			// タイトル系
			LabelNeedLabel.text = "必要プラチナメダル";
			LabelOwnLabel.text  = "プラチナメダル所持数";

			// NeedHave モード
			ToggleNeed.indexValue = 1;
			ToggleHave.indexValue = 1;

			// Buy モード
			ToggleBuyButtonCoin.booleanValue = true;
			LabelBuyLabel2.text = "プラチナメダルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "プラチナメダルで");

			// プラチナコイン取得
			userItemData = masterDataManager.Instance.GetUserItem(69);
			if(userItemData != null) {
				ownNeedNum = userItemData.itemLife;
			}
			else {
				ownNeedNum = 0;
			}

			// 必要通貨数と交換パターンの取得
			foreach(uShopListAssetData need_asset in shopListProductList.needList) {
				needNum += need_asset.assetNum;

				if(need_asset.pattern != 1) {	// ※パターン 1 はデフォルトの交換方法
					pattern = need_asset.pattern;
				}
			}

			break;

			// --- ブラックコイン
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			// タイトル
			LabelTitle.text = "ブラックメダルで交換";

			// タイトル系
			LabelNeedLabel.text = "必要ブラックメダル";
			LabelOwnLabel.text  = "ブラックメダル所持数";

			// NeedHave モード
			ToggleNeed.indexValue = 2;
			ToggleHave.indexValue = 2;

			// Buy モード
			LabelBuyLabel2.text = "ブラックメダルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "ブラックメダルで");

			// ブラックコイン取得
			userItemData = masterDataManager.Instance.GetUserItem(72);
			if(userItemData != null) {
				ownNeedNum = userItemData.itemLife;
			}
			else {
				ownNeedNum = 0;
			}

			// 必要通貨数と交換パターンの取得
			foreach(uShopListAssetData need_asset in shopListProductList.needList) {
				needNum += need_asset.assetNum;

				if(need_asset.pattern != 1) {	// ※パターン 1 はデフォルトの交換方法
					pattern = need_asset.pattern;
				}
			}

			break;

			// --- クリスタル
		case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
			// タイトル
			LabelTitle.text = "アイテムを購入";

			// タイトル系
			LabelNeedLabel.text = "必要クリスタル";
			LabelOwnLabel.text  = "クリスタル所持数";

			// NeedHave モードは押せないようにする
			ToggleNeed.gameObject.SetActive(false);
			ToggleHave.gameObject.SetActive(false);

			// Buy モードは半金の場合は自動で無料の方を使ってしまうようにしている
			ToggleBuyButtonCoin.gameObject.SetActive(false);
			CrystalIcon.SetActive(true);
			LabelBuyLabel2.text = "クリスタルで";
			UISupporter.SetToggleLabel(ToggleBuyLabel2, "クリスタルで");

			// クリスタル取得
			ownNeedNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;

			// 必要数の取得
			foreach(uShopListAssetData need_asset in shopListProductList.needList) {
				needNum += need_asset.assetNum;

				if(need_asset.pattern != 1) {	// ※パターン 1 はデフォルトの交換方法
					pattern = need_asset.pattern;
				}
			}
			break;
		}

		// 残り回数取得
		int surplus_num = shopListProductList.exchangeLimit - shopListProductList.exchangeCnt;

		// 交換結果の個数算出
		resultNum = ownNeedNum - needNum;

		// テキスト設定
		if(shopListProductList.exchangeLimit > 0) {
			LabelSurplusNum.text = "残り [ffcc00]" + surplus_num.ToString() + "[-]個";
		}
		else {
			LabelSurplusNum.text = "制限なし";
		}

		// 描画切替
		if(shopListProductList.exchangeLimit > 0 && surplus_num <= 0) {
			buyObj.SetActive(false);
			needHaveObj.SetActive(false);
			soldOutObj.SetActive(true);
			medalObj.SetActive(false);
		}
		else if((resultNum) < 0) {
			// メダル不足
			if(needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) {
				// クリスタル不足
				buyObj.SetActive(false);
				nonNeedObj.SetActive(true);
			}
			else {
				// メダル不足
				buyObj.SetActive(true);
				BtnYes.booleanValue = false;
			}
			soldOutObj.SetActive(false);
			needHaveObj.SetActive(true);
			medalObj.SetActive(true);
			LabelConfirm.text = masterDataManager.GetShortageMessage(needType);
			// Marks the owned count in the shortage color; isShortage stops the plain-color text
			// at the end from overwriting it.
			LabelOwnNum.text = "[ff005a]" + ownNeedNum.ToString() + "[-]";
			isShortage = true;
		}
		else {
			BtnYes.booleanValue = true;
			buyObj.SetActive(true);
			needHaveObj.SetActive(true);
			soldOutObj.SetActive(false);
			nonNeedObj.SetActive(false);
			medalObj.SetActive(true);
			LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage(needType, "アイテム");
		}

		// API用情報設定
		shopExchangeId  = shopListProductList.shopExchangeId;
		exchangePattern = pattern;

		// N0 adds digit grouping, so 12345 shows as 12,345 under the current culture.
		LabelNeedNum.text = needNum.ToString("N0");
		if(!isShortage) {
			LabelOwnNum.text  = "[ffffff]" + ownNeedNum.ToString("N0") + "[-]";
		}
		m_isInitialized = true;
	}

	protected override IEnumerator Init()
	{
		// 交換リスト（所持枚数）表示が正常化を確認
		while(!m_isInitialized) {
			yield return null;
		}

		// 親ウィジェットのフェードイン
		canvas.CanvasIn();

		yield break;
	}


	protected override void OnShown()
	{
		// Starts the fade-in animation through a wrapper coroutine.
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	// 戻るボタン
	public override void OnClick_BackButton()
	{
		// ダイアログを削除
		base.OnClick_BackButton();
	}

	// クリスタル購入ボタン
	private void OnClick_CrystalBuyButton()
	{
		// When the shop dialog's callback runs, SetView runs again so the balances reflect any
		// crystals bought there.
		UIDialogShop shop = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, delegate(int index) {
			this.SetView();
		});

	}

	// YesNo ダイアログ → はいボタン
	private void OnClick_ExecButton()
	{
		// メダルが足りない場合はエラーダイアログ表示
		if(resultNum >= 0) {
			List<APIRequestBase> requests = new List<APIRequestBase>(); 

			// リクエスト作成
			// ショップ交換
			APIRequestShopExchange requestShopExchange = new APIRequestShopExchange();
			requestShopExchange.shopExchangeId = this.shopExchangeId;
			requestShopExchange.pattern        = this.exchangePattern;
			// Each press exchanges exactly one unit.
			requestShopExchange.exchangeCnt    = 1;
			requests.Add(requestShopExchange);

			// ユーザーステータス更新
			requests.Add(new APIRequestUserStatus());	// ユーザーステータス

			// アイテムリスト更新
			requests.Add(new APIRequestItemList());		// アイテムリスト

			// 通信開始
			APIAgent.Instance.Access<uRewardList>(requests, res => {
				// 成功コールバック
				cbSuccessForShopExchange();
			}, e => {
				// エラーコールバック
				cbErrorForShopExchange();
			});
		}
		else {
			UIDialogMsg.ShowDialog(string.Empty, masterDataManager.GetShortageMessage(needType), UIDialog.CommandType.OK, delegate {
				// On a shortage, the message's OK closes this dialog.
				RsGUIManager.BackDialog(true, true);
			});
		}
	}

	// ショップ交換成功コールバック
	private void cbSuccessForShopExchange()
	{
		// ※RoomItemList の表示更新は uRewardList のアクセスをこの API コールの
		//  前に行っているので、ここでは行えない
		LogHelper.Log("Success Exchange");

		// 成功メッセージ
		string message = masterDataManager.GetRewardMessage(3, viewItemSummary.BindItemName) + "\n";
		// With flag 1 and crystal payment, the flag becomes 2 and "獲得" in the message becomes
		// "購入". Other combinations keep the flag and the wording.
		int recivePlace = masterDataManager.shopWork.ProductList.prizeReceiveFlg;
		if(recivePlace == 1 && needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) {
			// アイテム獲得はクリスタル使用かスタンプ使用の場合があるため、メッセージクリスタル使用の場合はメッセージを変更する
			recivePlace = 2;
			message = message.Replace("獲得", "購入");
		}
		string rewardMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage(recivePlace);

		// Closes this dialog before asking every component under the panel root to run UpdateList;
		// DontRequireReceiver avoids errors where no component has that method.
		RsGUIManager.BackDialog(true, true);

		// リストビューの表示更新は成功メッセージを閉じるときに行って反映する
		this.panel.root.BroadcastMessage("UpdateList", SendMessageOptions.DontRequireReceiver);

		// Closing the result message sends another batch that refreshes user status, SHOP bit
		// status and the item list. Both of its callbacks are empty.
		UIDialogMsg.ShowDialog(string.Empty, message, rewardMessage, UIDialog.CommandType.OK, delegate {
			List<APIRequestBase> requests = new List<APIRequestBase>();

			// ユーザーステータス更新
			requests.Add(new APIRequestUserStatus());	// ユーザーステータス

			// UserBitStatus
			APIRequestUserBitStatus userBitStatusRequest = new APIRequestUserBitStatus(); 
			userBitStatusRequest.categoryId = (int)MasterDataDefineLabel.UserBitStatusCategoryType.SHOP;
			requests.Add(userBitStatusRequest);

			// アイテムリスト更新
			requests.Add(new APIRequestItemList());		// アイテムリスト

			// 通信開始
			APIAgent.Instance.Access<uUserStatus>(requests, res => {
				// 成功コールバック
				cbSuccessForItemList();
			}, e => {
				// エラーコールバック
				cbErrorForItemList();
			});
		});
	}

	// ショップ交換エラーコールバック
	private void cbErrorForShopExchange()
	{
		// Errors are only logged, and the dialog stays as it is.
		LogHelper.Log("Error Exchange");
	}

	// アイテムリスト成功コールバック
	private void cbSuccessForItemList()
	{
		// リストビューの表示が行われるため、ここでは行わない
	}

	// アイテムリストエラーコールバック
	private void cbErrorForItemList()
	{
		// リストビューの表示が行われるため、ここでは行わない
	}


}
