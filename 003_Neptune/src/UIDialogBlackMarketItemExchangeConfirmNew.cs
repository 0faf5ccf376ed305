/*
 * Confirms a quantity exchange of one item for another and sends it to the server. The caller
 * first sets the public fields (names, totals before the exchange, exchangeNum, IsDispIcon), then
 * calls SetView. SetView renders before and after counts for both items and stores the id, receive
 * flag and amounts. Executing sends the exchange, user status and item list requests together.
 * button_called blocks double taps and the back button while a request is in flight. On success
 * the dialog backs out, runs callback, shows the result and, on OK, refetches the item list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogBlackMarketItemExchangeConfirmNew : UIDialog {


	//--------------パーツ--------------
	/// <summary>
	/// タイトル
	/// </summary>
	[SerializeField]
	UILabel LabelTitle;

	/// <summary>
	/// 確認用テキスト
	/// </summary>
	[SerializeField]
	UILabel LabelConfirmText;

	/// <summary>
	/// 消費アイテム名
	/// </summary>
	[SerializeField]
	UILabel LabelUseItemName;

	/// <summary>
	/// 消費アイテム交換前所持数
	/// </summary>
	[SerializeField]
	UILabel LabelUseItemBeforeNum;

	/// <summary>
	/// 消費アイテム交換後所持数
	/// </summary>
	[SerializeField]
	UILabel LabelUseItemAfterNum;

	/// <summary>
	/// 消費アイテムアイコン
	/// </summary>
	[SerializeField]
	GameObject GoUseItemIcon;

	/// <summary>
	/// 獲得アイテム名
	/// </summary>
	[SerializeField]
	UILabel LabelGetItemName;

	/// <summary>
	/// 獲得アイテム交換前所持数
	/// </summary>
	[SerializeField]
	UILabel LabelGetItemBeforeNum;

	/// <summary>
	/// 獲得アイテム交換後所持数
	/// </summary>
	[SerializeField]
	UILabel LabelGetItemAfterNum;

	/// <summary>
	/// 獲得アイテムアイコン
	/// </summary>
	[SerializeField]
	GameObject GoGetItemIcon;

	/// <summary>
	/// キャンバス
	/// </summary>
	[SerializeField]
	UICanvasWidgetBase Canvas;

	//--------------引数--------------
	/// <summary>
	/// 消費アイテム名
	/// </summary>
	[HideInInspector]
	public string UseItemName = "";

	/// <summary>
	/// 獲得アイテム名
	/// </summary>
	[HideInInspector]
	public string GetItemName = "";

	/// <summary>
	/// 消費アイテム数
	/// </summary>
	[HideInInspector]
	public int UseItemNum = 0;

	/// <summary>
	/// 獲得アイテム数
	/// </summary>
	[HideInInspector]
	public int GetItemNum = 0;

	/// <summary>
	/// 消費アイテム交換前所持数
	/// </summary>
	[HideInInspector]
	public int UseItemBeforeTotalNum = 0;

	/// <summary>
	/// 獲得アイテム交換前所持数
	/// </summary>
	[HideInInspector]
	public int GetItemBeforeTotalNum = 0;

	/// <summary>
	/// 交換個数
	/// </summary>
	[HideInInspector]
	public int exchangeNum = 0;
	
	/// <summary>
	/// アイコン表示するか
	/// </summary>
	[HideInInspector]
	public bool IsDispIcon = false;

	/// <summary>
	/// アイコン表示最大数
	/// </summary>
	[HideInInspector]
	public int itemViewMaxCnt = 0;
	
	/// <summary>
	/// 交換時に減る素材数
	/// </summary>
	int exchangePayNum = 0;

	/// <summary>
	/// 交換時に増える素材数
	/// </summary>
	int exchangeGetNum = 0;
	
	/// <summary>
	/// Set by SetView. It picks the receive-place text shown after a successful exchange.
	/// </summary>
	int prizeReceiveFlg = 0;

	ItemData pay;

	ItemData get;
	
	/// <summary>
	/// コールバック
	/// </summary>
	public System.Action callback = null;

	/// <summary>
	/// Shared by the back and execute handlers, so once either fires both are ignored. Only an
	/// exchange failure clears it.
	/// </summary>
	bool button_called = false;

	/// <summary>
	/// Holds -1 until SetView stores the real id.
	/// </summary>
	int shopExchangeId = -1;


	/// <summary>
	/// Inits this instance.
	/// <summary>
	protected override IEnumerator Init()
	{
		this.Canvas.CanvasIn();
		yield return null;
	}
	
	/// <summary>
	/// Shown this instance.
	/// <summary>
	protected override void OnShown()
	{
		base.OnShown ();

		RsUtil.StartCoroutineSafe(this, this.Canvas.FadeIn(false));
	}

	/// <summary>
	/// 表示設定
	/// <summary>	
	public void SetView(	int    exchangeId,
	                      	int    receiveFlg,
	                      	string title,
							int    payItemId, 
							int    payNum,
							int    getItemId, 
							int    getNum )
	{
		this.LabelTitle.text = title;

		// UseItemName and GetItemName are read here, so they must be assigned before SetView is
		// called.
		this.LabelConfirmText.text = "[ffe400]" + UseItemName + " ×" + payNum.ToString() + 
			"[-]を渡して\n[ffe400]" + GetItemName + " ×" + getNum.ToString() + "[-]を獲得しますか？";

		this.LabelUseItemName.text = UseItemName;

		this.LabelUseItemBeforeNum.text = NumberDisp.Instance.ConvNum (this.UseItemBeforeTotalNum, 4, false, false);
		// The totals after the exchange are the totals before it, minus payNum or plus getNum. For
		// example, 10 held paying 3 shows 7, and 2 held getting 5 shows 7.
		this.LabelUseItemAfterNum.text  = NumberDisp.Instance.ConvNum (this.UseItemBeforeTotalNum - payNum, 4, false, false);
		// Both icons are shown or hidden together by IsDispIcon.
		this.GoUseItemIcon.SetActive( IsDispIcon );

		this.LabelGetItemName.text = GetItemName;

		this.LabelGetItemBeforeNum.text = NumberDisp.Instance.ConvNum (this.GetItemBeforeTotalNum, 4, false, false);
		this.LabelGetItemAfterNum.text  = NumberDisp.Instance.ConvNum (this.GetItemBeforeTotalNum + getNum, 4, false, false);
		this.GoGetItemIcon.SetActive( IsDispIcon );

		//交換時に減る素材数
		exchangePayNum = payNum;

		//交換時に増える素材数
		exchangeGetNum = getNum;

		LogHelper.Log("BlackMarket : payNum : " + payNum);
		LogHelper.Log("BlackMarket : getNum : " + getNum);

		// The amounts above, this flag and the id are kept in fields because the success handler
		// and OnClock_Excute need them after SetView returns.
		this.prizeReceiveFlg = receiveFlg;
		this.shopExchangeId = exchangeId;
	}

	/// <summary>
	/// Raises the back button event.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (this.button_called)
		{
			return;
		}
		this.button_called = true;
		
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}
	
	/// <summary>
	/// クローズ処理
	/// </summary>
	IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.Canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}


	/// <summary>
	/// 交換する
	/// </summary>
	void OnClock_Excute()
	{
		//交換するボタンをおした
		
		if (this.button_called)
		{
			return;
		}
		this.button_called = true;
		
		List<APIRequestBase> requests = new List<APIRequestBase>();
		
		APIRequestShopExchange request = new  APIRequestShopExchange();
		request.shopExchangeId = this.shopExchangeId;
		// exchangeNum stays 0 unless the caller sets it before executing.
		request.exchangeCnt = this.exchangeNum;
		request.pattern = 1;
		requests.Add(request);
		
		// The status and item list requests run in the same batch as the exchange.
		requests.Add(new APIRequestUserStatus());
		requests.Add(new APIRequestItemList());
		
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
		string message = "[ffcc00]" + this.UseItemName + " ×" + exchangePayNum.ToString() + "[-]\nを渡して\n" +
			"[ffcc00]" + this.GetItemName + " ×" + exchangeGetNum.ToString() + "[-]\nを獲得しました\n";

		// The receive-place text is chosen by the flag passed to SetView.
		string placeMessage = masterDataManager.GetBuyExchangeRecivePlaceMessage( this.prizeReceiveFlg );

		// Backs out before running callback and showing the result message, so the message appears
		// after this dialog is dismissed.
		RsGUIManager.BackDialog(true, true);
		LogHelper.Log("drararen_log @@@@@ cbSuccessForShopExchange");
		if (this.callback != null)
		{
			this.callback();
		}

		UIDialogMsg.ShowDialog(string.Empty, 
		                       message, 
		                       placeMessage,
		                       UIDialog.CommandType.OK,
		                       x => 
		                       {
					//ユーザーアイテムリストを取得し直す
					APIRequestItemList request = new APIRequestItemList();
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
		// Clearing the guard lets the user retry or back out after a failed exchange.
		this.button_called = false;
	}
		
	/// <summary>
	/// ユーザーアイテムリスト取得成功時
	/// </summary>
	/// <param name="res">Res.</param>
	private void cbSuccessForItemList(uUserItemList res)
	{
	}
	
	/// <summary>
	/// ユーザーアイテムリスト取得失敗時
	/// </summary>
	/// <param name="e">E.</param>
	private void cbErrorForItemList(APIError e)
	{
		// A refetch failure backs the dialog stack once more with both flags true. The success
		// handler does nothing further.
		RsGUIManager.BackDialog(true, true);
	}

	/// <summary>
	/// RR武器スキル交換
	/// </summary>
	void OnClick_RRSkill()
	{
		// All three skill buttons open the same confirm dialog. Its Init shows whichever product
		// is in masterDataManager.shopWork.ProductList.
		RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemExchangeConfirm");
	}

	/// <summary>
	/// SR武器スキル交換
	/// </summary>
	void OnClick_SRSkill()
	{
		RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemExchangeConfirm");
	}

	/// <summary>
	/// SSR武器スキル交換
	/// </summary>
	void OnClick_SSRSkill()
	{
		RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemExchangeConfirm");
	}
}
