/*
 * Shows a confirmation of a crystal-to-holy-water exchange and, when the exchange button is
 * pressed, sends it to the server. Boot fills the labels and stores the shop asset entries and
 * per-side holy water counts that the requests use. Exchange first runs the free-crystal request
 * and then the paid one, which runs only if the first did not error. Both requests report errors
 * through the shared exchangeFailed flag. Items and user status are reloaded in every case, and
 * the result dialog opens only when no exchange request failed.
 */
using System.Collections;
using UnityEngine;

public class UIDialogAvalonWarExchangeConfirm : UIDialog
{

	#region SerializeField

	// デザイン加工の都合上canvaを設定できるオブジェクトにスクリプトがくっついてない
	[SerializeField]
	UICanvasWidgetBase canvas;

	// header ---------------------------

	[Header("header")]

	[SerializeField]
	UILabel labelHelpHeader;

	// body -----------------------------

	[Header("body")]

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

	#endregion


	#region private member

	uShopListAssetData needAssetFree;
	uShopListAssetData needAssetPay;
	int exchangeCountFree;
	int exchangeCountPay;
	/// <summary>
	/// Set by the error callback of either exchange request and cleared at the start of each
	/// Exchange run; it decides whether the paid request and the result dialog happen.
	/// </summary>
	bool exchangeFailed;
	#endregion


	#region public function and coroutine

	/// <summary>
	/// The last two counts are numbers of holy water, not crystals; they are sent as exchangeCnt
	/// for each side, and a count of zero or less skips that side's request.
	/// </summary>
	public void Boot(int crystalFreeNumBefore, int crtystalFreeNumAfter, int crystalPayNumBefore, int crtystalPayNumAfter, int holyWaterExchangeNum, int holyWaterHaveNum, uShopListAssetData needAssetFree, uShopListAssetData needAssetPay, int exchangeCountFree, int exchangeCountPay)
	{
		UISupporter.UI.SetLabelFormat(labelCrystalFreeNum, crystalFreeNumBefore);
		UISupporter.UI.SetLabelFormat(labelCrystalPayNum, crystalPayNumBefore);
		UISupporter.UI.SetLabelFormat(labelExchangeCrystalFreeNum, crtystalFreeNumAfter);
		UISupporter.UI.SetLabelFormat(labelExchangeCrystalPayNum, crtystalPayNumAfter);
		UISupporter.UI.SetLabelFormat(labelExchangeWaterPayNum, holyWaterExchangeNum);
		// The held label shows the total after the exchange, for example 3 held and 2 exchanged
		// shows 5.
		UISupporter.UI.SetLabelFormat(labelHaveWaterPayNum, holyWaterHaveNum + holyWaterExchangeNum);
		this.needAssetFree = needAssetFree;
		this.needAssetPay = needAssetPay;
		this.exchangeCountFree = exchangeCountFree;
		this.exchangeCountPay = exchangeCountPay;
	}

	protected override IEnumerator Init()
	{
		if (canvas) canvas.CanvasIn();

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
	/// UIセットアップ
	/// </summary>
	void SetUI()
	{
		UISupporter.UI.SetLabelSimple(labelHelpHeader, "AVALON_WAR_EXCHANGE_CONFIRM_HEADER");
	}

	/// <summary>
	/// 交換ボタン押下
	/// </summary>
	void OnClick_Exchange()
	{
		RsUtil.StartCoroutineSafe(this, Exchange());
	}

	/// <summary>
	/// 交換
	/// </summary>
	IEnumerator Exchange()
	{
		// Paired with SetForceHide below, which runs only after the exchanges and the reload have
		// finished.
		UIDialogLoadingConnect.SetIgnoreHide(true);

		exchangeFailed = false;
		yield return AccessFree();
		// If the free exchange errored, the paid exchange is not attempted.
		if (!exchangeFailed) yield return AccessPay();

		// 所持アイテム・クリスタルなど結果リロード
		yield return AccessResult();

		UIDialogLoadingConnect.SetForceHide();

		// A failed exchange opens no result; the reload above still takes in one that went through.
		if (exchangeFailed) yield break;

		// リザルト
		RsGUIManager.ReqDialog<UIDialogAvalonWarExchangeResult>
			("AvalonWar/UIDialogAvalonWarExchangeResult", true);
	}

	/// <summary>
	/// 交換:青クリスタル
	/// </summary>
	Coroutine AccessFree()
	{
		// 必要無い
		if (exchangeCountFree <= 0) return null;

		// A count of zero or less returns null above, so yielding it only waits a frame and leaves
		// exchangeFailed unchanged.
		var request = new APIRequestShopExchange();
		// The exchange id and pattern come from the free-crystal asset entry that the core dialog
		// picked from the shop data.
		request.shopExchangeId = needAssetFree.shopExchangeId;
		request.exchangeCnt = exchangeCountFree;
		request.pattern = needAssetFree.pattern;

		// The response is ignored; an error skips the paid exchange and the result.
		return APIAgent.Instance.Access<uRewardList>(request,
			(res) =>
			{
			},
			(error) =>
			{
				exchangeFailed = true;
			});
	}

	/// <summary>
	/// 交換:赤クリスタル
	/// </summary>
	Coroutine AccessPay()
	{
		// 必要無い
		if (exchangeCountPay <= 0) return null;

		// Built the same way from the paid-crystal entry; an error here still lets the reload run
		// but blocks the result dialog.
		var request = new APIRequestShopExchange();
		request.shopExchangeId = needAssetPay.shopExchangeId;
		request.exchangeCnt = exchangeCountPay;
		request.pattern = needAssetPay.pattern;

		return APIAgent.Instance.Access<uRewardList>(request,
			(res) =>
			{
			},
			(error) =>
			{
				exchangeFailed = true;
			});
	}

	/// <summary>
	/// リザルト
	/// </summary>
	Coroutine AccessResult()
	{
		// Item list and user status are reloaded in one call; errors are ignored, so Exchange goes
		// on to hide the loading overlay either way.
		var requestList = new System.Collections.Generic.List<APIRequestBase>();
		requestList.Add(new APIRequestItemList());
		requestList.Add(new APIRequestUserStatus());

		return APIAgent.Instance.Access<uUserItemList>(requestList,
			(res) =>
			{
			},
			(error) =>
			{
			});
	}

	#endregion

}
