/*
 * Lets the player choose how much holy water to get by spending free (blue) and paid (red)
 * crystals, then opens the confirm dialog with the chosen amounts. SetParam reads the per-unit
 * crystal cost and asset entry for each side from UIAvalonWar.ShopData, which the top dialog fills
 * from its shop request. Every plus, minus and all button changes the per-side counts and then
 * calls UpdateUI. UpdateUI rewrites the count labels and sets the toggles that enable the plus,
 * minus and confirm buttons. Returning from the shop re-runs SetUI to pick up new crystal totals
 * while keeping the current selection.
 */
using System.Collections;
using UnityEngine;

public class UIDialogAvalonWarExchangeCore : UIDialog
{

	#region SerializeField

	// デザイン加工の都合上canvaを設定できるオブジェクトにスクリプトがくっついてない
	[SerializeField]
	UICanvasWidgetBase canvas;

	// header ---------------------------

	[SerializeField]
	[Header("header")]
	UILabel labelHeader;

	// body -----------------------------

	[Header("body")]

	[SerializeField]
	UILabel labelHelpCrystalFree;

	[SerializeField]
	UILabel labelHelpCrystalPay;

	[SerializeField]
	UILabel labelCrystalFreeNum;

	[SerializeField]
	UILabel labelCrystalPayNum;

	[SerializeField]
	UILabel labelExchangeCrystalFreeNum;

	[SerializeField]
	UILabel labelExchangeCrystalPayNum;

	// result is holywater ---------------------------

	[Header("result")]

	[SerializeField]
	UILabel labelExchangeWaterPayNum;

	[SerializeField]
	UILabel labelHaveWaterPayNum;

	// toggle -------------------------------------

	[SerializeField]
	UICompositeToggle toggleConfirm;

	[Header("blue crystal")]

	[SerializeField]
	UICompositeToggle toggleFreeMinus;

	[SerializeField]
	UICompositeToggle toggleFreePlus;

	[Header("red crystal")]

	[SerializeField]
	UICompositeToggle togglePayMinus;

	[SerializeField]
	UICompositeToggle togglePayPlus;

	#endregion


	#region private member

	/// <summary>
	/// Crystals committed on each side; every change moves these by whole units of the per-unit
	/// cost, so they stay a multiple of it.
	/// </summary>
	int exchangeFreeNum;
	int exchangePayNum;

	/// <summary>
	/// Holy water units chosen from each side; the property below sums them for the total.
	/// </summary>
	int exchangeWaterPayNumForFree;
	int exchangeWaterPayNumForPay;

	/// <summary>
	/// Crystals needed per holy water unit on each side, taken from the asset entry's assetNum;
	/// they stay at their previous value if no matching entry is found.
	/// </summary>
	int needFreeForWaterNum;
	int needPayForWaterNum;

	uShopListAssetData needAssetFree;
	uShopListAssetData needAssetPay;

	int exchangeWaterPayNum
	{
		get { return exchangeWaterPayNumForFree + exchangeWaterPayNumForPay; }
	}

	#endregion


	#region public function and coroutine

	protected override IEnumerator Init()
	{
		if (canvas) canvas.CanvasIn();

		SetParam();
		SetUI();

		yield break;
	}

	protected override void OnShown()
	{
		if (canvas) canvas.ProcFadeIn();
	}

	protected override void OnFocusIn()
	{
		base.OnFocusIn();

		// On regaining focus, only the paid crystal count label is refreshed.
		UISupporter.UI.SetLabel(labelCrystalPayNum, UISupporter.Param.CrystalPayString);
	}

	#endregion


	#region private function and callback

