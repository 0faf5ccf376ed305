/*
 * Builds a three-row list in which each row trades a stock of one item for another, and passes the
 * chosen row to a separate exchange dialog. SetView fills a dictionary of per-type row builders,
 * works out the item family from the current showItemType, and runs that family's three builders
 * in turn. Each builder loads the pay and reward items into shared scratch fields, ExchangeCalc
 * derives the rate and shop product from the exchange shop list, and SetCommmonView copies the
 * result into the row slot picked by showItemType. Init holds the canvas back until SetView has
 * finished. The exchange dialog gets SetView as its callback, so the rows can be rebuilt from
 * current holdings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogBlackMarketItemExchangeList : UIDialog
{
	/// <summary>
	/// Each value names one row by family and reward rarity. SetView uses it as the key of
	/// setViewDic, and SetCommmonView uses the rarity part to choose row 0, 1 or 2.
	/// </summary>
	public enum ExchangeType
	{
		RR_FULLMOON = 0,
		SR_FULLMOON = 1,
		SSR_FULLMOON = 2,
		RR_SKILLSTONE = 3,
		SR_SKILLSTONE = 4,
		SSR_SKILLSTONE = 5,
		RR_DIMENTIONSTONE = 6,
		SR_DIMENTIONSTONE = 7,
		SSR_DIMENTIONSTONE = 8
	}

	public enum ITEM_INDEX
	{
		R_FULLMOON = 0,
		RR_FULLMOON = 1,
		SR_FULLMOON = 2,
		SSR_FULLMOON = 3,
		R_SKILLSTONE = 4,
		RR_SKILLSTONE = 5,
		SR_SKILLSTONE = 6,
		SSR_SKILLSTONE = 7,
		DIMENTIONSTONE = 8
	}

	/// <summary>
	/// Family that GetItemType derives from showItemType. It decides the background index, the
	/// title label and which three builders SetView runs.
	/// </summary>
	public enum ITEM_TYPE
	{
		FULLMOON = 0,
		SKILLSTONE = 1,
		DIMENTIONSTONE = 2
	}

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel getLabel_RR;

	[SerializeField]
	private UILabel getLabel_SR;

	[SerializeField]
	private UILabel getLabel_SSR;

	[SerializeField]
	private UILabel payLabel_R;

	[SerializeField]
	private UILabel payLabel_RR;

	[SerializeField]
	private UILabel payLabel_SR;

	[SerializeField]
	private UILabel haveNumLabel_R;

	[SerializeField]
	private UILabel haveNumLabel_RR;

	[SerializeField]
	private UILabel haveNumLabel_SR;

	[SerializeField]
	private UILabel LabelNoteText;

	[SerializeField]
	private UITexture TexItemImage_0;

	[SerializeField]
	private UITexture TexItemImage_1;

	[SerializeField]
	private UITexture TexItemImage_2;

	[SerializeField]
	private UILabel LabelTitleName_FullMoon;

	[SerializeField]
	private UILabel LabelTitleName_SkillStone;

	[SerializeField]
	private UILabel LabelItemName_0;

	[SerializeField]
	private UILabel LabelItemName_1;

	[SerializeField]
	private UILabel LabelItemName_2;

	/// <summary>
	/// SetView sets index 0 for the full-moon family and index 1 for the skill-stone family.
	/// </summary>
	[SerializeField]
	private UICompositeToggle dialogBackgroundToggle;

	/// <summary>
	/// Row objects in row order. ChangeFormation reads indices 0 to 2, so the list needs at least
	/// three entries.
	/// </summary>
	[SerializeField]
	private List<GameObject> ItemObjectList;

	/// <summary>
	/// Reward count per exchange for each row. Nothing in this class changes them, so every
	/// exchange dialog opened here gets 1.
	/// </summary>
	private int getItemNum_0 = 1;

	private int getItemNum_1 = 1;

	private int getItemNum_2 = 1;

	/// <summary>
	/// Per-row pay count for one reward, copied from oneNeedNum by SetCommmonView.
	/// </summary>
	private int useItemNum_0;

	private int useItemNum_1;

	private int useItemNum_2;

	/// <summary>
	/// Holdings of the pay item (UseItem) and the reward item (GetItem) for each row, as read when
	/// the row was built.
	/// </summary>
	private int UseItemBeforeTotalNum_0;

	private int UseItemBeforeTotalNum_1;

	private int UseItemBeforeTotalNum_2;

	private int GetItemBeforeTotalNum_0;

	private int GetItemBeforeTotalNum_1;

	private int GetItemBeforeTotalNum_2;

	/// <summary>
	/// Scratch result of ExchangeCalc for the row being built. The _0, _1 and _2 copies keep it for
	/// each row after the next builder overwrites it.
	/// </summary>
	private int prizeReceiveFlg;

	private int prizeReceiveFlg_0;

	private int prizeReceiveFlg_1;

	private int prizeReceiveFlg_2;

	private string useItemName_0;

	private string useItemName_1;

	private string useItemName_2;

	private string getItemName_0;

	private string getItemName_1;

	private string getItemName_2;

	private int useItemId_0;

	private int useItemId_1;

	private int useItemId_2;

	private int getItemId_0;

	private int getItemId_1;

	private int getItemId_2;

	/// <summary>
	/// Scratch data for the row being built, overwritten by each builder. ExchangeCalc and
	/// SetCommmonView read these, so a builder must set them before calling either.
	/// </summary>
	private ItemData useItemData;

	private ItemData getItemData;

	private uUserItemListData payUserData;

	private uUserItemListData getUserData;

	private int ChangeLimitNum;

	/// <summary>
	/// Pay items needed for one reward, as computed by ExchangeCalc.
	/// </summary>
	private int oneNeedNum;

	/// <summary>
	/// Stays -1 when ExchangeCalc found no product for the pair.
	/// </summary>
	private int shopExchangeId = -1;

	private int shopExchangeId_0 = -1;

	private int shopExchangeId_1 = -1;

	private int shopExchangeId_2 = -1;

	/// <summary>
	/// Pay-item holdings of the most recently built row.
	/// </summary>
	private int haveNum;

	private int exchangeNum = 1;

	/// <summary>
	/// Cleared at the start of SetView and set at its end. Init waits on it.
	/// </summary>
	private bool m_isInitialized;

	private ExchangeType _exchangeType;

	/// <summary>
	/// Filled by SetView. Until then, the lookup in OnReload throws KeyNotFoundException.
	/// </summary>
	private Dictionary<ExchangeType, Action> setViewDic = new Dictionary<ExchangeType, Action>();

	public ExchangeType showItemType
	{
		get
		{
			return _exchangeType;
		}
		set
		{
			_exchangeType = value;
		}
	}

	/// <summary>
	/// Polls once per frame until SetView has set m_isInitialized, waits one more frame, and then
	/// brings the canvas in. The dialog does not appear until SetView has been called.
	/// </summary>
	protected override IEnumerator Init()
	{
		while (!m_isInitialized)
		{
			yield return null;
		}
		yield return null;
		canvas.CanvasIn();
		yield return null;
	}

	/// <summary>
	/// Reruns only the builder for the current showItemType. After SetView that is the last member
	/// of the family, for example SSR_FULLMOON, so only row 2 is rebuilt here.
	/// </summary>
	protected override void OnReload()
	{
		base.OnReload();
		setViewDic[showItemType]();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// The family comes from showItemType as it stands on entry, so a caller sets showItemType to
	/// any member of the family first. Afterwards it is left at the SSR member of that family,
	/// which keeps the family the same when the exchange dialog calls SetView back.
	/// </summary>
	public void SetView()
	{
		m_isInitialized = false;
		// Assigning by key, rather than adding, lets SetView run again without duplicate-key
		// errors.
		setViewDic[ExchangeType.RR_FULLMOON] = SetRRFullMoonView;
		setViewDic[ExchangeType.SR_FULLMOON] = SetSRFullMoonView;
		setViewDic[ExchangeType.SSR_FULLMOON] = SetSSRFullMoonView;
		setViewDic[ExchangeType.RR_SKILLSTONE] = SetRRSkillStoneView;
		setViewDic[ExchangeType.SR_SKILLSTONE] = SetSRSkillStoneView;
		setViewDic[ExchangeType.SSR_SKILLSTONE] = SetSSRSkillStoneView;
		setViewDic[ExchangeType.RR_DIMENTIONSTONE] = SetRRDimentionStoneView;
		setViewDic[ExchangeType.SR_DIMENTIONSTONE] = SetSRDimentionStoneView;
		setViewDic[ExchangeType.SSR_DIMENTIONSTONE] = SetSSRDimentionStoneView;
		switch (GetItemType())
		{
		case ITEM_TYPE.FULLMOON:
			dialogBackgroundToggle.SetIndexValue(0);
			LabelTitleName_FullMoon.text = "フルムーンを交換";
			// Each builder reads showItemType to pick its row, so it is set before each call.
			showItemType = ExchangeType.RR_FULLMOON;
			setViewDic[showItemType]();
			showItemType = ExchangeType.SR_FULLMOON;
			setViewDic[showItemType]();
			showItemType = ExchangeType.SSR_FULLMOON;
			setViewDic[showItemType]();
			break;
		case ITEM_TYPE.SKILLSTONE:
			dialogBackgroundToggle.SetIndexValue(1);
			LabelTitleName_SkillStone.text = "スキル強化素材を交換";
			showItemType = ExchangeType.RR_SKILLSTONE;
			setViewDic[showItemType]();
			showItemType = ExchangeType.SR_SKILLSTONE;
			setViewDic[showItemType]();
			showItemType = ExchangeType.SSR_SKILLSTONE;
			setViewDic[showItemType]();
			// Skill stones show only rows 1 and 2. Row 0 is still filled above but is hidden here.
			ChangeFormation();
			break;
		// No builder runs for dimension stones, so the rows keep whatever they last held.
		case ITEM_TYPE.DIMENTIONSTONE:
			break;
		}
		m_isInitialized = true;
	}

	/// <summary>
	/// Hides the first row and moves the other two up. The positions are local to each row's
	/// parent.
	/// </summary>
	private void ChangeFormation()
	{
		ItemObjectList[0].SetActive(false);
		ItemObjectList[1].transform.localPosition = new Vector3(0f, 105f, 0f);
		ItemObjectList[2].transform.localPosition = new Vector3(0f, -29f, 0f);
	}

	/// <summary>
	/// Maps showItemType to its family. Any value outside the skill-stone and dimension-stone
	/// groups counts as full moon.
	/// </summary>
	private ITEM_TYPE GetItemType()
	{
		switch (showItemType)
		{
		case ExchangeType.RR_SKILLSTONE:
		case ExchangeType.SR_SKILLSTONE:
		case ExchangeType.SSR_SKILLSTONE:
			return ITEM_TYPE.SKILLSTONE;
		case ExchangeType.RR_DIMENTIONSTONE:
		case ExchangeType.SR_DIMENTIONSTONE:
		case ExchangeType.SSR_DIMENTIONSTONE:
			return ITEM_TYPE.DIMENTIONSTONE;
		default:
			return ITEM_TYPE.FULLMOON;
		}
	}

	private void cbSuccessShopList()
	{
		LogHelper.Log("======shop情報獲得完了");
	}

	private void cbFailedShopList()
	{
		LogHelper.Log("======shop情報獲得失敗");
	}

	/// <summary>
	/// Row builder: it loads holdings and master data for a pay item id and a reward item id,
	/// computes the rate and fills the row. The other full-moon and skill-stone builders follow the
	/// same steps with different ids.
	/// </summary>
	private void SetRRFullMoonView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(13);
		getUserData = masterDataManager.Instance.GetUserItem(14);
		useItemData = masterDataManager.Instance.GetItemData(13);
		getItemData = masterDataManager.Instance.GetItemData(14);
		// A missing holding is replaced with a zero-count record, so the row still shows, with
		// holdings of 0.
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = 13;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemId = 13;
			getUserData.itemLife = 0;
		}
		// The row is built when at least one of the two ItemData records was found.
		if (useItemData != null || getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetSRFullMoonView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(14);
		getUserData = masterDataManager.Instance.GetUserItem(15);
		useItemData = masterDataManager.Instance.GetItemData(14);
		getItemData = masterDataManager.Instance.GetItemData(15);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = 14;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemId = 14;
			getUserData.itemLife = 0;
		}
		if (useItemData != null || getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetSSRFullMoonView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(15);
		getUserData = masterDataManager.Instance.GetUserItem(16);
		useItemData = masterDataManager.Instance.GetItemData(15);
		getItemData = masterDataManager.Instance.GetItemData(16);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = 15;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemId = 15;
			getUserData.itemLife = 0;
		}
		if (useItemData != null || getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetRRSkillStoneView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_R);
		getUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_RR);
		useItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_R);
		getItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_RR);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = ItemData.ID_SKILLSTONE_R;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemId = ItemData.ID_SKILLSTONE_RR;
			getUserData.itemLife = 0;
		}
		if (useItemData != null || getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetSRSkillStoneView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_RR);
		getUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_SR);
		useItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_RR);
		getItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_SR);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = ItemData.ID_SKILLSTONE_RR;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemId = ItemData.ID_SKILLSTONE_SR;
			getUserData.itemLife = 0;
		}
		if (useItemData != null || getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetSSRSkillStoneView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_SR);
		getUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_SSR);
		useItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_SR);
		getItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_SSR);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = ItemData.ID_SKILLSTONE_SR;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemId = ItemData.ID_SKILLSTONE_SSR;
			getUserData.itemLife = 0;
		}
		if (useItemData != null || getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	/// <summary>
	/// This builder needs only getItemData and sets no useItemData. SetCommmonView has no row
	/// branch for dimension-stone types, so a call here updates only the note text and haveNum.
	/// </summary>
	private void SetRRDimentionStoneView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(33);
		getUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_RR);
		getItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_RR);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = 33;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			// The substitute record here gets only a zero count and no itemId.
			getUserData = new uUserItemListData();
			getUserData.itemLife = 0;
		}
		if (getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetSRDimentionStoneView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(33);
		getUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_SR);
		getItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_SR);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = 33;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemLife = 0;
		}
		if (getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	private void SetSSRDimentionStoneView()
	{
		payUserData = masterDataManager.Instance.GetUserItem(33);
		getUserData = masterDataManager.Instance.GetUserItem(ItemData.ID_SKILLSTONE_SSR);
		getItemData = masterDataManager.Instance.GetItemData(ItemData.ID_SKILLSTONE_SSR);
		if (payUserData == null)
		{
			payUserData = new uUserItemListData();
			payUserData.itemId = 33;
			payUserData.itemLife = 0;
		}
		if (getUserData == null)
		{
			getUserData = new uUserItemListData();
			getUserData.itemLife = 0;
		}
		if (getItemData != null)
		{
			ExchangeCalc();
			SetCommmonView(payUserData, getItemData, getUserData);
		}
	}

	/// <summary>
	/// Scans the exchange shop's products in order and stops at the first one whose need list holds
	/// payUserData.itemId and whose acquire list holds getItemData.ItemId. It records the rate,
	/// product id and flag from that product, so payUserData and getItemData must be set first. If
	/// the shop list is null, it returns without touching the scratch fields, and the previous
	/// row's values stay in place.
	/// </summary>
	private void ExchangeCalc()
	{
		uShopListData shopListDataExchange = masterDataManager.Instance.GetShopListDataExchange();
		if (shopListDataExchange == null)
		{
			return;
		}
		foreach (uShopListProductList product in shopListDataExchange.productList)
		{
			int needNum = 0;
			int acquireNum = 0;
			// Only the first need entry that matches is used.
			foreach (uShopListAssetData need in product.needList)
			{
				if (need.assetValue == payUserData.itemId)
				{
					needNum = need.assetNum;
					break;
				}
			}
			// Only the first acquire entry that matches is used.
			foreach (uShopListAssetData acquire in product.acquireList)
			{
				if (acquire.assetValue == getItemData.ItemId)
				{
					acquireNum = acquire.assetNum;
					break;
				}
			}
			// Both must come from this same product.
			if (acquireNum != 0 && needNum != 0)
			{
				// This is integer division. Needing 10 for 1 gives 10, and needing 5 for 2 gives 2
				// because the remainder is dropped.
				oneNeedNum = needNum / acquireNum;
				shopExchangeId = product.shopExchangeId;
				prizeReceiveFlg = product.prizeReceiveFlg;
				return;
			}
		}
		// No product trades this pay item for this reward, so the rate falls back to 1 and no
		// product is kept for this row.
		oneNeedNum = 1;
		shopExchangeId = -1;
		prizeReceiveFlg = 0;
	}

	/// <summary>
	/// Returns without any change when the pay item has no master data. Otherwise it copies the
	/// scratch results into the row slot selected by the rarity part of showItemType and updates
	/// that row's labels. The parameters shadow the fields with the same names.
	/// </summary>
	private void SetCommmonView(uUserItemListData payUserData, ItemData getItemData, uUserItemListData getUserData)
	{
		ItemData itemData = masterDataManager.Instance.GetItemData(payUserData.itemId);
		if (itemData == null)
		{
			return;
		}
		if (showItemType == ExchangeType.RR_FULLMOON || showItemType == ExchangeType.RR_SKILLSTONE)
		{
			// The texture loads asynchronously. The callback checks both the texture and the
			// widget for null before assigning.
			AssetSupport.LoadAsync(TexItemImage_0, masterDataManager.eAssetCategory.ITEM, getItemData.ItemId, delegate(Texture2D x)
			{
				if (x != null && TexItemImage_0 != null)
				{
					TexItemImage_0.mainTexture = x;
				}
			}, null, delegate(Material x)
			{
				TexItemImage_0.material = x;
			}, 0, true);
			// These per-row copies are needed because the next builder overwrites the scratch
			// fields.
			shopExchangeId_0 = shopExchangeId;
			prizeReceiveFlg_0 = prizeReceiveFlg;
			useItemNum_0 = oneNeedNum;
			UseItemBeforeTotalNum_0 = payUserData.itemLife;
			GetItemBeforeTotalNum_0 = getUserData.itemLife;
			useItemId_0 = useItemData.ItemId;
			getItemId_0 = getItemData.ItemId;
			useItemName_0 = useItemData.ItemTitle;
			getItemName_0 = getItemData.ItemTitle;
			LabelItemName_0.text = getItemData.ItemTitle;
			// N0 groups digits, so 1200 appears as 1,200 under cultures that use commas.
			payLabel_R.text = useItemName_0 + " ×" + useItemNum_0.ToString("N0") + "個で";
			haveNumLabel_R.text = "(所持:" + UseItemBeforeTotalNum_0 + ")";
		}
		else if (showItemType == ExchangeType.SR_FULLMOON || showItemType == ExchangeType.SR_SKILLSTONE)
		{
			AssetSupport.LoadAsync(TexItemImage_1, masterDataManager.eAssetCategory.ITEM, getItemData.ItemId, delegate(Texture2D x)
			{
				if (x != null && TexItemImage_1 != null)
				{
					TexItemImage_1.mainTexture = x;
				}
			}, null, delegate(Material x)
			{
				TexItemImage_1.material = x;
			}, 0, true);
			shopExchangeId_1 = shopExchangeId;
			prizeReceiveFlg_1 = prizeReceiveFlg;
			useItemNum_1 = oneNeedNum;
			UseItemBeforeTotalNum_1 = payUserData.itemLife;
			GetItemBeforeTotalNum_1 = getUserData.itemLife;
			useItemId_1 = useItemData.ItemId;
			getItemId_1 = getItemData.ItemId;
			useItemName_1 = useItemData.ItemTitle;
			getItemName_1 = getItemData.ItemTitle;
			LabelItemName_1.text = getItemData.ItemTitle;
			payLabel_RR.text = useItemName_1 + " ×" + useItemNum_1.ToString("N0") + "個で";
			haveNumLabel_RR.text = "(所持:" + UseItemBeforeTotalNum_1 + ")";
		}
		else if (showItemType == ExchangeType.SSR_FULLMOON || showItemType == ExchangeType.SSR_SKILLSTONE)
		{
			AssetSupport.LoadAsync(TexItemImage_2, masterDataManager.eAssetCategory.ITEM, getItemData.ItemId, delegate(Texture2D x)
			{
				if (x != null && TexItemImage_2 != null)
				{
					TexItemImage_2.mainTexture = x;
				}
			}, null, delegate(Material x)
			{
				TexItemImage_2.material = x;
			}, 0, true);
			shopExchangeId_2 = shopExchangeId;
			prizeReceiveFlg_2 = prizeReceiveFlg;
			useItemNum_2 = oneNeedNum;
			UseItemBeforeTotalNum_2 = payUserData.itemLife;
			GetItemBeforeTotalNum_2 = getUserData.itemLife;
			useItemId_2 = useItemData.ItemId;
			getItemId_2 = getItemData.ItemId;
			useItemName_2 = useItemData.ItemTitle;
			getItemName_2 = getItemData.ItemTitle;
			LabelItemName_2.text = getItemData.ItemTitle;
			payLabel_SR.text = useItemName_2 + " ×" + useItemNum_2.ToString("N0") + "個で";
			haveNumLabel_SR.text = "(所持:" + UseItemBeforeTotalNum_2 + ")";
		}
		// The note text and haveNum are set for every row built, whichever branch ran.
		LabelNoteText.text = "※上位のアイテムへの交換しかできませんのでご注意ください";
		haveNum = payUserData.itemLife;
	}

	public override void OnClick_BackButton()
	{
		// Runs as a coroutine, so the fade can finish before the dialog closes.
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		// Waits until the canvas fade-out completes, and only then runs the base back handling.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Opens the exchange dialog with row 0's values. The SR and SSR handlers do the same for rows
	/// 1 and 2.
	/// </summary>
	private void OnClick_RR()
	{
		UIDialogBlackMarketExchange uIDialogBlackMarketExchange = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", true, null, null);
		uIDialogBlackMarketExchange.itemViewMaxCnt = 99;
		uIDialogBlackMarketExchange.UseItemName = useItemName_0;
		uIDialogBlackMarketExchange.useItemId = useItemId_0;
		uIDialogBlackMarketExchange.GetItemName = getItemName_0;
		uIDialogBlackMarketExchange.getItemId = getItemId_0;
		uIDialogBlackMarketExchange.UseItemBeforeTotalNum = UseItemBeforeTotalNum_0;
		uIDialogBlackMarketExchange.GetItemBeforeTotalNum = GetItemBeforeTotalNum_0;
		uIDialogBlackMarketExchange.UseItemNum = useItemNum_0;
		uIDialogBlackMarketExchange.GetItemNum = getItemNum_0;
		uIDialogBlackMarketExchange.shopExchangeId = shopExchangeId_0;
		uIDialogBlackMarketExchange.prizeReceiveFlg = prizeReceiveFlg_0;
		CommonUpdate(uIDialogBlackMarketExchange);
	}

	private void OnClick_SR()
	{
		UIDialogBlackMarketExchange uIDialogBlackMarketExchange = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", true, null, null);
		uIDialogBlackMarketExchange.itemViewMaxCnt = 99;
		uIDialogBlackMarketExchange.UseItemName = useItemName_1;
		uIDialogBlackMarketExchange.useItemId = useItemId_1;
		uIDialogBlackMarketExchange.GetItemName = getItemName_1;
		uIDialogBlackMarketExchange.getItemId = getItemId_1;
		uIDialogBlackMarketExchange.UseItemBeforeTotalNum = UseItemBeforeTotalNum_1;
		uIDialogBlackMarketExchange.GetItemBeforeTotalNum = GetItemBeforeTotalNum_1;
		uIDialogBlackMarketExchange.UseItemNum = useItemNum_1;
		uIDialogBlackMarketExchange.GetItemNum = getItemNum_1;
		uIDialogBlackMarketExchange.shopExchangeId = shopExchangeId_1;
		uIDialogBlackMarketExchange.prizeReceiveFlg = prizeReceiveFlg_1;
		CommonUpdate(uIDialogBlackMarketExchange);
	}

	private void OnClick_SSR()
	{
		UIDialogBlackMarketExchange uIDialogBlackMarketExchange = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", true, null, null);
		uIDialogBlackMarketExchange.itemViewMaxCnt = 99;
		uIDialogBlackMarketExchange.UseItemName = useItemName_2;
		uIDialogBlackMarketExchange.useItemId = useItemId_2;
		uIDialogBlackMarketExchange.GetItemName = getItemName_2;
		uIDialogBlackMarketExchange.getItemId = getItemId_2;
		uIDialogBlackMarketExchange.UseItemBeforeTotalNum = UseItemBeforeTotalNum_2;
		uIDialogBlackMarketExchange.GetItemBeforeTotalNum = GetItemBeforeTotalNum_2;
		uIDialogBlackMarketExchange.UseItemNum = useItemNum_2;
		uIDialogBlackMarketExchange.GetItemNum = getItemNum_2;
		uIDialogBlackMarketExchange.shopExchangeId = shopExchangeId_2;
		uIDialogBlackMarketExchange.prizeReceiveFlg = prizeReceiveFlg_2;
		CommonUpdate(uIDialogBlackMarketExchange);
	}

	/// <summary>
	/// Sets the options shared by all rows and registers SetView as the callback, so this list can
	/// be rebuilt from current holdings. The dialog's SetView is called last, after every field has
	/// been assigned.
	/// </summary>
	private void CommonUpdate(UIDialogBlackMarketExchange dialog)
	{
		dialog.ChangeLimitNum = 0;
		dialog.noteText = "※上位のアイテムへの交換しかできませんのでご注意ください";
		dialog.type = UIDialogBlackMarketExchange.ExchangeType.FULLMOON;
		dialog.callback = SetView;
		dialog.SetView();
	}
}
