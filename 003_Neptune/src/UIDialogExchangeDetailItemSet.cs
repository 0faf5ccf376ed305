/*
 * Shows the detail of a set exchange that can be paid with blue crystals, red crystals, or either.
 * Both are STAR_PIECE need entries. Init obtains the product by ShopExchangeId through a shop list
 * request when no data was passed in, then runs SetView; a missing product or a false result ends
 * in InitFailed. SetView picks a state for each color's button and stores that color's pattern id,
 * which the blue and red Exec buttons send with the exchange request. After a success, the dialog
 * calls Callback if set and shows a result message; the message's OK removes this dialog and, only
 * when no Callback is set, refreshes status and items.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Master;
using Chopin;

// データ交換ダイアログ 詳細表示（アイテム交換用）クラス
public class UIDialogExchangeDetailItemSet : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;			// フェードイン・フェードアウト用の CanvasWidget

	[SerializeField]
	private UITexture detailTexture;

	[SerializeField]
	private UICompositeToggle Toggle_NeedCristalType;
	[SerializeField]
	private UILabel Label_BlueNeed;
	[SerializeField]
	private UILabel Label_RedNeed;
	[SerializeField]
	private UILabel Label_Limit;

	[SerializeField]
	private UILabel Label_BlueOnly;
	[SerializeField]
	private UILabel Label_RedOnly;
	[SerializeField]
	private UICompositeToggle Toggle_BlueBtn;
	[SerializeField]
	private UICompositeToggle Toggle_RedBtn;
	[SerializeField]
	private UILabel Label_BlueOwn0;
	[SerializeField]
	private UILabel Label_RedOwn0;

	[SerializeField]
	private UILabel Label_BlueOwn2;
	[SerializeField]
	private UILabel Label_RedOwn2;

	[SerializeField]
	private UILabel Label_BlueBefore;
	[SerializeField]
	private UILabel Label_RedBefore;
	[SerializeField]
	private UILabel Label_BlueAfter;
	[SerializeField]
	private UILabel Label_RedAfter;

	/// <summary>
	/// The pattern of each color's need entry, or 0 when that color is not required.
	/// OnClick_ExecButtonBlue and OnClick_ExecButtonRed send it as the request pattern.
	/// </summary>
	private int BluePatternId;
	private int RedPatternId;

	private UIPartsExchangeItem.ExchangeNeedType needType;	// 必要通貨タイプ

	/// <summary>
	/// A caller supplies either the id or the data, and Init fills in the other.
	/// </summary>
	public int ShopExchangeId;
	public uShopListProductList ShopExchangeData;

	/// <summary>
	/// When set, Callback is invoked after a successful exchange and the refresh batch on the
	/// message's OK is skipped.
	/// </summary>
	public Action Callback;
	/// <summary>
	/// Controls the BackDialog calls before the request, on exchange success and on item list
	/// success; the item list error path always calls BackDialog.
	/// </summary>
	public bool IsBack = true;

	// 必要通貨タイププロパティ
	public UIPartsExchangeItem.ExchangeNeedType NeedType {
		set {
			needType = value;
		}
	}

	protected override IEnumerator Init()
	{
		// データを取得
		if( ShopExchangeData == null ){
			// On success, the matching product is looked up in the exchange shop list. The error
			// handler leaves the data null, so the check below makes Init fail.
			var request = new APIRequestShopList();
			request.shopType = 2;
			request.shopIdList = new List<object>{9};

			yield return APIAgent.Instance.Access<uShopList>(request, compData =>
				{
					var data = masterDataManager.Instance.GetShopListDataExchange();
					if( data != null ) ShopExchangeData = data.productList.Find(x=> x.shopExchangeId == ShopExchangeId);
				}, e =>
				{
					return;
				}
			);
		}
		else {
			ShopExchangeId = ShopExchangeData.shopExchangeId;
		}

		if( ShopExchangeData == null ){
			InitFailed();
			yield break;
		}

		if( !SetView() ){
			InitFailed();
			yield break;
		}

		// Layout is adjusted before the fade-in so that the canvas appears already arranged.
		UILayoutOrder.AdjustLayout(this.gameObject);

		// 親ウィジェットのフェードイン
		canvas.CanvasIn();
	}


	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	// ビュー設定
	public bool SetView()
	{
		// ショップ一覧データ
		var shopListProductList = ShopExchangeData;
		if(shopListProductList == null) {
			return false;
		}

		var needList = shopListProductList.needList;
		if( needList == null ) return false;

		// Blue is the STAR_PIECE asset with value 2 and red is value 1, which matches the
		// crystalFree and crystal balances below.
		var needListBlue = needList.Find(x=>x.assetCategoryId == (int)masterDataManager.eAssetCategory.STAR_PIECE && x.assetValue == 2);
		var needListRed  = needList.Find(x=>x.assetCategoryId == (int)masterDataManager.eAssetCategory.STAR_PIECE && x.assetValue == 1);

		// A missing entry counts as a need of 0, which later disables that color's button.
		var needNumBlue = needListBlue == null ? 0 : needListBlue.assetNum;
		var needNumRed  = needListRed  == null ? 0 : needListRed.assetNum;

		BluePatternId = needListBlue == null ?  0 : needListBlue.pattern;
		RedPatternId  = needListRed  == null ?  0 : needListRed.pattern;

		// 無料クリスタル
		int free = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
		// 有料クリスタル
		int charge = masterDataManager.Instance.UserStatus.playerInfo.crystal;

		// 商品対象物
		if(detailTexture) {
			// The banner material loads asynchronously and is assigned whenever its callback
			// fires.
			RsSingleton<RsAssetManager>.Instance.LoadExchangeBannerDetailMaterial(shopListProductList.shopExchangeId, (material) =>
			{
				detailTexture.material = material;
			});
		}

		// ※0:制限なし
		bool isLimit = (shopListProductList.exchangeLimit > 0 && shopListProductList.exchangeCnt >= shopListProductList.exchangeLimit);

		// 購入回数
		if(shopListProductList.exchangeCnt > 0) {
			Label_Limit.gameObject.SetActive(true);
			Label_Limit.text = string.Format(" 購入回数 [ff0066]{0}[-]/{1}回", shopListProductList.exchangeCnt, shopListProductList.exchangeLimit);
		}
		else {
			Label_Limit.gameObject.SetActive(false);
		}

		// 一色型
		if(needNumBlue > 0 && needNumRed > 0) {
			Toggle_NeedCristalType.indexValue = 2;
			Label_BlueNeed.text = needNumBlue.ToString("#,0");
			Label_RedNeed.text  = needNumRed. ToString("#,0");
		}
		else if(needNumBlue > 0) {
			Toggle_NeedCristalType.indexValue = 0;
			Label_BlueNeed.text = needNumBlue.ToString("#,0");
		}
		else {
			Toggle_NeedCristalType.indexValue = 1;
			Label_RedNeed.text  = needNumRed. ToString("#,0");
		}



		// 青は必要hないから青で交換できる
		if(needNumBlue == 0 || isLimit){
			Toggle_BlueBtn.indexValue = 0;

			if(Label_BlueOwn0) Label_BlueOwn0.text = free.ToString("#,0");
		}
		// 自分の青クリスタルが足りない
		else if(free < needNumBlue){
			Toggle_BlueBtn.indexValue = 2;

			if(Label_BlueOwn2) Label_BlueOwn2.text = free.ToString("#,0");
		}
		else {
			Toggle_BlueBtn.indexValue = 1;

			if(Label_BlueBefore) Label_BlueBefore.text  = free.ToString("#,0");
			if(Label_BlueAfter) Label_BlueAfter.text  = (free-needNumBlue).ToString("#,0");
		}


		// 赤は必要hないから赤で交換できる
		if(needNumRed == 0 || isLimit){
			Toggle_RedBtn.indexValue = 0;

			if(Label_RedOwn0) Label_RedOwn0.text = charge.ToString("#,0");
		}
		// 自分の赤クリスタルが足りない
		else if(charge < needNumRed){
			Toggle_RedBtn.indexValue = 2;

			if(Label_RedOwn2) Label_RedOwn2.text = charge.ToString("#,0");
		}
		else {
			Toggle_RedBtn.indexValue = 1;

			if(Label_RedBefore) Label_RedBefore.text  = charge.ToString("#,0");
			if(Label_RedAfter) Label_RedAfter.text  = (charge-needNumRed).ToString("#,0");
		}

		return true;
	}

	// クリスタル購入ボタン
	private void OnClick_CrystalBuyButton()
	{
		// When the shop dialog's callback runs, SetView runs again so both balances reflect any
		// crystals bought there.
		UIDialogShop shop = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, delegate(int index) {
			this.SetView();
		});

	}

	private void OnClick_ExecButtonBlue()
	{
		OnClick_ExecButton(BluePatternId);
	}

	private void OnClick_ExecButtonRed()
	{
		OnClick_ExecButton(RedPatternId);
	}

	// YesNo ダイアログ → はいボタン
	private void OnClick_ExecButton(int _pattern)
	{
		// With IsBack, the dialog is closed before the request is sent.
		if(IsBack) RsGUIManager.BackDialog(true, true);

		List<APIRequestBase> requests = new List<APIRequestBase>(); 

		// リクエスト作成
		// ショップ交換
		APIRequestShopExchange requestShopExchange = new APIRequestShopExchange();
		requestShopExchange.shopExchangeId = this.ShopExchangeId;
		requestShopExchange.pattern        = _pattern;
		requestShopExchange.exchangeCnt    = 1;
		requests.Add(requestShopExchange);

		// ユーザーステータス更新
		requests.Add(new APIRequestUserStatus());	// ユーザーステータス

		// 通信開始
		APIAgent.Instance.Access<uRewardList>(requests, res => {
			// 成功コールバック
			cbSuccessForShopExchange();
		}, e => {
			// エラーコールバック
			cbErrorForShopExchange();
		});
	}

	// ショップ交換成功コールバック
	private void cbSuccessForShopExchange()
	{
		// ※RoomItemList の表示更新は uRewardList のアクセスをこの API コールの
		//  前に行っているので、ここでは行えない
		LogHelper.Log("Success Exchange");
		if(IsBack) RsGUIManager.BackDialog(true, true);

		if(Callback != null){
			Callback();
		}

		// 成功メッセージ
		string message = masterDataManager.GetRewardMessage(3, ShopExchangeData.productTitle) + "\n";
		// The wording always becomes "購入" here. Flag 1 becomes 2 whichever color was used, and the
		// flag is read from shopWork rather than ShopExchangeData.
		message = message.Replace("獲得", "購入");

		int recivePlace = masterDataManager.shopWork.ProductList.prizeReceiveFlg;
		if(recivePlace == 1) {
			// アイテム獲得はクリスタル使用かスタンプ使用の場合があるため、メッセージクリスタル使用の場合はメッセージを変更する
			recivePlace = 2;
		}
		string rewardMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage(recivePlace);

		UIDialogMsg.ShowDialog(string.Empty, message, rewardMessage, UIDialog.CommandType.OK, delegate {

			// 完了メッセージを消してゲームダイアログの焼き直しを行わない
			RsGUIManager.RemoveDialog(this,true,false);

			if(Callback == null) {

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
			}
		});
	}

	// ショップ交換エラーコールバック
	private void cbErrorForShopExchange()
	{
		LogHelper.Log("Error Exchange");
	}

	// アイテムリスト成功コールバック
	private void cbSuccessForItemList()
	{
		// Runs after the refresh batch started from the message's OK.
		if(IsBack) RsGUIManager.BackDialog(true, true);
	}

	// アイテムリストエラーコールバック
	private void cbErrorForItemList()
	{
		RsGUIManager.BackDialog(true, true);		
	}

	private void OnClick_Crystal()
	{
		// Opens a one-way exchange of 1 red crystal for 3 blue crystals, seeded with the current
		// balances clamped at 0. When that dialog's callback runs, SetView runs again here.
		UIDialogBlackMarketExchange dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange" , false, delegate(int index) {
			this.SetView();	
		});
		dialog.TitleName        = "レッドクリスタルを交換する";
		dialog.UseItemName      = "レッドクリスタル";
		dialog.GetItemName      = "ブルークリスタル";
		dialog.ChangeLimitNum   = 0;
		dialog.noteText = "※ブルークリスタルからレッドクリスタルへの交換はできません";
		dialog.shopExchangeId = 901;
		dialog.prizeReceiveFlg  = 0;	// 交換方法も獲得場所に含まれるので交換時に指定する必要がある

		uUserStatusData _userStatus = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;

		dialog.UseItemBeforeTotalNum = Mathf.Max(0, _userStatus.crystal);
		dialog.GetItemBeforeTotalNum = Mathf.Max(0, _userStatus.crystalFree);

		dialog.UseItemNum = 1;
		dialog.GetItemNum = 3;

		dialog.useItemId = 1;
		dialog.getItemId = 2;

		dialog.type = UIDialogBlackMarketExchange.ExchangeType.CRYSTAL;

		dialog.callback = null;

		dialog.SetView();
	}
}
