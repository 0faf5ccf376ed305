/*
 * Shows a card obtained through a ticket product, which the caller supplies through Product before
 * calling SetView. SetView loads the card image and name, builds the title from the card's rarity
 * alias, and shows the summed need cost beside the user's crystal count. OnClick_ExecButton sends
 * an exchange request carrying only the product's shopExchangeId, batched with a user status
 * request. On success the dialog closes, broadcasts UpdateList, shows a reward message, and then
 * fetches user status and card list again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：武具交換ダイアログクラス
/// </summary>
public class UIDialogExchangeDetailCardFromTicket : UIDialog
{
	[SerializeField] private UITexture detailTexture;
	[SerializeField] private UILabel LabelName;
	[SerializeField] private UILabel LabelTitle;
	[SerializeField] private UILabel LabelNeedLabel;
	[SerializeField] private UILabel LabelNeedNum;
	[SerializeField] private UILabel LabelOwnLabel;
	[SerializeField] private UILabel LabelOwnNum;

	private int resultNum = 0;
	private CardData cardData = null;
	uShopListProductList m_Product;
	public uShopListProductList Product {set{m_Product = value;}}

	public void SetView()
	{
		// Each missing piece (product, first acquire entry, card data) makes SetView return
		// silently with the labels untouched.
		var product = m_Product;
		if(product == null) { return; }
		var data = product.acquireList [0];
		if (data == null) {
			return;
		}
		// カードデータ取得
		cardData = masterDataManager.Instance.GetCardData (data.assetValue);
		if (cardData == null) {
			return;
		}
		// 画像読み込み
		if (detailTexture != null) {
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync (cardData.CardId, detailTexture, (Material x) => {
				if (x != null) {
					detailTexture.material = x;
				}
			});
		}
		// ネーム
		LabelName.text = cardData.Name;

		// 持ち数と個数設定
		// 必要
		int ownNum = 0;
		int needNum = 0;

		// 所持アイテム
		LabelTitle.text = cardData.Rare.GetAlias () + "武具と交換";
		// Owned count always comes from playerInfo.crystal here, whatever currency needList
		// describes.
		ownNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		foreach (var d in product.needList) {
			needNum += d.assetNum;
		}
		LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";
		LabelOwnNum.text = "[ffffff]" + ownNum.ToString("N0") + "[-]";
	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}

	// 交換ボタン選択
	private void OnClick_ExecButton ()
	{
		if (resultNum >= 0) {
			List<APIRequestBase> req = new List<APIRequestBase> ();
			APIRequestShopExchange shopExchange = new APIRequestShopExchange ();
			// Only the id is set; pattern and exchange count are left at the request's own
			// defaults.
			shopExchange.shopExchangeId = m_Product.shopExchangeId;
			req.Add (shopExchange);
			req.Add (new APIRequestUserStatus ());

			APIAgent.Instance.Access<uRewardList> (req, 
                (uRewardList res) =>
                {
				cbSuccessForShopExchange();
			}, (APIError e) =>
                {
				cbErrorForShopExchange();
			}, false);
		}
	}

	private void cbSuccessForShopExchange()
	{
		LogHelper.Log ("Success Exchange");
		string message = masterDataManager.GetRewardMessage (1, cardData.Name);
		message += "\n";
		// 入手場所誘導メッセージ
		string lastMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage(masterDataManager.shopWork.ProductList.prizeReceiveFlg);

		RsGUIManager.BackDialog();
		// メインのリストを更新
		panel.root.BroadcastMessage("UpdateList",SendMessageOptions.DontRequireReceiver);
		UIDialogMsg.ShowDialog(string.Empty,  message, lastMessage, UIDialog.CommandType.OK, (int x)=> {

			List<APIRequestBase> userReq = new List<APIRequestBase> ();
			userReq.Add (new APIRequestUserStatus ());
			userReq.Add (new APIRequestCardList ());
			// 一回更新かけてみる APIRequestItemList にすると動かないので、カードを指定して動作不具合を回避
			APIAgent.Instance.Access<uUserStatus> (userReq, (uUserStatus res) => {
			}, (APIError e) => {
			}, false);
		});
	}

	private void cbErrorForShopExchange()
	{
	}
}