	/// <summary>
	/// set param
	/// </summary>
	void SetParam()
	{
		exchangeFreeNum = 0;
		exchangePayNum = 0;

		exchangeWaterPayNumForFree = 0;
		exchangeWaterPayNumForPay = 0;

		uShopList shopData = UIAvalonWar.ShopData;
		// The PRODUCE_POINT_UP entry sets the paid-side cost and asset, and the PRODUCE_POINT
		// entry sets the free side; other item entries are ignored.
		var exchangeNeedList = shopData.GetExchangeNeedAssetList(masterDataManager.eAssetCategory.ITEM, (int)uShopList.SHOP_ID.EXCHANGE_AVALON_WAR);
		foreach (uShopListAssetData assetData in exchangeNeedList)
		{
			if (assetData.assetCategoryId == (int)masterDataManager.eAssetCategory.ITEM)
			{
				switch (assetData.assetValue)
				{
					case (int)masterDataManager.eItem.PRODUCE_POINT_UP:
						needPayForWaterNum = assetData.assetNum;
						needAssetPay = assetData;
						break;
					case (int)masterDataManager.eItem.PRODUCE_POINT:
						needFreeForWaterNum = assetData.assetNum;
						needAssetFree = assetData;
						break;
					default: break;
				}
			}
		}
	}

	/// <summary>
	/// UIセットアップ
	/// </summary>
	void SetUI()
	{
		SetSimple();

		if (labelCrystalFreeNum) labelCrystalFreeNum.text = UISupporter.Param.CrystalFreeString;
		if (labelCrystalPayNum) labelCrystalPayNum.text = UISupporter.Param.CrystalPayString;
		if (labelHaveWaterPayNum) labelHaveWaterPayNum.text = UIAvalonWar.HolyWaterNumString;

		UpdateUI();
	}

	/// <summary>
	/// UI更新
	/// </summary>
	void UpdateUI()
	{
		UpdateParamForUI();
		UpdateToggle();
	}

	/// <summary>
	/// UI更新トグル
	/// </summary>
	void UpdateToggle()
	{
		if (toggleFreeMinus) toggleFreeMinus.booleanValue =
			(0 < exchangeFreeNum);
		// Plus is enabled only if one more unit is affordable and holy water is still below the
		// cap. For example, with a cost of 50, 120 free crystals and 50 committed, 100 ≤ 120
		// enables it; with 100 committed, 150 > 120 disables it.
		if (toggleFreePlus) toggleFreePlus.booleanValue =
			(exchangeFreeNum + needFreeForWaterNum <= UISupporter.Param.CrystalFree)
			&& (UIAvalonWar.HolyWaterNum + exchangeWaterPayNum < UIAvalonWar.HolyWaterMax);

		if (togglePayMinus) togglePayMinus.booleanValue =
			(0 < exchangePayNum);
		if (togglePayPlus) togglePayPlus.booleanValue =
			(exchangePayNum + needPayForWaterNum <= UISupporter.Param.CrystalPay)
			&& (UIAvalonWar.HolyWaterNum + exchangeWaterPayNum < UIAvalonWar.HolyWaterMax);

		// Confirm is enabled only once at least one holy water unit is chosen on either side.
		if (toggleConfirm) toggleConfirm.booleanValue =
			(0 < exchangeWaterPayNum);
	}

	/// <summary>
	/// UI更新によるパラメータ更新
	/// </summary>
	void UpdateParamForUI()
	{
		if (labelExchangeCrystalFreeNum) labelExchangeCrystalFreeNum.text = exchangeFreeNum.ToString();
		if (labelExchangeCrystalPayNum) labelExchangeCrystalPayNum.text = exchangePayNum.ToString();
		if (labelExchangeWaterPayNum) labelExchangeWaterPayNum.text = exchangeWaterPayNum.ToString();
	}

	/// <summary>
	/// シンプルなテキストの類U
	/// </summary>
	void SetSimple()
	{
		if (labelHeader)
			labelHeader.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_EXCHANGE_CORE_HEADER");
		if (labelHelpCrystalFree)
			labelHelpCrystalFree.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_EXCHANGE_CORE_FREE");
		if (labelHelpCrystalPay)
			labelHelpCrystalPay.text = masterDataManager.Instance.MessageForKey("AVALON_WAR_EXCHANGE_CORE_PAY");
	}

