/*
 * Shows one shop product (name, quantity, icon and a yen price looked up by tier) and drives its
 * purchase. A buy click first retries any pending store transaction through NpPurchase. If that
 * reports success, it asks the server for the age check and price limit, shows a Yes/No
 * confirmation, runs the store purchase, then registers the receipt along with a user-status
 * refresh. After that it reports revenue to Adjust, finishes the transaction through
 * NpPurchase.SuccessPurchase and opens a dialog comparing crystals before and after. Product must
 * be set before any click, and every failure ends in ErrorMessageDialog, which turns a numeric
 * status string into a message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.adjust.sdk;
using Neptune.Purchase;
using UnityEngine;

public class UIPartsShop : MonoBehaviour
{
	/// <summary>
	/// Set only through Product; SetView reads acquireList[0], so the list needs at least one
	/// entry, and productId feeds every server and store request.
	/// </summary>
	private uShopListProductList product;

	[SerializeField]
	private UILabel productNameLabel;

	[SerializeField]
	private UITable Table_Crystal;

	[SerializeField]
	private UILabel productNumLabel;

	[SerializeField]
	private GameObject productNumPlusGlow;

	[SerializeField]
	private UILabel productNumPlusLabel;

	[SerializeField]
	private UILabel productNumPlusLabel_Glow;

	[SerializeField]
	private UILabel productPriceNum;

	[SerializeField]
	private UITexture crystalTexture;

	[SerializeField]
	private UIButtonTween button;

	[SerializeField]
	private UICompositeToggle Toggle_Bonus;

	/// <summary>
	/// Keyed by productId; UpdateList uses it to override the price shown for this product.
	/// </summary>
	public Dictionary<string, UIDialogShop.ShopParts> shopData;

	/// <summary>
	/// Copied into Toggle_Bonus.indexValue by SetView, so assign it before Product to have it take
	/// effect.
	/// </summary>
	public int BonusPriority;

	private int beforeRedCrystalNum;

	/// <summary>
	/// Starts as the master price from SetView and may be replaced by UpdateList with the shopData
	/// price.
	/// </summary>
	private int price;

	/// <summary>
	/// Keeps the master-list price even after UpdateList runs; this is the amount reported to
	/// Adjust.
	/// </summary>
	private int priceInSellevikDb;

	private Action callbackUpdate;

	private Action callbackCancelAllButton;

	/// <summary>
	/// Crystal count read just before the store purchase starts, shown as the "before" value once
	/// the purchase succeeds.
	/// </summary>
	private int beforeNum;

	/// <summary>
	/// True when success arrived through purchaseSuccessRetry (a pending transaction), false for a
	/// fresh purchase; passed on to the post-purchase dialog.
	/// </summary>
	private bool IsRetryTransaction;

	/// <summary>
	/// Adjust event token used for the revenue event in cbSuccessForShopExchange.
	/// </summary>
	private string revenueToken = "YOUR_ADJUST_EVENT_TOKEN";

	/// <summary>
	/// Passed as the currency argument of setRevenue.
	/// </summary>
	private string country = "JPY";

	/// <summary>
	/// When non-empty, the BGM is reinitialised and cross-faded to this name over 3 seconds on
	/// purchase success.
	/// </summary>
	private string m_bgmName = string.Empty;

	/// <summary>
	/// Assigning a product immediately rebuilds every label through SetView.
	/// </summary>
	public uShopListProductList Product
	{
		set
		{
			product = value;
			SetView();
		}
	}

	/// <summary>
	/// callbackCancelAllButton runs on success before the result dialog opens; callbackUpdate is
	/// handed to that dialog as its callback.
	/// </summary>
	public void Boot(Action callbackUpdate, Action callbackCancelAllButton)
	{
		this.callbackUpdate = callbackUpdate;
		this.callbackCancelAllButton = callbackCancelAllButton;
	}

	public void SetButton(bool isEnable)
	{
		// Unity's overloaded == makes a destroyed component compare equal to null, so late calls
		// after destruction do nothing.
		if (!(this == null) && !(button == null))
		{
			UISupporter.SetEnableButtonTween(button, isEnable);
		}
	}

	private void SetView()
	{
		string productTitle = null;
		string arg = null;
		string text = null;
		// Only the first acquired asset drives the name, count and icon.
		uShopListAssetData uShopListAssetData = product.acquireList[0];
		string rewardName = AssetSupport.GetRewardName((masterDataManager.eAssetCategory)product.acquireList[0].assetCategoryId, product.acquireList[0].assetValue);
		productTitle = rewardName;
		// For example, an assetNum of 50 gives "50個".
		arg = uShopListAssetData.assetNum + "個";
		AssetSupport.LoadAsync(crystalTexture, (masterDataManager.eAssetCategory)uShopListAssetData.assetCategoryId, uShopListAssetData.assetValue, delegate(Texture2D x)
		{
			crystalTexture.mainTexture = x;
		}, null);
		if (Toggle_Bonus != null)
		{
			Toggle_Bonus.indexValue = BonusPriority;
		}
		string text2 = null;
		ShopPurchaseData shopPurchaseData;
		int tier = product.tier;
		// The tier must exist in MasterShopPurchaseList, since Price is read from the match
		// without a check.
		shopPurchaseData = masterDataManager.Instance.MasterShopPurchaseList.Find((ShopPurchaseData x) => x.Tier == tier);
		// The format adds group separators, so 12000 becomes "¥12,000".
		text2 = "¥" + string.Format("{0:#,0}", shopPurchaseData.Price);
		price = shopPurchaseData.Price;
		priceInSellevikDb = shopPurchaseData.Price;
		productNameLabel.text = productTitle;
		productNumLabel.text = arg;
		if (productNumPlusGlow != null)
		{
			productNumPlusGlow.SetActive(false);
		}
		Table_Crystal.Reposition();
		productPriceNum.text = text2;
	}

	public void UpdateList()
	{
		// Only the shown price and price change here; priceInSellevikDb keeps the master value.
		if (shopData != null && shopData.ContainsKey(product.productId))
		{
			price = shopData[product.productId].priceNum;
			productPriceNum.text = shopData[product.productId].price;
		}
	}

	private void Onclick_BuyButton()
	{
		LogHelper.LogWarning("Onclick_BuyButton");
		// Ignore-hide stays on through the whole chain; within this class only
		// transactionEndFailedAction turns it back off.
		UIDialogLoadingConnect.SetIgnoreHide(true);
		RetryTransaction();
	}

	private void RetryTransaction()
	{
		LogHelper.LogWarning("RetryTransaction");
		// Only a true result continues to the age check. False hides the loading dialog, and the
		// click ends there.
		NpSingleton<NpPurchase>.Instance.RetryTransaction(purchaseSuccessRetry, retryRequestFinishAction);
	}

	private void retryRequestFinishAction(bool result)
	{
		LogHelper.LogWarning("retryRequestFinishAction(" + result + ")");
		if (result)
		{
			CheckAgeLimitation();
		}
		else
		{
			UIDialogLoadingConnect.HideDialog(_force: true);
		}
	}

	private void CheckAgeLimitation()
	{
		LogHelper.LogWarning("RegisterAge : UIPartsShop : CheckAgeLimitation");
		// One batched call checks age rules for this product, fetches the spending limit and
		// refreshes user status; the success path reads the results from masterDataManager.
		List<APIRequestBase> list = new List<APIRequestBase>();
		APIRequestCheckAgeLogic aPIRequestCheckAgeLogic = new APIRequestCheckAgeLogic();
		aPIRequestCheckAgeLogic.productId = product.productId;
		list.Add(aPIRequestCheckAgeLogic);
		APIRequestShopLimitPrice item = new APIRequestShopLimitPrice();
		list.Add(item);
		list.AddRange(APIAgent.Instance.GetUserStatusRequestList());
		APIAgent.Instance.Access<uCheckAgeLogic>(list, delegate
		{
			AgeLimitationCheckEndSuccessAction();
		}, delegate(APIError e)
		{
			transactionEndFailedAction(e.errorMessage);
		});
	}

	private void AgeLimitationCheckEndSuccessAction()
	{
		// Only "1" allows the purchase; any other number opens the limit dialog, and a non-numeric
		// value makes int.Parse throw.
		int num = int.Parse(masterDataManager.Instance.CheckAgeLogic.purchaseEnabled);
		int limitPrice = masterDataManager.Instance.LimitPrice.limitPrice;
		if (num == 1)
		{
			LogHelper.LogWarning("RegisterAge : UIPartsShop : 購入可能な場合");
			OpenConfirmWindow();
			return;
		}
		LogHelper.LogWarning("RegisterAge : UIPartsShop : 購入不可な場合");
		UIDialogLoadingConnect.SetForceHide();
		UIDialogShopAccountingOver uIDialogShopAccountingOver = RsGUIManager.ReqDialog<UIDialogShopAccountingOver>("Others/UIDialogShopAccountingOver");
		string birthDay = masterDataManager.Instance.UserStatus.playerInfo.birthDay;
		LogHelper.Log("FirstAction : birthDay : " + birthDay);
		// Year comes from characters 0–3 and month from 5–6, so "2001-04-15" gives 2001 and 4.
		uIDialogShopAccountingOver.year = int.Parse(birthDay.Substring(0, 4));
		uIDialogShopAccountingOver.month = int.Parse(birthDay.Substring(5, 2));
		uIDialogShopAccountingOver.limitPrice = limitPrice;
	}

	private void OpenConfirmWindow()
	{
		LogHelper.LogWarning("RegisterAge : UIPartsShop : OpenConfirmWindow");
		// The [ff7f00]…[-] markup colours the product title in the label.
		string text = "[ff7f00]" + product.productTitle + "[-]を\n購入しますか？";
		UIDialogLoadingConnect.SetForceHide();
		UIDialogMsg uIDialogMsg = UIDialogMsg.ShowDialog(string.Empty, text, UIDialog.CommandType.YesNo, delegate(int x)
		{
			// Only 1 (the Yes button) continues; any other choice ends the flow with nothing else
			// called.
			if (x == 1)
			{
				PurchaseItem();
			}
		});
		uIDialogMsg.SetButtons("購入する", "キャンセル");
	}

	private void PurchaseItem()
	{
		// The loading dialog is shown again because OpenConfirmWindow force-hid it.
		UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f);
		UIDialogLoadingConnect.SetIgnoreHide(true);
		LogHelper.LogWarning("RegisterAge : UIPartsShop : PurchaseItem");
		RsUtil.StartCoroutineSafe(this, cbPurchaseItem());
	}

	private IEnumerator cbPurchaseItem()
	{
		// Waits one frame, so the store purchase starts after the confirm callback has returned.
		yield return null;
		// Read before Purchase so the result dialog can show the difference.
		beforeNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f);
		NpSingleton<NpPurchase>.Instance.Purchase(product.productId, true, purchaseSuccess, purchaseFailed);
		LogHelper.Log("product.productId :" + product.productId);
	}

	private void purchaseSuccessRetry(NpPurchaseReceiptData ret)
	{
		IsRetryTransaction = true;
		__purchaseSuccess(ret);
	}

	private void purchaseSuccess(NpPurchaseReceiptData ret)
	{
		IsRetryTransaction = false;
		__purchaseSuccess(ret);
	}

	/// <summary>
	/// The server must accept the receipt before anything is reported or finished; a request error
	/// goes to cbErrorForShopExchange, which shows the generic failure message.
	/// </summary>
	private void __purchaseSuccess(NpPurchaseReceiptData ret)
	{
		LogHelper.LogWarning("RegisterAge : UIPartsShop : purchaseSuccess");
		LogHelper.LogWarning($"purchaseSuccess ProductId: {ret.ProductId}");
		if (m_bgmName != string.Empty)
		{
			SoundManager.InitBgm();
			SoundManager.BgmCrossFade(m_bgmName, 3f);
		}
		List<APIRequestBase> list = new List<APIRequestBase>();
		APIRequestShopPurchase aPIRequestShopPurchase = new APIRequestShopPurchase();
		aPIRequestShopPurchase.SetPurchaseData(ret);
		list.Add(aPIRequestShopPurchase);
		list.AddRange(APIAgent.Instance.GetUserStatusRequestList());
		APIAgent.Instance.Access<APIResponseBase>(list, delegate
		{
			UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f);
			cbSuccessForShopExchange();
		}, delegate
		{
			cbErrorForShopExchange();
		});
	}

	private void purchaseFailed(string ret)
	{
		LogHelper.LogWarning("RegisterAge : UIPartsShop : purchaseFailed");
		LogHelper.Log("purchaseFailed " + ret);
		UIDialogLoadingConnect.HideDialog(_force: true);
		ErrorMessageDialog(ret);
	}

	private void cbSuccessForShopExchange()
	{
		// Revenue uses priceInSellevikDb, so an UpdateList override does not change the reported
		// amount.
		AdjustEvent adjustEvent = new AdjustEvent(revenueToken);
		adjustEvent.setRevenue(priceInSellevikDb, country);
		Adjust.trackEvent(adjustEvent);
		// A failure string from SuccessPurchase goes through transactionEndFailedAction, which
		// parses it as an integer status.
		NpSingleton<NpPurchase>.Instance.SuccessPurchase(delegate
		{
			transactionEndSuccessAction();
		}, delegate(string ret)
		{
			transactionEndFailedAction(ret);
		});
	}

	private void transactionEndFailedAction(string ret)
	{
		LogHelper.LogWarning("RegisterAge : UIPartsShop : purchaseFailed");
		// Clearing ignore-hide lets the forced hide that follows actually close the loading
		// dialog.
		UIDialogLoadingConnect.SetIgnoreHide(false);
		UIDialogLoadingConnect.HideDialog(_force: true);
		LogHelper.Log("transactionEndFailedAction " + ret);
		ErrorMessageDialog(ret);
	}

	private void transactionEndSuccessAction()
	{
		cbSuccessForUserStatus();
	}

	private void cbSuccessForUserStatus()
	{
		masterDataManager.Instance.IsChangedFaceHeader = true;
		if (callbackCancelAllButton != null)
		{
			callbackCancelAllButton();
		}
		UIDialogShopAfterPurchaseConfirm uIDialogShopAfterPurchaseConfirm = RsGUIManager.ReqDialog<UIDialogShopAfterPurchaseConfirm>("Others/UIDialogShopAfterPurchaseConfirm");
		uIDialogShopAfterPurchaseConfirm.IsRetryTransaction = IsRetryTransaction;
		uIDialogShopAfterPurchaseConfirm.itemTitle = product.productTitle;
		uIDialogShopAfterPurchaseConfirm.beforeNum = beforeNum;
		// Read after the batched user-status refresh, so it reflects the crystals just bought.
		uIDialogShopAfterPurchaseConfirm.afterNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		uIDialogShopAfterPurchaseConfirm.callback = callbackUpdate;
		uIDialogShopAfterPurchaseConfirm.SetView();
		// Disables this product's button once the result dialog is up.
		SetButton(isEnable: false);
		UIDialogLoadingConnect.SetForceHide();
	}

	private void cbErrorForShopExchange()
	{
		ErrorMessageDialog("0");
	}

	private void ErrorMessageDialog(string stat)
	{
		// stat must be an integer string; 402 and 405 get their own messages, and everything else
		// (400, 401, the "0" from a server error) gets the generic failure text.
		switch (int.Parse(stat))
		{
		case 402:
			UIDialogMsg.ShowDialog(string.Empty, "購入はキャンセルされました");
			break;
		case 405:
			UIDialogMsg.ShowDialog(string.Empty, "未完了の処理が残っています");
			break;
		case 400:
		case 401:
		default:
			UIDialogMsg.ShowDialog(string.Empty, "購入に失敗しました");
			break;
		}
	}
}
