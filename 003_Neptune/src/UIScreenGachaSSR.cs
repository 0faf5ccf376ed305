/*
 * Drives the SSR gacha screen (scene 21, with its own BGM) and follows the same flow as the SR10
 * screen. Init sets the theme id and marquee, waits on an ApiAccess that expects
 * APIResponseGachaStatus, then runs SetView. A successful response updates a toggle from
 * GachaStatus.execNum, and AfterResult does the same after a draw before rebuilding the view.
 * SetView shows the blue-crystal price times multiCount, and the confirm dialog is limited to its
 * blue button. SetToggleTimer also attaches a remaining-days label to the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaSSR : UIScreenGachaBase
{
	[SerializeField]
	private UILabel labelGachaMultiCrystalNum;
	[SerializeField]
	private UICompositeToggle toggleButton;
	[SerializeField]
	private UILabel labelTimer_Days;

	protected override IEnumerator Init()
	{
		LogHelper.Log("GachaSSR10 : Init");

		// m_gachaThemeId must be set before ApiAccess, because the init request list reads this
		// field.
		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 21;
		DefaultMarquee = "【１人１回限定】[ffff00]10連SSR武具確定！！";

		SetInitScreen (SoundManager.BGM_ID._BGM072);

		yield return ApiAccess();

		yield return RsUtil.StartCoroutineSafe(this, SetView());
	}

	protected override void SetInitScreen(SoundManager.BGM_ID bgmId)
	{
		SoundManager.BgmCrossFade(bgmId, 1, true, 1);
		isAPIFinish = false;

		// Each footer button is created only when missing. It is then shifted by the footer
		// parent's local x and y, keeping z.
		if (null == pocoBtn)
		{
			pocoBtn = UIPartsPocoSystem.Create (Panel_Footer, false);
			RsUtil.SetLocalPos (pocoBtn.transform, pocoBtn.transform.localPosition.x - Panel_Footer.transform.parent.localPosition.x, pocoBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y, pocoBtn.transform.localPosition.z);
		}

		if (null == backBtn) {
			backBtn = UIPartsCommonBack.Create (Panel_Footer, false);
			RsUtil.SetLocalPos (backBtn.transform, backBtn.transform.localPosition.x - Panel_Footer.transform.parent.localPosition.x, backBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y, backBtn.transform.localPosition.z);
		}
	}

	/// <summary>
	/// 初期情報取得 上書き
	/// </summary>
	protected override Coroutine ApiAccess()
	{
		// Success and error both go to the base-class handlers. On success, the override below
		// also sets the toggle.
		return APIAgent.Instance.Access<APIResponseGachaStatus>(CreateRequestList_Init(gachaThemeId), (res) =>
		{
			CallbackSuccessApi();
		}, (e) =>
		{
			CallbackErrorForApi();
		}, false, false, false);
	}

	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> req = new List<APIRequestBase> ();

		// The status request takes m_gachaThemeId; the gachaThemeId parameter is not read.
		APIRequestGachaStatus reqGachaStatus = new APIRequestGachaStatus ();
		reqGachaStatus.gachaThemeId = m_gachaThemeId;
		req.Add (reqGachaStatus);

		APIRequestUserMarquee reqMarquee = new APIRequestUserMarquee ();

		reqMarquee.SetCategory (APIRequestUserMarquee.CATEGORY.GACHA_SSR);
		req.Add (reqMarquee);

		// Server time is requested only when a timer part exists.
		if (null != stateTimer)
		{
			//send ask for gacha access time.
			req.Add (new APIRequestSystemGetTime());
		}

		return req;
	}

	protected override void CallbackSuccessApi()
	{
		base.CallbackSuccessApi ();
		SetToggleButton ();
	}

	/// <summary>
	/// トグルボタン制御
	/// </summary>
	private void SetToggleButton()
	{
		// Any execNum above zero turns the toggle on: 0 gives false, and 2 gives true.
		bool isOneTimeChance = masterDataManager.Instance.GachaStatus.execNum > 0;

		toggleButton.booleanValue = isOneTimeChance;
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		TopObject.SetActive(true);
		SetViewCristal();

		isShowDialog = true;

		SetTimer ();
		SetToggleTimer (1);

		GachaThemePriceTypeData priceTypeData = masterDataManager.Instance.GetGachaThemePriceTypeData(m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL);
		// The price is read from the blue-crystal entry and stored in m_CrystalFreeNum. With a
		// price of 30 and multiCount 10, the label formats 300.
		m_CrystalFreeNum = priceTypeData.Price;

		labelGachaMultiCrystalNum.text = NumberDisp.Instance.ConvNum(m_CrystalFreeNum * multiCount, 3, false, false);

		if (_anim)
		{
			// canvas and AnimController are used without null checks, so both must be assigned
			// whenever _anim is true.
			canvas.CanvasIn ();
			RsUtil.StartCoroutineSafe (this, canvas.FadeIn (false));

			AnimController.AnimationSequence ();
		}

		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(true));

		yield break;
	}

	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		// viewType is not forwarded to base. The days label is set after base has run, which
		// relies on stateTimer existing by then.
		base.SetToggleTimer ( startIndex );
		stateTimer.labelRemainDays = labelTimer_Days;
	}
		
	protected override IEnumerator AfterResult()
	{
		SetToggleButton();

		// Panel alpha is reset to 1, then SetView runs again with animation.
		panel.alpha = 1;
		RsUtil.StartCoroutineSafe (this, SetView ());

		yield break;
	}

	protected override void OnClick(int count)
	{
		if (IsCalledButton())
		{
			return;
		}

		// The close handler clears button_called and refreshes the crystals. When no dialog is
		// returned, the same reset runs at once.
		UIDialogGachaCommonConfirm confirm = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>
			("Gacha/UIDialogGachaCommonConfirm", true, (x)=>{button_called = false; SetViewCristal ();});
		if( null == confirm) {
			button_called = false;
			SetViewCristal ();
		} else {
			confirm.gachaThemeId = m_gachaThemeId;
			confirm.m_IsMulti = true;
			confirm.callback = new System.Action<int, int>(DoGacha);
			confirm.closeCallback = new System.Action (CloseDialogGacha);
			confirm.NoteText = masterDataManager.Instance.MessageForKey("GACHA_SSR_DIALOG_MESSAGE");
			// The SR and SR10 screens leave buttonBitIndex unset; here it is set to
			// BUTTON_BLUE_ONLY.
			confirm.buttonBitIndex = UIDialogGachaCommonConfirm.BUTTON_BLUE_ONLY;
		}

		showDialog = confirm;
		isShowDialog = true;
	}

	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> req = new List<APIRequestBase> ();

		// The play request comes first, followed by card, item, user status and gacha status
		// requests for this theme.
		APIRequestGachaPlay reqGachaPlay = new APIRequestGachaPlay ();
		reqGachaPlay.gachaThemeId = m_gachaThemeId;
		reqGachaPlay.priceType = (int)GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL;
		reqGachaPlay.assetValue = _assetValue;
		reqGachaPlay.playCount = _playCount;
		req.Add (reqGachaPlay);

		req.Add (new APIRequestCardList ());
		req.Add (new APIRequestItemList ());
		req.Add (new APIRequestUserStatus ());
		// Status is requested again with the play, so the execNum that SetToggleButton reads in
		// AfterResult can be refreshed.
		APIRequestGachaStatus reqGachaStatus = new APIRequestGachaStatus();
		reqGachaStatus.gachaThemeId = m_gachaThemeId;
		req.Add(reqGachaStatus);

		// Apple Store Reviewレビュー対策  gachaSsrReviewBarrierAndroid
		if (!masterDataManager.Instance.IS_AU)
		{
			APIRequestDatabaseUnityConst apiReqDBKey = new APIRequestDatabaseUnityConst ();
			apiReqDBKey.unityKey = "gachaSsrReviewBarrierAndroid";
			req.Add (apiReqDBKey);
		}

		return req;
	}

	private void OnClick_News()
	{
		// Opens the detail dialog using the BlueCrystal10SsrGachaDetail key.
		OpenDialogDetail ("新規追加武具", "BlueCrystal10SsrGachaDetail", gachaThemeId);
	}
}