	/// <summary>
	/// ショップへ
	/// </summary>
	void OnClick_Shop()
	{
		// After returning from the shop, SetUI re-reads the held crystals and holy water and
		// re-evaluates the toggles; the chosen counts are kept.
		UISupporter.OnClick_ToShop(() =>
		{
			SetUI();
		});
	}

	/// <summary>
	/// 確認ボタン押下
	/// </summary>
	void OnClick_Confirm()
	{
		int crystalFreeNumBefore = UISupporter.Param.CrystalFree;
		// After-values subtract the committed crystals, for example 500 free crystals with 150
		// committed shows 350.
		int crtystalFreeNumAfter = crystalFreeNumBefore - exchangeFreeNum;
		int crystalPayNumBefore = UISupporter.Param.CrystalPay;
		int crtystalPayNumAfter = crystalPayNumBefore - exchangePayNum;

		int holyWaterExchangeNum = exchangeWaterPayNum;
		int holyWaterHaveNum = UIAvalonWar.HolyWaterNum;

		var dialog = RsGUIManager.ReqDialog<UIDialogAvalonWarExchangeConfirm>
			("AvalonWar/UIDialogAvalonWarExchangeConfirm", true);
		// The per-side unit counts become the exchange counts sent by the confirm dialog.
		dialog.Boot(crystalFreeNumBefore, crtystalFreeNumAfter, crystalPayNumBefore, crtystalPayNumAfter
			, holyWaterExchangeNum, holyWaterHaveNum
			, needAssetFree, needAssetPay, exchangeWaterPayNumForFree, exchangeWaterPayNumForPay);
	}

	/// <summary>
	/// Free側を減らす
	/// </summary>
	void OnClick_MinusFree()
	{
		exchangeFreeNum -= needFreeForWaterNum;
		exchangeWaterPayNumForFree--;

		UpdateUI();
	}

	/// <summary>
	/// Free側を増やす
	/// </summary>
	void OnClick_PlusFree()
	{
		exchangeFreeNum += needFreeForWaterNum;
		exchangeWaterPayNumForFree++;

		UpdateUI();
	}

	/// <summary>
	/// Free側を最大に
	/// </summary>
	void OnClick_AllFree()
	{
		// Sets the free side to the most units allowed: the smaller of affordable units and room
		// under the cap left after the paid side. For example, 230 crystals at a cost of 50 gives
		// 4, while cap 10, held 7 and paid 1 gives 2, so 2 units and 100 crystals. This replaces
		// the free selection rather than adding to it.
		int waterNum = Mathf.Min(
			(UISupporter.Param.CrystalFree / needFreeForWaterNum),
			(UIAvalonWar.HolyWaterMax - UIAvalonWar.HolyWaterNum - exchangeWaterPayNumForPay));
		exchangeFreeNum = waterNum * needFreeForWaterNum;
		exchangeWaterPayNumForFree = waterNum;

		UpdateUI();
	}

	/// <summary>
	/// Pay側を減らす
	/// </summary>
	void OnClick_MinusPay()
	{
		exchangePayNum -= needPayForWaterNum;
		exchangeWaterPayNumForPay--;

		UpdateUI();
	}

	/// <summary>
	/// Pay側を増やす
	/// </summary>
	void OnClick_PlusPay()
	{
		exchangePayNum += needPayForWaterNum;
		exchangeWaterPayNumForPay++;

		UpdateUI();
	}

	/// <summary>
	/// Pay側を最大に
	/// </summary>
	void OnClick_AllPay()
	{
		// Same as the free side: the smaller of affordable paid units and room under the cap after
		// the free side's units.
		int waterNum = Mathf.Min(
			(UISupporter.Param.CrystalPay / needPayForWaterNum),
			(UIAvalonWar.HolyWaterMax - UIAvalonWar.HolyWaterNum - exchangeWaterPayNumForFree));
		exchangePayNum = waterNum * needPayForWaterNum;
		exchangeWaterPayNumForPay = waterNum;

		UpdateUI();
	}

	#endregion

}
