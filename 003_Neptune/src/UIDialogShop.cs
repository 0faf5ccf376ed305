/*
 * Runs the in-app purchase shop dialog. Init sends a batched shop-list and first-action request,
 * then waits until m_Initialized is set. That flag is set only at the end of co_CreateShopList,
 * which is reached through cbSuccessForShopList, a second first-action request and
 * cbSuccessForFirstAction. The two first-action results decide whether the age prompt and the
 * first-purchase banner appear. Store prices arrive afterwards from NpPurchase into a dictionary
 * that every UIPartsShop row shares. ConnectStop on GuildBattleManager stays true from Init until
 * OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Miscellaneous;
using Neptune.Purchase;
using MiniJSON;
using System.Text.RegularExpressions;

using System.Linq;

public class UIDialogShop : UIDialog
{
	[SerializeField] private UICanvasWidgetBase		canvas;
	[SerializeField] private UICanvasWidgetBase		canvas2;
	[SerializeField] private UIScrollView			scrollView;
	[SerializeField] private UITable				tableListParent;
	[SerializeField] private UITable				tableListChild;
	[SerializeField] private UIWidget				Widget_firstBuy;
	[SerializeField] private GameObject				Go_Notes;
	[SerializeField] private UILabel				Label_Notes;

	public System.Action Callback;

	/// <summary>
	/// Display data for one store product: price is the store's price text, comment its
	/// description, and priceNum the digits of price read as an integer.
	/// </summary>
	public class ShopParts
	{
		public string price;
		public string comment;
		public int priceNum;
	}
	
	/// <summary>
	/// Every product row created by co_CreateShopList; the button and refresh handlers loop over
	/// this list.
	/// </summary>
	private List<UIPartsShop>		parts_list = new List<UIPartsShop>();
	private bool					m_Initialized = false;
	/// <summary>
	/// Copy of UserFirstAction.result taken right after the batched request; 0 makes
	/// cbSuccessForFirstAction open the first-time shop and age prompts.
	/// </summary>
	private int						m_FirstAgeInput = 0;
	/// <summary>
	/// Copy of UserFirstAction.result after the second request; 0 keeps the first-purchase banner
	/// and routes refreshes through the reward dialog in OnRefreashCo, which sets it to 1.
	/// </summary>
	private int						m_FirstBuy = 0;
	/// <summary>
	/// Set by OnReload and passed to BackDialog when the back button closes the dialog.
	/// </summary>
	private bool					bReload = false;

	protected override IEnumerator Init()
	{
		// Raised for the dialog's whole lifetime and lowered again in OnDestroy.
		RsSingleton<GuildBattleManager>.Instance.ConnectStop = true;

		m_Initialized = false;
		List<object> shop_ids = new List<object>();
		shop_ids.Add(2);

		// The connecting indicator is forced on and the loading dialog suppressed;
		// cbSuccessForFirstAction or either error handler restores both.
		APIAgent.Instance.ForceShowConnectingIndicator();
		APIAgent.Instance.ShowLoadingDialog = false;

		if (Label_Notes != null) {
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("SHOP_NOTICE");
			Label_Notes.text = message.Message;
		}
		
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		
		APIRequestShopList shop_list_api = new APIRequestShopList();
		shop_list_api.shopType = 1;
		shop_list_api.shopIdList = shop_ids;
		requestList.Add(shop_list_api);
		
		APIRequestUserFirstAction first_action = new APIRequestUserFirstAction();
		// actionType 7 is sent with the shop list; its result is read into m_FirstAgeInput in
		// cbSuccessForShopList.
		first_action.actionType = 7;
		requestList.Add(first_action);
		
		yield return APIAgent.Instance.Access<uShopList>(requestList,
		                                                                (res)=>
		                                                                {
			cbSuccessForShopList();
		},
		                                                                (err)=>
		                                                                {
			cbErrorForShopList();
		},
		                                                                false);
		
		// On request failure the dialog closes before m_Initialized is set.
		while(!m_Initialized)
		{
			yield return null;
		}
		
		canvas.CanvasIn();
		
		yield return null;
		
		canvas2.ClearTargetList(0);
		// The targets for canvas2 are those co_CreateShopList collected: the first-purchase
		// banner, if shown, and at most the first eight product rows.
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}

	protected override void OnReload()
	{
		bReload = true;
		base.OnReload();
	}

	private void cbSuccessForShopList()
	{
		LogHelper.Log("=======ショップ取得成功");

		// Captured before the next request is sent, because m_FirstBuy is later read from this
		// same UserFirstAction.result field.
		m_FirstAgeInput = masterDataManager.Instance.UserFirstAction.result;

		APIRequestUserFirstAction first_action = new APIRequestUserFirstAction();
		first_action.actionType = 6;
		APIAgent.Instance.Access<uUserFirstAction>(first_action,
			                                       (res) =>
			{
				cbSuccessForFirstAction();
			},
			                                       (err) =>
			{
				cbErrorForFirstAction();
			}
		                                          );
	}
	
	private void cbSuccessForFirstAction()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();

		m_FirstBuy = masterDataManager.Instance.UserFirstAction.result;

		// The first-time dialog opens without blocking; CreateShopList still runs straight away,
		// and the age confirmation follows when that dialog's callback fires.
		if(m_FirstAgeInput == 0)
		{
			UIDialogShopAtFirst dialog = RsGUIManager.ReqDialog<UIDialogShopAtFirst>
			("Others/UIDialogShopAtFirst", false, (int x)=>
			 {
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
				OnFinishShopAtFirst();
			});
		}
	
		CreateShopList();
	}

	private void OnFinishShopAtFirst()
	{
		UIDialogAgeConfirm dialog = RsGUIManager.ReqDialog<UIDialogAgeConfirm>
		("Others/UIDialogAgeConfirm", true);

		// Confirming invokes Callback; cancelling closes the shop through the base back-button
		// handler, without the bReload flag.
		dialog.Boot(()=>
		{
			OnFinishConfirmFinish();
		},
		()=>{
			OnFinishConfirmCancel();
		});

		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
	}

	private void OnFinishConfirmCancel()
	{
		base.OnClick_BackButton();
	}

	private void OnFinishConfirmFinish()
	{
		if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// Widgets passed to canvas2 for its in-animation; rebuilt on each co_CreateShopList run.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	private void CreateShopList()
	{
		RsUtil.StartCoroutineSafe(this, co_CreateShopList());
	}

	private IEnumerator co_CreateShopList()
	{
		LogHelper.Log("FirstAction : CreateShopList : 1");

		m_targetList.Clear();
		
		if (m_FirstBuy != 0)
		{
			LogHelper.Log("FirstAction : CreateShopList : 2");

			// Each child is detached before Destroy because Unity destroys objects only at the end
			// of the frame, and the later Reposition would otherwise still lay them out.
			foreach(Transform tr in tableListParent.GetChildList())
			{
				tr.parent = transform.parent.parent;
				Destroy(tr.gameObject);
			}
			
			if(Widget_firstBuy!=null)
				Widget_firstBuy.gameObject.SetActive(false); 
		}
		else if(Widget_firstBuy!=null)
		{
			// When the first purchase is still pending, the banner is moved into the parent table
			// so it is laid out above the product list.
			RsUtil.Attach(Widget_firstBuy.gameObject, tableListParent.gameObject);
			UIWidget targetWidget = Widget_firstBuy.GetComponent<UIWidget>();
			if (targetWidget != null)
			{
				m_targetList.Add(targetWidget);
			}
		}
		
		yield return null;
		uShopListData _data = masterDataManager.Instance.GetShopListDataPurchase();
		LogHelper.Log("ListCount = " + _data.productList.Count);
		
		var bonus_priority = 0;
		
		for(int i = 0; i < _data.productList.Count; i++)
		{
			UIPartsShop parts = RsGUIManager.CreateUI<UIPartsShop>("Others/UIPartsShop", tableListChild.gameObject);
			parts.Boot(OnRefreash, OnDisableAllButton);
			// Reads acquireList[0], so every product needs at least one acquire entry; a positive
			// displayData2 gives the row the next bonus rank.
			if (_data.productList [i].acquireList [0].displayData2 > 0)
			{
				// Ranks count only bonus products in list order; displayData2 values 0, 3, 0, 5
				// give BonusPriority 0, 1, 0, 2.
				bonus_priority++;
				parts.BonusPriority = bonus_priority;
			}
			else
			{
				parts.BonusPriority = 0;
			}

			parts.Product = _data.productList[i];
			
			parts_list.Add(parts);
			// Only the first eight rows join the canvas animation targets.
			if (i < 8)
			{
				m_targetList.Add(parts.GetComponent<UIWidget>());
			}
		}
		
		tableListChild.Reposition();
		RsUtil.Attach(tableListChild.gameObject, tableListParent.gameObject);

		string[] product_id_list = new string[_data.productList.Count];
		for (int i = 0; i < _data.productList.Count; i++)
		{
			product_id_list[i] = _data.productList[i].productId;
		}
		// The loading dialog shown next stays up until NpPurchase calls requestProductSuccess or
		// requestProductFailed, both of which hide it.
		NpSingleton<NpPurchase>.Instance.RequestProducts(product_id_list, requestProductSuccess, requestProductFailed);
		UIDialogLoadingConnect.ShowDialog(true);

		if (Go_Notes != null)
		{
			RsUtil.Attach(Go_Notes, tableListParent.gameObject);
		}

		// スクロールしないので無駄な空白を作る
		UIWidget w = NGUITools.AddWidget<UIWidget>(tableListParent.gameObject);
		w.width = 600;
		w.height = 80;
		
		// One frame passes after the spacer is added before Reposition, and another before
		// ResetPosition, so the scroll view is reset against the final table layout.
		yield return null;
		
		tableListParent.Reposition();
		
		yield return null;
		
		scrollView.ResetPosition();
		// Releases the wait loop in Init, which then plays the canvas animations.
		m_Initialized = true;
	}

	/// <summary>
	/// Given to every row through Boot, so one row can lock every row's button.
	/// </summary>
	private void OnDisableAllButton()
	{
		foreach(UIPartsShop parts in parts_list)
		{
			parts.SetButton(false);
		}
	}
	
	private void OnRefreash()
	{
		// Once the first purchase is done, a refresh re-enables all buttons immediately; otherwise
		// OnRefreashCo shows the reward dialog first.
		if (m_FirstBuy != 0)
		{
			foreach(UIPartsShop parts in parts_list)
			{
				parts.SetButton(true);
			}
		}

		RsUtil.StartCoroutineSafe(this, OnRefreashCo());
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		tableListParent = null;

		RsSingleton<GuildBattleManager>.Instance.ConnectStop = false;
	}

	private IEnumerator OnRefreashCo()
	{
		yield return null;

		yield return null;

		yield return null;

		// While m_FirstBuy is 0, the dialog opens after three frames; its close callback hides the
		// banner, re-lays the table, re-enables the buttons and sets m_FirstBuy to 1, so later
		// refreshes take the direct path.
		if (m_FirstBuy == 0)
		{
			UIDialogJobGet dialog = RsGUIManager.ReqDialogWithTag<UIDialogJobGet>("UIDialogJobGet", true, null, UIScreen.Tag.Barrier);
			dialog.Boot(15, 0, false, false, ()=>
			{
				if(Widget_firstBuy!=null)
					Widget_firstBuy.gameObject.SetActive(false); 

				if(tableListParent!=null)
					tableListParent.Reposition();

				foreach(UIPartsShop parts in parts_list)
				{
					parts.SetButton(true);
				}

				m_FirstBuy = 1;
			}, true);
		}
	}

	private Dictionary<string, ShopParts> shopData = new Dictionary<string, ShopParts>();

	private void requestProductSuccess(string result)
	{
		if(result == null) return;

		var json = Json.Deserialize(result) as IList;

		foreach(IDictionary item in json)
		{
			ShopParts shopParts = new ShopParts();
			shopParts.price = (string)item ["price"];
			shopParts.comment = (string)item ["description"];

			// Every non-digit character is stripped before parsing: "¥1,200" becomes "1200", which
			// gives 1200; "$1.99" becomes "199".
			string price = Regex.Replace((string)item ["price"], @"[^\d]", String.Empty);
			shopParts.priceNum = Convert.ToInt32(price);
			
			// Keyed by sku, so a repeated sku overwrites the earlier entry; every row receives the
			// same dictionary instance.
			shopData[(string)item["sku"]] = shopParts;
		}

		foreach(UIPartsShop parts in parts_list)
		{
			parts.shopData = shopData;
			parts.UpdateList();
		}
		UIDialogLoadingConnect.HideDialog(true);
	}
	
	private void requestProductFailed(string result)
	{
		UIDialogLoadingConnect.HideDialog(true);
	}
	
	private void requestProduct2Success( APIResponseRemoteMaster_ShopAumarketPurchasePriceM res )
	{
		if(res == null) return;
		if(res.masterData == null) return;
		if(		res.masterData.shopAumarketPurchasePriceM == null )	return;

		foreach( ShopAumarketPurchasePriceData item in res.masterData.shopAumarketPurchasePriceM )
		{
			ShopParts shopParts = new ShopParts();
			// The "#,0" format adds thousands separators, so a displayPrice of 1200 shows as
			// "¥1,200".
			shopParts.price = "¥" +  item.displayPrice.ToString("#,0");
			shopParts.priceNum = item.displayPrice;
			
			shopData[item.productId] = shopParts;
		}

		foreach(UIPartsShop parts in parts_list)
		{
			parts.shopData = shopData;
			parts.UpdateList();
		}
		UIDialogLoadingConnect.HideDialog(true);
	}
	
	private void requestProduct2Failed( APIError err )
	{
		UIDialogLoadingConnect.HideDialog(true);
	}
	
	private void cbErrorForShopList()
	{
		LogHelper.Log("=======ショップ取得失敗");
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		// Calls the base handler directly, so this close skips the BackDialog call with bReload in
		// the override below.
		base.OnClick_BackButton();
	}

	private void cbErrorForFirstAction()
	{
		LogHelper.Log("=======初回行動判定取得失敗");
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		base.OnClick_BackButton();
	}

	public override void OnClick_BackButton()
	{
		// Goes back through the GUI manager with the reload flag that OnReload may have set.
		RsGUIManager.BackDialog(true, bReload);
	}

	private void OnClick_NoticeButton()
	{
		UIDialogWebView.ShowDialog("お知らせ", "information/InformationList/?category=1&displayPlaceBit=4&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER, false);
	}

	private void OnClick_FirstBuy()
	{
		UIDialogWebView.ShowDialog("初回購入特典", "simpleView/Index?page=CampaignJobDetail&avatarId=29&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
	}

	private void OnClick_WebViewCrystal()
	{
		OnClick_NoticeButton();
	}

	private void OnClick_WebViewRiyou()
	{
		UIDialogWebView.ShowDialog("利用規約", "help/HelpView/?helpId=14&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
	}

	private void OnClick_WebViewTokutei()
	{
		UIDialogWebView.ShowDialog("特定商取引法に基づく表記", "help/HelpView/?helpId=16&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
	}

	private void OnClick_WebViewShiken()
	{
		UIDialogWebView.ShowDialog("資金決済法に基づく表記", "help/HelpView/?helpId=17&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
	}
}
