/*
 * Builds and runs the black market exchange list dialog. Init and OnReload clear the table,
 * rebuild one row per product from the exchange data held on the UISupporter singleton, refresh
 * the user summary, and hand the new rows to canvas2 for its animation. Each row's callback starts
 * co_ReloadItemList, which fetches the shop data again, stores it on UISupporter and rebuilds the
 * same way. OnUpdate keeps the scroll panel hidden until every row reports its texture loaded,
 * then fades it in. The back button fades the main canvas out before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogBlackMarketMarket : UIDialog {
	[SerializeField] private UICanvasWidgetBase canvas;
	/// <summary>
	/// Animates only the exchange rows: its target list is cleared and refilled from m_targetList
	/// on each rebuild, and it is faded in only when that list has entries.
	/// </summary>
	[SerializeField] private UICanvasWidgetBase canvas2;
	[SerializeField] private UITable		tableListParent = null;
	[SerializeField] private GameObject Footer;
	[SerializeField] private UIPanel panelScroll = null;			// スクロールパネル
	[SerializeField] private UIViewUserSummary viewUserSummary = null;
	[SerializeField] private	GameObject		DUMMYDATA = null;
	private UIPartsPocoSystem pocoSys;
	/// <summary>
	/// Rows created by CreateExchangeList; OnUpdate reads textureLoadEnd on every entry before it
	/// reveals the scroll panel.
	/// </summary>
	private List<UIPartsExchangeItem> partslist = new List<UIPartsExchangeItem>();
	/// <summary>
	/// Widgets of the rows from the latest build; CreateExchangeList clears this list first, so it
	/// holds only the current rows.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();
	/// <summary>
	/// Set once CreateExchangeList has finished building; OnUpdate does nothing while this is
	/// false.
	/// </summary>
	private bool		m_Inited = false;
	
	/// <summary>
	/// Adds the footer parts and waits a frame before the canvas and list work. It then waits
	/// another frame before filling canvas2, so canvas2 receives only the rows built here.
	/// </summary>
	protected override IEnumerator Init()
	{
		pocoSys = UIPartsPocoSystem.Create( Footer, true );
		
		UIPartsCommonBack commonBack = UIPartsCommonBack.Create( Footer, false );
		commonBack.ForceSetButtonFunc( base.OnClick_BackButton , 23 );
		
		yield return null;
		
		canvas.CanvasIn();
		
		m_Inited = false;
		
		AccessShopList();
		//	自分のユーザー情報を座標に合わせて更新
		UpdateUserStatus();

		yield return null;
		
		canvas2.ClearTargetList(0, true);
		// With no rows, canvas2 is given no targets and is never brought in.
		if(null != m_targetList && 0 < m_targetList.Count)
		{
			canvas2.AddTargetList(0, m_targetList, null, null);
			canvas2.CanvasIn();
		}
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	/// <summary>
	/// The main canvas fade runs to completion before the rows' fade starts.
	/// </summary>
	private IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		if (null != m_targetList && 0 < m_targetList.Count)
		{
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
	}

	/// <summary>
	/// Rebuilds from the exchange data already stored on UISupporter and sends no shop request of
	/// its own.
	/// </summary>
	protected override void OnReload()
	{
		AccessShopList();
		m_Inited = false;
		
		//	自分のユーザー情報を座標に合わせて更新
		UpdateUserStatus();
		
		canvas2.ClearTargetList(0, true);
		if(null != m_targetList && 0 < m_targetList.Count)
		{
			canvas2.AddTargetList(0, m_targetList, null, null);
			canvas2.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
		
		base.OnReload();
	}

	/// <summary>
	/// Set as the Callback of every row, so any row can restart the full reload.
	/// </summary>
	private void cb_ReloadItemList()
	{
		RsUtil.StartCoroutineSafe(this, co_ReloadItemList());
	}

	/// <summary>
	/// Rows fade out first when there are any, then all four requests go out in one call, and the
	/// list is rebuilt only after that call returns.
	/// </summary>
	private IEnumerator co_ReloadItemList()
	{
		if(null != m_targetList && 0 < m_targetList.Count)
		{
			yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeOut(false, false));
		}
		
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		List<object> shop_ids = new List<object>();
		shop_ids.Add(6);
		shop_ids.Add(9);
		shop_ids.Add(12);
		requestList.Add(
			new APIRequestShopList() {
				shopType = 2,
				shopIdList = shop_ids
			}
		);
		requestList.Add(new APIRequestUserStatus());
		requestList.Add(new APIRequestUserBitStatus() {
			categoryId = 1
		});
		requestList.Add(new APIRequestItemList());
		
		// On success, each stored entry is the first exchange whose shopId matches; List.Find
		// gives null when none matches. The error handler does nothing, so the rebuild that
		// follows uses whatever UISupporter already held.
		yield return APIAgent.Instance.AccessHidden<uShopList>(requestList, (uShopList res) => {
			RsSingleton<UISupporter>.Instance.BlackMarketItem = res.exchange.Find(x => x.shopId == 6);
			RsSingleton<UISupporter>.Instance.BlackMarketSet = res.exchange.Find(x => x.shopId == 9);
			RsSingleton<UISupporter>.Instance.BlackMarketTicket = res.exchange.Find(x => x.shopId == 12);
		}, (APIError e) => {
		});
		
		
		AccessShopList();
		m_Inited = false;
		
		//	自分のユーザー情報を座標に合わせて更新
		UpdateUserStatus();
		
		canvas2.ClearTargetList(0, true);
		if(null != m_targetList && 0 < m_targetList.Count)
		{
			canvas2.AddTargetList(0, m_targetList, null, null);
			canvas2.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
		
		yield break;
	}

	private void AccessShopList()
	{
		GameObject parent = gameObject;
		foreach( Transform tf in tableListParent.GetChildList() )
		{
			// Destroy only takes effect at the end of the frame, so each child is moved out of the
			// table first; otherwise the Reposition in CreateExchangeList would still lay out the
			// dying rows.
			tf.parent = parent.transform;
			GameObject.Destroy( tf.gameObject );
		}
		CreateExchangeList();
	}
	
	void CreateExchangeList()
	{
		// Only the BlackMarketSet entry is listed; the other two stored entries are not read here.
		uShopListData shopData = RsSingleton<UISupporter>.Instance.BlackMarketSet;
		
		LogHelper.Log("ListCount = "+shopData.productList.Count);
		
		int loaded_count = 0;
		m_targetList.Clear();
		for (int i = 0; i < shopData.productList.Count; i++)
		{
			int idx = i;
			// A product with nothing in acquireList gets no row, because its category is read from
			// acquireList[0] below.
			if(shopData.productList[idx].acquireList.Count == 0)
			{
				continue;
			}
			//上限まで交換済みならスキップ
			if(shopData.productList[idx].exchangeCnt == shopData.productList[idx].exchangeLimit)
			{
				if(shopData.productList[idx].resetStatus == 0)
				{
					continue;
				}
			}

			//	表示順制御
			masterDataManager.eAssetCategory AssetCategory = (masterDataManager.eAssetCategory)shopData.productList[idx].acquireList[0].assetCategoryId;

			// Categories not named in a case fall through the switch and get no row.
			switch(AssetCategory)
			{
			case masterDataManager.eAssetCategory.JOB:
			case masterDataManager.eAssetCategory.AVATAR:
				UIPartsExchangeItem instance = null;
				instance = RsGUIManager.CreateUI<UIPartsExchangeItem>("UIPartsExchangeItem", tableListParent.gameObject);
				instance.Product = shopData.productList[idx];
				instance.NeedType = UIPartsExchangeItem.ExchangeNeedType.CRYSTAL;
				instance.Callback = () => cb_ReloadItemList();
				instance.SetView();
				partslist.Add(instance);
				m_targetList.Add(instance.GetComponent<UIWidget>());

				loaded_count++;
				// loaded_count counts only the rows created; m_Inited is also set once the loop
				// ends, so skipped products do not hold it back.
				if(loaded_count >= shopData.productList.Count && !m_Inited)
				{
					m_Inited = true;
				}
			break;
			case masterDataManager.eAssetCategory.CARD:
			case masterDataManager.eAssetCategory.ITEM:
			case masterDataManager.eAssetCategory.ABILITY:
			case masterDataManager.eAssetCategory.CHAT_STAMP:
			case masterDataManager.eAssetCategory.DECK_COST:
				instance = RsGUIManager.CreateUI<UIPartsExchangeItem>("UIPartsExchangeItem", tableListParent.gameObject);
				instance.Product = shopData.productList[idx];
				// Unlike the JOB and AVATAR rows, these rows are marked IsSet; both kinds use the
				// CRYSTAL need type.
				instance.IsSet = true;
				instance.NeedType = UIPartsExchangeItem.ExchangeNeedType.CRYSTAL;
				instance.Callback = () => cb_ReloadItemList();
				instance.SetView();
				partslist.Add(instance);
				m_targetList.Add(instance.GetComponent<UIWidget>());

				loaded_count++;
				if(loaded_count >= shopData.productList.Count && !m_Inited)
				{
					m_Inited = true;
				}
			break;
			}
		}
		
		if(!m_Inited)
		{
			m_Inited = true;
		}
		
		// Adds an empty 600 by 150 widget to the table after the rows, so Reposition lays it out
		// with them.
		UIWidget scroll_limit = NGUITools.AddWidget<UIWidget>(tableListParent.gameObject, 0);
		scroll_limit.width = 600;
		scroll_limit.height = 150;
		
		tableListParent.Reposition();
	}

	/// <summary>
	/// Once the list is built and every row's texture has loaded, alpha rises by 0.1 per frame, so
	/// a panel starting at 0 is fully shown after about ten frames.
	/// </summary>
	protected override void OnUpdate()
	{
		// スクロールパネルはすべてのテクスチャーが読み込み終わるまで見せない
		if(m_Inited)
		{
			bool all_loaded = true;
			foreach(UIPartsExchangeItem i in partslist)
			{
				if(!i.textureLoadEnd)
				{
					all_loaded = false;
					break;
				}
			}
			if(all_loaded && panelScroll.alpha < 1.0f)
			{
				panelScroll.alpha += 0.1f;
				// Float steps can overshoot, for example 0.95 plus 0.1, so the value is clamped
				// back to 1.
				if(panelScroll.alpha > 1.0f)
				{
					panelScroll.alpha = 1.0f;
				}
			}
		}
	}

	/// <summary>
	/// Only asks for a fresh user status and marks the summary changed on success; a failure is
	/// just logged, and nothing is requested when no summary view is set.
	/// </summary>
	private void UpdateUserStatus()
	{
		// 右肩表示を初期化(ポイント再取得)
		if ( viewUserSummary )
		{
			APIAgent.Instance.AccessUserStatusOnly(
				(uUserStatus res) => {
					viewUserSummary.changed = true;
				},
				(APIError e) => {
					LogHelper.Log("ユーザーステータス更新失敗");
				}
				,false
			);
		}
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, co_HideCanvasAnim());
	}

	/// <summary>
	/// The back action runs only after the main canvas fade and one more frame.
	/// </summary>
	private IEnumerator co_HideCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		yield return null;
		base.OnClick_BackButton();
	}

	//券交換履歴
	public void OnClick_HistoryButton()
	{
		UIDialogBlackMarketHistory dlg = RsGUIManager.ReqDialog<UIDialogBlackMarketHistory>
		("BlackMarket/UIDialogBlackMarketHistory");
		dlg.m_Type = UIDialogBlackMarketHistory.eBlackMarketHistoryType.ARMOR;
	}

	//ヘルプ
	void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog("マーケットについて","help/HelpView/?helpId=10&isWebViewLaunch=1&id=section12",UIDialog.CommandType.OK);
	}
	
	void OnClick_ExchangeArmar()
	{
		UIDialogBlackMarketArmorExchange exchangeDlg = RsGUIManager.ReqDialog<UIDialogBlackMarketArmorExchange>
			("BlackMarket/UIDialogBlackMarketArmorExchange");
		
		// The exchange dialog opens with the STAR5 rarity preset.
		exchangeDlg.TargetRare = CardData.eCardRare.STAR5;
	}
	
	void OnClick_Shop()
	{
		RsGUIManager.ReqDialog("Others/UIDialogShop");
	}
}
