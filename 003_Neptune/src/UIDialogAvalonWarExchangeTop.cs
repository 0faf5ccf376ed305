/*
 * Entry dialog of the exchange. Init fetches the exchange shop list into UIAvalonWar.ShopData,
 * which the core dialog reads later, and then shows the held holy water and crystals. A caution is
 * shown when held holy water is below what purification needs. The exchange button opens the core
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogAvalonWarExchangeTop : UIDialog
{

	#region SerializeField

	// デザイン加工の都合上canvaを設定できるオブジェクトにスクリプトがくっついてない
	[SerializeField]
	UICanvasWidgetBase canvas;

	// header ---------------------------

	[Header("header")]

	[SerializeField]
	UILabel labelCaution;

	[SerializeField]
	UITable tableHeader;

	[SerializeField]
	List<UITexture> textureHolyWaterPayList;

	[SerializeField]
	UILabel labelHolyWaterPayNum;

	// body -----------------------------

	[SerializeField]
	[Header("body")]
	UILabel labelCrystalPayNum;

	[SerializeField]
	UILabel labelCrystalFreeNum;

	#endregion


	#region public function and coroutine

	protected override IEnumerator Init()
	{
		if (canvas) canvas.CanvasIn();

		// SetUI runs once the request coroutine ends; the error callback is empty, so on failure
		// ShopData keeps whatever it held before.
		yield return SetApi();

		SetUI();

		yield break;
	}

	protected override void OnShown()
	{
		if (canvas) canvas.ProcFadeIn();
	}

	#endregion


	#region private function and callback

	/// <summary>
	/// 交換所からの情報取る
	/// </summary>
	Coroutine SetApi()
	{
		var request = new APIRequestShopList();
		request.SetShopType(uShopList.SHOP_TYPE.EXCHANGE);
		request.SetShopId(uShopList.SHOP_ID.EXCHANGE_AVALON_WAR);

		return APIAgent.Instance.AccessHidden<uShopList>(request,
			(res) =>
			{
				UIAvalonWar.ShopData = res;
			},
			(e) =>
			{
			});
	}

	/// <summary>
	/// UIセットアップ
	/// </summary>
	void SetUI()
	{
		// The caution is shown when held holy water is below the purification need, for example 2
		// held against 3 needed.
		SetUITable(UIAvalonWar.HolyWaterNum < UIAvalonWar.NeedHolyWaterNumForPurification);

		foreach (var texture in textureHolyWaterPayList)
		{
			if (texture) UIAvalonWar.SetUIHolyWaterPay(texture);
		}

		UISupporter.UI.SetLabel(labelHolyWaterPayNum, UIAvalonWar.HolyWaterNumString);
		UISupporter.UI.SetLabel(labelCrystalPayNum, UISupporter.Param.CrystalPayString);
		UISupporter.UI.SetLabel(labelCrystalFreeNum, UISupporter.Param.CrystalFreeString);
	}

	void SetUITable(bool isShortage)
	{
		if (labelCaution) labelCaution.gameObject.SetActive(isShortage);
		// The table is repositioned because showing or hiding the caution label changes the header
		// layout.
		if (tableHeader) tableHeader.Reposition();
	}

	/// <summary>
	/// 交換ボタン押下
	/// </summary>
	void OnClick_Exchange()
	{
		RsGUIManager.ReqDialog<UIDialogAvalonWarExchangeCore>("AvalonWar/UIDialogAvalonWarExchangeCore", true);
	}

	#endregion

}
