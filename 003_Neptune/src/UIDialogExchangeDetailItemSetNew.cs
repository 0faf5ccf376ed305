/*
 * Shows the detail of one shop exchange product that is paid for with red or blue crystals, and
 * starts the exchange. Init fetches the product list when ShopExchangeData was not supplied.
 * SetView then fills labels, toggles and the image from the product's need list and the player's
 * crystal balances, and it caches costs and pattern ids in fields that the click handlers read
 * later. A buy click goes through a confirmation dialog, or through a bulk purchase dialog when
 * IsFromItemList is set, and a confirmed exchange is sent by co_OnClick_ExecButon. The isClick
 * flag blocks repeat clicks until a later dialog or request callback clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogExchangeDetailItemSetNew : UIDialog {
	/// <summary>
	/// When true, the confirm and success paths also back out of this dialog with BackDialog or
	/// OnClick_BackButton.
	/// </summary>
	public bool IsBack = true;
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UITexture detailTexture;
	[SerializeField]
	private UILabel Label_ItemName;
	[SerializeField]
	private UILabel Label_ItemDescription;
	[SerializeField]
	private UILabel Label_BlueHave;
	[SerializeField]
	private UILabel Label_RedHave;
	[SerializeField]
	private UILabel Label_RedHave_Only;
	[SerializeField]
	private UITable Table_OwnHasNum;
	[SerializeField]
	private UICompositeToggle Toggle_NeedCristalType;
	[SerializeField]
	private UILabel Label_BlueNeed;
	[SerializeField]
	private UILabel Label_RedNeed;
	[SerializeField]
	private UILabel Label_RedNeed_only;
	[SerializeField]
	private UICompositeToggle Toggle_BlueNeed;
	[SerializeField]
	private UICompositeToggle Toggle_RedNeed;
	[SerializeField]
	private UICompositeToggle Toggle_RedNeed_only;
	[SerializeField]
	private GameObject Go_Limit_L;
	[SerializeField]
	private GameObject Go_Limit_C;
	[SerializeField]
	private GameObject Go_Limit_R;
	[SerializeField]
	private GameObject Go_NoLimit;
	[SerializeField]
	private UILabel Label_Limit;
	[SerializeField]
	private UICompositeToggle Toggle_BuyButton;
	[SerializeField]
	private UICompositeToggle Toggle_BlueBtn;
	[SerializeField]
	private UICompositeToggle Toggle_RedBtn;
	[SerializeField]
	private UICompositeToggle Toggle_RedBtn_Only;
	[SerializeField]
	private UIWidget haveCrystalWidget;
	[SerializeField]
	private UIWidget soldOutWidget;
	[SerializeField]
	private UITable table;
	[SerializeField]
	private UICompositeToggle toggleItemLessMessage;
	[SerializeField]
	private UIWidget spaceAdjustSpace;
	/// <summary>
	/// Pattern ids taken from the blue and red need entries, each 0 when its entry is absent. The
	/// chosen id is sent as the exchange pattern and is compared in OnClick_ExecButton to tell
	/// which crystal was picked.
	/// </summary>
	private int BluePatternId;
	private int RedPatternId;
	private UIPartsExchangeItem.ExchangeNeedType needType;
	public int ShopExchangeId;
	public uShopListProductList ShopExchangeData;
	public int ItemId;
	public Action Callback;
	public bool IsFromItemList;
	/// <summary>
	/// Crystal costs cached by SetView and checked again against the live balances when an exec
	/// button is clicked.
	/// </summary>
	private int useBlueCnt;
	private int useRedCnt;
	/// <summary>
	/// Set on the first exec click and cleared by the confirmation back callback, the bulk purchase
	/// callback and both exchange request callbacks, so further clicks do nothing in between.
	/// </summary>
	private bool isClick;

	public UIPartsExchangeItem.ExchangeNeedType NeedType {
		set {
			needType = value;
		}
	}
	protected override IEnumerator Init ()
	{
		// Without preset data, the product list is requested with shop type 2 and a shop id list
		// holding 9. After the response, the product whose shopExchangeId matches is looked up in
		// master data. The error callback does nothing, so a failed request leaves the data null
		// and leads to InitFailed.
		if (ShopExchangeData == null) {
			APIRequestShopList request = new APIRequestShopList ();
			request.shopType = 2;
			var opt = new List<object> ();
			opt.Add (9);
			request.shopIdList = opt;
			yield return APIAgent.Instance.Access (
				request,
				new APIAccessBase.SuccessCallback<uShopList> (
					(res) => {
				
					uShopListData result = masterDataManager.Instance.GetShopListDataExchange ();
					if (result != null) {
						ShopExchangeData = result.productList.Find (x => x.shopExchangeId == ShopExchangeId);
					}
				}),
				new APIAccessBase.ErrorCallback (
					(e) => {
				}));
		} else {
			// Preset data wins, and its id overwrites ShopExchangeId so later exchange requests
			// use the product being shown.
			ShopExchangeId = ShopExchangeData.shopExchangeId;
		}
		

		if (ShopExchangeData == null) {
			InitFailed ();
			yield break;
		}
		// Each following step runs one frame after the previous one, and the two tables are
		// repositioned after SetView has changed which children are active.
		yield return null;
		if (!SetView ()) {
			InitFailed ();
			yield break;
		}
		yield return null;
		Table_OwnHasNum.Reposition ();
		yield return null;
		table.Reposition ();
		yield return null;
		UILayoutOrder.AdjustLayout (gameObject);
		isClick = false;
		canvas.CanvasIn ();
		yield break;
	}

	protected override void OnShown ()
	{
		RsUtil.StartCoroutineSafe( this, canvas.FadeIn () );
	}

	/// <summary>
	/// Returns false when the product or its need list is missing, and otherwise fills the view and
	/// returns true. The need entry with category 11 and value 2 is used as the blue cost, and
	/// category 11 with value 1 as the red cost; a missing entry counts as cost 0. Shop and crystal
	/// exchange dialogs also call this again when they close, to refresh the balances.
	/// </summary>
	public bool SetView ()
	{
		uShopListProductList productData = ShopExchangeData;
		if (productData == null) {
			return false;
		}
		List<uShopListAssetData> needList = productData.needList;
		if (needList == null) {
			return false;
		}
		uShopListAssetData blueCrystaldata = needList.Find(x => x.assetCategoryId == 11 && x.assetValue == 2);
		uShopListAssetData redCrystaldata = needList.Find(x => x.assetCategoryId == 11 && x.assetValue == 1);
		int ownBlueCrystalCnt = (blueCrystaldata == null) ? 0 : blueCrystaldata.assetNum;
		int ownRedCrystalCnt = (redCrystaldata == null) ? 0 : redCrystaldata.assetNum;

		useBlueCnt = ownBlueCrystalCnt;
		useRedCnt = ownRedCrystalCnt;
		BluePatternId = (blueCrystaldata == null) ? 0 : blueCrystaldata.pattern;
		RedPatternId = (redCrystaldata == null) ? 0 : redCrystaldata.pattern;

		// crystalFree is compared with the blue cost, and crystal with the red cost.
		int haveBlueCrystalCnt = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
		int haveRedCrystalCnt = masterDataManager.Instance.UserStatus.playerInfo.crystal;

		if(detailTexture != null) {
            // A nonzero ItemId loads an item image into the material; otherwise the product's set
            // icon is loaded as the main texture. Both loads are asynchronous.
            if(ItemId != 0) {
                RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(ItemId, x => 
                {
                    detailTexture.material  = x;
                });
            } else { 
			    RsSingleton<RsAssetManager>.Instance.LoadItemSetIconAsync(productData.imgId, x => {
				    detailTexture.mainTexture = x;
			    });
            }
        }

		Label_ItemName.text = productData.productTitle;
		if(productData.productDescription != null) {
			Label_ItemDescription.text = productData.productDescription;
		}
		// A positive limit shows the remaining count, so limit 5 with 2 already done shows 3. A
		// limit of 0 or less is treated as unlimited.
		if(productData.exchangeLimit > 0) {
			Go_Limit_L.SetActive(true);
			Go_Limit_C.SetActive(true);
			Go_Limit_R.SetActive(true);
			Go_NoLimit.SetActive(false);
			Label_Limit.text = string.Format("{0}", productData.exchangeLimit - productData.exchangeCnt);

		} else {
			Go_Limit_L.SetActive(false);
			Go_Limit_C.SetActive(false);
			Go_Limit_R.SetActive(false);
			Go_NoLimit.SetActive(true);

		}

		// Sold out applies only to limited products, for example limit 3 with count 3. The buy
		// area is hidden and the method returns before any crystal display is set.
		bool soldout = productData.exchangeLimit > 0 && (productData.exchangeCnt >= productData.exchangeLimit);
		if(soldout) {
			soldOutWidget.gameObject.SetActive(true);
			haveCrystalWidget.gameObject.SetActive(false);
			Toggle_BuyButton.gameObject.SetActive(false);
			spaceAdjustSpace.gameObject.SetActive(false);
			table.Reposition();
			return true;
		}

		// The mode is chosen by which costs are positive: when both are, index 1 uses the separate
		// blue and red buttons; when only red is, index 0 uses the single red button.
		if (ownBlueCrystalCnt > 0 && ownRedCrystalCnt > 0) {
			//ブルー赤クリスタルでの交換を始めは選択しておく
			Toggle_NeedCristalType.indexValue = 1;
			Toggle_BuyButton.indexValue = 1;
			// Balances are clamped at 0 before formatting, so a negative stored value shows as 0.
			Label_BlueHave.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, haveBlueCrystalCnt), 4, false);
			Label_RedHave.text = NumberDisp.Instance.ConvNum( Mathf.Max( 0, haveRedCrystalCnt ), 4, false);
			Label_BlueNeed.text = ownBlueCrystalCnt.ToString("#,0");
			Label_RedNeed.text = ownRedCrystalCnt.ToString("#,0");
			UISupporter.SetToggleLabel(Toggle_BlueNeed, ownBlueCrystalCnt.ToString("#,0"));
			UISupporter.SetToggleLabel(Toggle_RedNeed, ownRedCrystalCnt.ToString("#,0"));
			Table_OwnHasNum.Reposition();
			// Each button is enabled only when its balance covers its cost; for example, 300 blue
			// held against a blue cost of 500 turns the blue button off.
			bool canBlueExchange = haveBlueCrystalCnt >= ownBlueCrystalCnt; 
			bool canRedExchange = haveRedCrystalCnt >= ownRedCrystalCnt; 
			Toggle_BlueBtn.SetBooleanValue(canBlueExchange);
			Toggle_RedBtn.SetBooleanValue( canRedExchange);

			// The shortage message uses index 1 when both balances are short, 0 when only red is
			// short and 2 when only blue is short. The spacer is hidden while the message shows.
			if(!canRedExchange || !canBlueExchange) {
				spaceAdjustSpace.gameObject.SetActive(false);
				toggleItemLessMessage.gameObject.SetActive(true);
				if(!canRedExchange && !canBlueExchange) {
					toggleItemLessMessage.SetIndexValue(1);
				} else if(!canRedExchange && canBlueExchange) {
					toggleItemLessMessage.SetIndexValue(0);
				} else if(canRedExchange && !canBlueExchange) {
					toggleItemLessMessage.SetIndexValue(2);
				}
			} else {
				spaceAdjustSpace.gameObject.SetActive(true);
				toggleItemLessMessage.gameObject.SetActive(false);
			}
		} else if(ownRedCrystalCnt > 0) {
			Toggle_NeedCristalType.indexValue = 0;
			Toggle_BuyButton.indexValue = 0;
			Label_RedHave_Only.text = NumberDisp.Instance.ConvNum( Mathf.Max( 0, haveRedCrystalCnt ), 4, false);
			Label_RedNeed_only.text = ownRedCrystalCnt.ToString( "#,0" );
			UISupporter.SetToggleLabel(Toggle_RedNeed_only, ownRedCrystalCnt.ToString( "#,0" ) );

			bool canRedExchange = haveRedCrystalCnt >= ownRedCrystalCnt;
			Toggle_RedBtn_Only.SetBooleanValue(canRedExchange);
			if(!canRedExchange) {
				spaceAdjustSpace.gameObject.SetActive(false);
				toggleItemLessMessage.gameObject.SetActive(true);
				toggleItemLessMessage.SetIndexValue(0);
			} else {
				spaceAdjustSpace.gameObject.SetActive(true);
				toggleItemLessMessage.gameObject.SetActive(false);
			}
		}

		table.Reposition();

		return true;
	}

	private void OnClick_CrystalBuyButton()
	{
		// Opens the shop, and its close callback reruns SetView so the balances and buttons
		// reflect any purchase.
		var dialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, x=>{SetView();});
	}

	private void OnClick_ExecButtonBlue()
	{
		// Checks the live balance rather than the button state. On a blue shortage it opens the
		// dialog from UISupporter.ReqDialogExchangeBlueToRed instead of exchanging.
		if( masterDataManager.Instance.UserStatus.playerInfo.crystalFree < useBlueCnt )
		{
			UISupporter.ReqDialogExchangeBlueToRed();
		}
		else{
			OnClick_ExecButton(BluePatternId);
		}
	}

	private void OnClick_ExecButtonRed()
	{
		// A red shortage opens the crystal-not-enough dialog; otherwise the red pattern goes on to
		// the exchange flow.
		if( masterDataManager.Instance.UserStatus.playerInfo.crystal < useRedCnt )
		{
			RsGUIManager.ReqDialog<UIDialogGachaCrystalNotEnough>( "Gacha/UIDialogGachaCrystalNotEnough");
		}else
		{
			OnClick_ExecButton(RedPatternId);
		}
	}


	/// <summary>
	/// Without IsFromItemList, opens a confirmation dialog showing the crystal name and cost; its
	/// confirm callback sends the exchange and its back callback releases the click lock. The name
	/// is red unless the pattern equals BluePatternId, while the cost is the red cost only when the
	/// pattern equals RedPatternId. With IsFromItemList, a bulk purchase dialog is booted instead,
	/// and its callback releases the lock, refreshes the view and runs Callback.
	/// </summary>
	private void OnClick_ExecButton( int _pattern ) {

		if(!isClick) {
			isClick = true;
			if(!IsFromItemList) {
				if( IsBack )
				{
					// With IsBack set, the current dialog is backed out before the confirmation is
					// requested.
					RsGUIManager.BackDialog(true);
				}
				var dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketItemExchangeConfirmMarket>("BlackMarket/UIDialogBlackMarketItemExchangeConfirmMarket", false, x => { });
				string productTitle = ShopExchangeData.productTitle;
				string crystalName = "レッドクリスタル";
				if( _pattern == BluePatternId ) {
					crystalName = "ブルークリスタル";
				}
				int useCrystalNum = (_pattern == RedPatternId)? useRedCnt: useBlueCnt;
				dialog.SetView(productTitle, crystalName, useCrystalNum, _pattern == BluePatternId);
				dialog.callback = () => co_OnClick_ExecButon(_pattern);
				dialog.backCallback = () => isClick = false;
			} else {
				var crystalType = ((_pattern == RedPatternId? UIDialogPurchaseBulkItems.CRYSTAL_TYPE.RED: UIDialogPurchaseBulkItems.CRYSTAL_TYPE.BLUE));
				var dg = RsGUIManager.ReqDialog<UIDialogPurchaseBulkItems>("UIDialogPurchaseBulkItems", true, x =>
					{ 
						//交換ボタンが押されたらダイアログを更新し、
						//かつ、さらに外側をクリックされたときもこの画面が更新されるようにコールバックに入れる
						isClick = false;
						SetView();

						if (Callback != null)
						{
							Callback();
						}
					});

				if(dg != null) {
					System.Action action = () =>
					{
						if(IsBack) {
							OnClick_BackButton();
						}
					};
					// ItemId 18 boots the bulk dialog for AP recovery and ItemId 20 for BP; for
					// any other ItemId no Boot call is made. The action passed in backs out of
					// this dialog when IsBack is set.
					if(ItemId == 18) {
  						dg.Boot(UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.AP,
							   crystalType, action);
					} else if (ItemId == 20) {
						dg.Boot(UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.BP,
							   crystalType, action);						
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns false when the button for the given pattern is off. For red, each of the two red
	/// buttons is checked only while its object is active.
	/// </summary>
	private bool CheckCanExchange(int _pattern )
	{
		if( _pattern == BluePatternId )
		{
			if( Toggle_BlueBtn.booleanValue == false )
			{
				return false;
			}
		}else if( _pattern == RedPatternId )
		{
			if( Toggle_RedBtn.gameObject.activeSelf && Toggle_RedBtn.booleanValue == false )
			{
				return false;
			}
			if( Toggle_RedBtn_Only.gameObject.activeSelf && Toggle_RedBtn_Only.booleanValue == false )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Sends an exchange of one unit with the chosen pattern, batched with a user status request. A
	/// response carrying errorListKey is logged, closes this dialog and still runs Callback, while
	/// a request error only logs.
	/// </summary>
	private void co_OnClick_ExecButon( int _pattern )
	{
		List<APIRequestBase> requests = new List<APIRequestBase> ();
		APIRequestShopExchange request = new APIRequestShopExchange ();
		request.shopExchangeId = ShopExchangeId;
		request.pattern = _pattern;
		request.exchangeCnt = 1;
		requests.Add (request);
		requests.Add (new APIRequestUserStatus ());
		APIAgent.Instance.Access<uRewardList> (
			requests,
			new APIAccessBase.SuccessCallback<uRewardList> (
				(res) => {
					isClick = false;
					if (res.errorListKey == null) {
						cbSuccessForShopExchange ();
					} else {
						LogHelper.Log ("exchange_log @@@@@ errorListKey : " + res.errorListKey);
						OnClick_BackButton();
						if (Callback != null) {
							Callback ();
						}
					}
			}),
			new APIAccessBase.ErrorCallback (
				(e) => {
					isClick = false;
					cbErrorForShopExchange ();
				}));
	}

	/// <summary>
	/// Backs out when IsBack is set and runs Callback, then shows the reward message with "獲得"
	/// replaced by "購入", followed by a line saying where the reward is received. Closing that
	/// message removes this dialog. When no Callback was given, it also refreshes user status, bit
	/// status category 1 and the item list before backing out.
	/// </summary>
	private void cbSuccessForShopExchange ()
	{
		LogHelper.Log ("Success Exchange");
		if( IsBack )
		{
			RsGUIManager.BackDialog(true);
		}
		if (Callback != null) {
			Callback ();
		}
		string message = masterDataManager.GetRewardMessage (3, ShopExchangeData.productTitle) + "\n";
		message = message.Replace("獲得", "購入");
		// 遷移先チェック
		int prizeReceiveFlg = masterDataManager.shopWork.ProductList.prizeReceiveFlg;
		if (prizeReceiveFlg == 1) {
			//交換アイテムでのQA画面拡張対応のため、プレゼント交換所へ行くボタンはOKボタンに変更
			prizeReceiveFlg = 2;
		}
		string messagePresent = masterDataManager.GetBuyExchangeRecivePlaceMessage (prizeReceiveFlg);
		UIDialogMsg.ShowDialog (string.Empty, message, messagePresent, UIDialog.CommandType.OK, x => {
			RsGUIManager.RemoveDialog(this, true);
			if(Callback == null) {
				var requests = new List<APIRequestBase>();
				requests.Add(new APIRequestUserStatus());
				var userBitRequest = new APIRequestUserBitStatus();
				userBitRequest.categoryId = 1;
				requests.Add(userBitRequest);
				requests.Add(new APIRequestItemList());
				APIAgent.Instance.Access<uUserStatus>(
					requests,
					new APIAccessBase.SuccessCallback<uUserStatus>(
						(res2) => {
							cbSuccessForItemList ();
						}),
					new APIAccessBase.ErrorCallback(
						(e2) => {
							cbErrorForItemList ();
						}));
			}
		});
	}

	private void cbErrorForShopExchange ()
	{
		LogHelper.Log ("Error Exchange");
	}

	private void cbSuccessForItemList ()
	{
		if( IsBack )
		{
			RsGUIManager.BackDialog(true);
		}
	}

	/// <summary>
	/// Unlike the success path, this backs out whether or not IsBack is set.
	/// </summary>
	private void cbErrorForItemList ()
	{
		RsGUIManager.BackDialog(true);
	}

	/// <summary>
	/// Opens a fixed red-to-blue crystal exchange using shop exchange 901, trading 1 of item 1 for
	/// 3 of item 2, with the current balances clamped at 0. Its close callback reruns SetView so
	/// the new balances are shown.
	/// </summary>
	private void OnClick_Crystal()
	{
		UIDialogBlackMarketExchange dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", false, x=>{SetView();});
		dialog.TitleName = "レッドクリスタルを交換する";
		dialog.UseItemName = "レッドクリスタル";
		dialog.GetItemName = "ブルークリスタル";
		dialog.ChangeLimitNum = 0;
		dialog.noteText = "※ブルークリスタルからレッドクリスタルへの交換はできません";
		dialog.shopExchangeId = 901;
		dialog.prizeReceiveFlg = 0; //QA画面用	交換物をもらえるタイミング(0:交換直後 1:交換後、次のホーム画面へ戻ったタイミングであげる)
		uUserStatusData userStatus = (masterDataManager.Instance.UserStatus == null) ? null : masterDataManager.Instance.UserStatus.playerInfo;
		dialog.UseItemBeforeTotalNum = Mathf.Max(0, userStatus.crystal);
		dialog.GetItemBeforeTotalNum = Mathf.Max(0, userStatus.crystalFree);
		dialog.UseItemNum = 1;
		dialog.GetItemNum = 3;
		dialog.useItemId = 1;
		dialog.getItemId = 2;
		dialog.type = UIDialogBlackMarketExchange.ExchangeType.CRYSTAL;
		dialog.callback = null;
		dialog.SetView();
	}
}
