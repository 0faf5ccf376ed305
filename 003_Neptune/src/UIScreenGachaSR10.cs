/*
 * Drives the SR10 gacha screen (scene 15), which overrides ApiAccess to expect an
 * APIResponseGachaStatus and keeps a toggle in step with the gacha status. Init sets the theme id
 * and marquee, starts the BGM and footer buttons, then waits on ApiAccess before calling SetView.
 * On success, CallbackSuccessApi runs the base handling and then SetToggleButton, which reads
 * GachaStatus.execNum. SetView shows the red-crystal cost of a multi draw. A press opens the
 * confirm dialog, and after a draw AfterResult refreshes the toggle and rebuilds the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaSR10 : UIScreenGachaBase
{
	[SerializeField]
	private UILabel labelGachaMultiCrystalNum;
	[SerializeField]
	private UICompositeToggle toggleButton;

	protected override IEnumerator Init()
	{
		LogHelper.Log("GachaSR10 : Init");

		// m_gachaThemeId must be set before ApiAccess runs, because CreateRequestList_Init reads
		// this field rather than its parameter.
		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 15;
		DefaultMarquee = "【１人１回限定】[ffff00]10連全部SR武具確定！！[-]さらに、その内1個は必ず[ffff00]SRキラ[-]が手に入る！";

		SetInitScreen (SoundManager.BGM_ID._BGM057);

		yield return ApiAccess();

		yield return RsUtil.StartCoroutineSafe(this, SetView());
	}

	protected override void SetInitScreen(SoundManager.BGM_ID bgmId)
	{
		SoundManager.BgmCrossFade(bgmId, 1, true, 1);
		isAPIFinish = false;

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
		// also updates the toggle.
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

		reqMarquee.SetCategory (APIRequestUserMarquee.CATEGORY.GACHA_SR10);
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
		// The base handling runs before the toggle is updated.
		base.CallbackSuccessApi ();
		SetToggleButton ();
	}

	/// <summary>
	/// トグルボタン制御
	/// </summary>
	private void SetToggleButton()
	{
		// Any execNum above zero turns the toggle on: 0 gives false, while 1 or 3 give true.
		bool isOneTimeChance = masterDataManager.Instance.GachaStatus.execNum > 0;

		toggleButton.booleanValue = isOneTimeChance;
	}		

	protected override IEnumerator SetView(bool _anim = true)
	{
		TopObject.SetActive(true);
		SetViewCristal();

		isShowDialog = true;

		SetTimer ();
		// The timer toggle starts at index 0 here, while the SR and SSR screens pass 1.
		SetToggleTimer (0);

		GachaThemePriceTypeData priceTypeData = masterDataManager.Instance.GetGachaThemePriceTypeData(m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);
		// The red-crystal price of one draw goes into m_CrystalNum. The label shows it times
		// multiCount, so a price of 50 with multiCount 10 formats 500.
		m_CrystalNum = priceTypeData.Price;

		labelGachaMultiCrystalNum.text = NumberDisp.Instance.ConvNum(m_CrystalNum * multiCount, 3, false, false);

		// Unlike the SR screen, canvas and AnimController are used without null checks, so both
		// must be assigned whenever _anim is true.
		if (_anim)
		{
			canvas.CanvasIn ();
			RsUtil.StartCoroutineSafe (this, canvas.FadeIn (false));

			AnimController.AnimationSequence ();
		}

		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(true));

		yield break;
	}

	protected override IEnumerator AfterResult()
	{
		// The toggle is refreshed first, then SetView starts with its default animation.
		SetToggleButton();

		// Panel alpha is reset to 1 before the view is rebuilt.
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
		UIDialogGachaCommonConfirm confirm = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, (x)=>{button_called = false;  SetViewCristal ();});
		if( null == confirm) {
			button_called = false;
			SetViewCristal ();
		} else {
			confirm.gachaThemeId = m_gachaThemeId;
			confirm.m_IsMulti = true;
			confirm.callback = new System.Action<int, int>(DoGacha);
			confirm.closeCallback = new System.Action (CloseDialogGacha);
			confirm.NoteText = masterDataManager.Instance.MessageForKey("GACHA_SR10_DIALOG_MESSAGE");
		}

		showDialog = confirm;
		isShowDialog = true;
	}
		
	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> req = new List<APIRequestBase> ();

		APIRequestGachaPlay reqGachaPlay = new APIRequestGachaPlay ();
		reqGachaPlay.gachaThemeId = m_gachaThemeId;
		reqGachaPlay.priceType = (int)GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL;
		reqGachaPlay.assetValue = _assetValue;
		reqGachaPlay.playCount = _playCount;
		req.Add (reqGachaPlay);

		req.Add (new APIRequestCardList ());
		req.Add (new APIRequestItemList ());
		req.Add (new APIRequestUserStatus ());
		// Gacha status is requested again along with the play, so the execNum that SetToggleButton
		// reads in AfterResult can be refreshed.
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
		// Opens the detail dialog using the Sr10GachaDetail key.
		OpenDialogDetail ("新規追加武具", "Sr10GachaDetail", gachaThemeId);
	}
}
