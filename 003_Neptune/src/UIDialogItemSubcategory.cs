/*
 * Shows the items of one view category: a title, three description labels and a grid of
 * UIPartsItemSubcategory rows. The caller sets ItemViewCategory, and Initialize then fills the
 * title and labels. Init sets up the footer and back parts, waits one frame, lays out the note
 * table and then calls the item API. On success the grid is rebuilt from master data. The RECOVERY
 * category batches a shop-list request and gives each row AccessApi as its callback, so a row can
 * trigger a refetch and rebuild; OnReload refetches in the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogItemSubcategory : UIDialog
{
	#region variables
	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private UILabel LabelNote;

	[SerializeField]
	private UILabel LabelNyusyu;

	[SerializeField]
	private UILabel LabelUse;

	[SerializeField]
	private UILabel LabelTitle;
	
	[SerializeField]
	private UITable Table_Note;

	[SerializeField]
	private GameObject LabelNothing;

	[SerializeField]
	private UILabel labelmsgMarquee;

	// フェードアニメーション用
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;
	
	private UIPartsPocoSystem pocoSys;
	private UIPartsCommonBack commonBack;

	[SerializeField]
	private UIPanel footer;

	/// <summary>
	/// Written only through the ItemViewCategory setter and read by SetTitle, AccessApi,
	/// CreateItemList and the help button. It must be set before Init runs, because AccessApi
	/// branches on it.
	/// </summary>
	private ItemData.eItemViewCategory m_ItemViewCategory;

	private bool bInited;
	#endregion

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
	}

	public ItemData.eItemViewCategory ItemViewCategory
	{
		set
		{
			m_ItemViewCategory = value;
		}
	}

	protected override IEnumerator Init()
    {
		SimpleMessageData data = masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_ITEM");
		if (data != null)
			labelmsgMarquee.text = data.Message;

		pocoSys = UIPartsPocoSystem.Create(footer, false);
		commonBack = UIPartsCommonBack.Create(footer, false, this);
		commonBack.isDialog = true;
		// Unlike UIDialogItemList, which sets only isDialog, back handling here also sets
		// isDialogBack with a backDialog value of 15.
		commonBack.isDialogBack = true;
		commonBack.backDialog = 15;
		canvasAnim.CanvasIn();

		bInited = false;

		// Table_Note is repositioned only after one frame has passed, so it lays out whatever the
		// note labels hold by then.
		yield return null;

		Table_Note.Reposition();

		AccessApi();
    }

	/// <summary>
	/// Only fills the title and description labels. It reads m_ItemViewCategory, so the property
	/// must be set first.
	/// </summary>
	public void Initialize()
	{
		SetTitle();
	}

	/// <summary>
	/// Refetches and rebuilds the list before the base reload handling runs.
	/// </summary>
	protected override void OnReload()
	{
		AccessApi();
		base.OnReload ();
	}

	private void AccessApi()
	{
		// RECOVERY sends two requests in one batch, the shop list and the item list, with the
		// response typed as uShopList. Every other category sends only the item list. Both paths
		// share the same callbacks, which ignore the response object.
		if(ItemData.eItemViewCategory.RECOVERY == m_ItemViewCategory)
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();

			// shopIdList takes a List<object>, so the id is stored as a boxed int.
			List<object> list = new List<object>();
			list.Add(3);

			APIRequestShopList reqShop = new APIRequestShopList();
			reqShop.shopType = 2; //アイテムショップ
			reqShop.shopIdList = list;
			requestList.Add(reqShop);

			requestList.Add(new APIRequestItemList());

			APIAgent.Instance.Access<uShopList>(requestList,
			(uShopList res) =>
			{
			cbSuccessForItemList();
			},
			(APIError e) =>
			{
			cbErrorForItemList();
			});
		}
		else
		{
			APIRequestItemList request = new APIRequestItemList();
			APIAgent.Instance.Access<uUserItemList>(request,
			(uUserItemList res) =>
			{
				cbSuccessForItemList();
			},
			(APIError e) =>
			{
				cbErrorForItemList();
			});
		}
	}

	/// <summary>
	/// Logs, then rebuilds the grid; the rows themselves come from masterDataManager, not from the
	/// response.
	/// </summary>
	private void cbSuccessForItemList()
    {
        LogHelper.Log("=======アイテム取得成功");

		CreateItemList();
    }

	/// <summary>
	/// Sets the title for eight categories. Any other value leaves LabelTitle unchanged.
	/// </summary>
	private void SetTitle()
	{
		switch(m_ItemViewCategory)
		{
			case ItemData.eItemViewCategory.RECOVERY:{ LabelTitle.text = "エリクサー"; }break;
			case ItemData.eItemViewCategory.RECIPE:{ LabelTitle.text = "レシピ"; }break;
			case ItemData.eItemViewCategory.APPLE:{ LabelTitle.text = "リンゴ"; }break;
			case ItemData.eItemViewCategory.ALLOY:{ LabelTitle.text = "合金"; }break;
			case ItemData.eItemViewCategory.SKILL_STONE:{ LabelTitle.text = "スキル強化素材"; }break;
			case ItemData.eItemViewCategory.FULLMOON:{ LabelTitle.text = "フルムーン"; }break;
			case ItemData.eItemViewCategory.EVOLUTION:{ LabelTitle.text = "特殊進化素材"; }break;
			case ItemData.eItemViewCategory.TICKET:{ LabelTitle.text = "引換券"; }break;
		}

		// Keys are built from the category's numeric value, so a value of 4 reads
		// "ITEM_CATEGORY4_DESCRIPTION". A missing entry clears the label instead of keeping the
		// old text.
		SimpleMessageData messageData1 = masterDataManager.Instance.GetSimpleMessageForKey("ITEM_CATEGORY" + (int)m_ItemViewCategory + "_DESCRIPTION");
		if(null != messageData1)
		{
			LabelNote.text = messageData1.Message;
		}
		else
		{
			LabelNote.text = string.Empty;
		}
		SimpleMessageData messageData2 = masterDataManager.Instance.GetSimpleMessageForKey("ITEM_CATEGORY" + (int)m_ItemViewCategory + "_GET_DESCRIPTION");
		if(null != messageData2)
		{
			LabelNyusyu.text = messageData2.Message;
		}
		else
		{
			LabelNyusyu.text = string.Empty;
		}
		SimpleMessageData messageData3 = masterDataManager.Instance.GetSimpleMessageForKey("ITEM_CATEGORY" + (int)m_ItemViewCategory + "_USE_DESCRIPTION");
		if(null != messageData3)
		{
			LabelUse.text = messageData3.Message;
		}
		else
		{
			LabelUse.text = string.Empty;
		}
	}

	#region private 
	private void CreateItemList()
	{
		// Old rows are moved out of the grid before the deferred Destroy so the Reposition below
		// skips them.
		foreach (Transform t in uiGrid.GetChildList())
		{
			t.parent = this.transform.parent.parent;
			Destroy(t.gameObject);
		}

		// Recovery rows come unsorted from the RECOVERY item category. Each one gets AccessApi as
		// its Callback, so using a row refetches and rebuilds this list.
		if(ItemData.eItemViewCategory.RECOVERY == m_ItemViewCategory)
		{
			// bFlg stays true only when the loop adds no row, so LabelNothing shows exactly when
			// the list is empty.
			bool bFlg = true;
			List<ItemData> itemCategoryList = masterDataManager.Instance.GetItemCategoryList(ItemData.eItemCategory.RECOVERY);
			for(int i = 0; i < itemCategoryList.Count; ++i)
			{
				UIPartsItemSubcategory itemSubcategory = RsGUIManager.CreateUI<UIPartsItemSubcategory>("Others/UIPartsItemSubcategory", uiGrid.gameObject);
				itemSubcategory.Item = itemCategoryList[i];
				itemSubcategory.Callback = AccessApi;
				bFlg = false;
			}
			LabelNothing.SetActive(bFlg);
		}
		else
		{
			List<ItemData> viewItemCategoryList = masterDataManager.Instance.GetViewItemCategoryList(m_ItemViewCategory);
			// Sorts by Priority from GetItemData, highest first: priorities 5 and 2 give 5 first.
			// Equal priorities return 0, and List.Sort is not stable, so their order may change
			// between builds.
			viewItemCategoryList.Sort((x, y) =>
				{
					ItemData itemData1 = masterDataManager.Instance.GetItemData(x.ItemId);
					ItemData itemData2 = masterDataManager.Instance.GetItemData(y.ItemId);
					if(null != itemData1 && itemData1.Priority > itemData2.Priority)
						return -1;
					else if(itemData1.Priority < itemData2.Priority)
						return 1;
					return 0;
				}
			);

			bool bFlg = true;
			for(int i = 0; i < viewItemCategoryList.Count; ++i)
			{
				UIPartsItemSubcategory itemSubcategory = RsGUIManager.CreateUI<UIPartsItemSubcategory>("Others/UIPartsItemSubcategory", uiGrid.gameObject);
				itemSubcategory.Item = viewItemCategoryList[i];
				bFlg = false;
			}
			LabelNothing.SetActive(bFlg);
		}

		// Lays out the grid once, after all rows have been added.
		uiGrid.Reposition();

		if(false == bInited)
		{
			bInited = true;
		}
	}

	/// <summary>
	/// Only logs; the grid keeps whatever it showed before.
	/// </summary>
	private void cbErrorForItemList()
    {
        LogHelper.Log("=======アイテム取得失敗");
    }
	#endregion

	/// <summary>
	/// Closes every dialog, then requests the black-market top screen. MoveShop is set to true in
	/// the callback the screen request receives.
	/// </summary>
	private void OnClick_ShopButton()
    {
        RsGUIManager.RemoveDialogAll(true);

		RsGUIManager.ReqScreen<UIScreenBlackMarketTop>("Town/UIScreenBlackMarketTop", true, false, false,
		(UIScreenBlackMarketTop s) =>
		{
			s.MoveShop = true;
		});
    }

	/// <summary>
	/// Each category opens a web-view help page with its own title. RECIPE and APPLE share the base
	/// page without a section id, and a category not listed opens nothing.
	/// </summary>
	private void OnClick_HelpButton()
	{
		switch (m_ItemViewCategory)
		{
			case ItemData.eItemViewCategory.RECOVERY:
				UIDialogWebView.ShowDialog(
					"エリクサー",
					"help/HelpView/?helpId=19&isWebViewLaunch=1&id=section02",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.RECIPE:
				UIDialogWebView.ShowDialog(
					"レシピ",
					"help/HelpView/?helpId=19&isWebViewLaunch=1",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.APPLE:
				UIDialogWebView.ShowDialog(
					"リンゴ",
					"help/HelpView/?helpId=19&isWebViewLaunch=1",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.ALLOY:
				UIDialogWebView.ShowDialog(
					"合金",
					"help/HelpView/?helpId=19&isWebViewLaunch=1&id=section05",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.SKILL_STONE:
				UIDialogWebView.ShowDialog(
					"スキルストーン",
					"help/HelpView/?helpId=19&isWebViewLaunch=1&id=section06",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.FULLMOON:
				UIDialogWebView.ShowDialog(
					"フルムーン",
					"help/HelpView/?helpId=19&isWebViewLaunch=1&id=section07",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.EVOLUTION:
				UIDialogWebView.ShowDialog(
					"特殊進化素材",
					"help/HelpView/?helpId=19&isWebViewLaunch=1&id=section08",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;

			case ItemData.eItemViewCategory.TICKET:
				UIDialogWebView.ShowDialog(
					"引換券",
					"help/HelpView/?helpId=19&isWebViewLaunch=1&id=section09",
					UIDialog.CommandType.OK,
					null,
					UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
					);
				break;
		}
	}
}
