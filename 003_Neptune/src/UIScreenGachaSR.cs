/*
 * Drives the SR gacha screen. Init sets the theme id, scene id 14 and the default marquee, then
 * starts the BGM and the footer buttons. It sets up the gacha-ball textures, waits on the
 * inherited ApiAccess and then builds the view. The first request batch fetches the SR marquee,
 * plus server time when a timer part exists. SetView fills in the crystals, timer, buttons, Spine
 * character and the optional entry animation. A button press opens a shared confirm dialog whose
 * callback is DoGacha, and CreateRequestList_DoGacha builds the play request followed by refresh
 * requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaSR : UIScreenGachaBase
{
	[SerializeField]
	private UILabel labelGachaCrystalNumFree;
	[SerializeField]
	private UILabel labelGachaCrystalNum;
	[SerializeField]
	private SkeletonAnimation skeleCharacter;
	[SerializeField]
	private GameObject gacha_ball;
	[SerializeField]
	private List<UITexture> ballFrontList;
	[SerializeField]
	private List<UITexture> ballBackList;
	[SerializeField]
	private List<UITexture> cacheList;

	/// <summary>
	/// Remaining-days label, attached to stateTimer each time SetToggleTimer runs.
	/// </summary>
	[SerializeField]
	private UILabel labelTimer_Days;
	private int m_CrystalNumFree;


	protected override IEnumerator Init()
	{
		LogHelper.Log("GachaSR : Init");

		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 14;
		DefaultMarquee = "期間限定！10連ガチャでSR武具が１個確定中！";

		SetInitScreen(SoundManager.BGM_ID._BGM057);

		// Ball textures are prepared before the API call, so they are ready by the time SetView
		// activates gacha_ball.
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.SetupGachaBall(14, m_gachaThemeId, cacheList, ballFrontList, ballBackList));

		yield return ApiAccess();

		yield return RsUtil.StartCoroutineSafe(this, SetView());
	}

	protected override void SetInitScreen(SoundManager.BGM_ID bgmId)
	{
		SoundManager.BgmCrossFade(bgmId, 1, true, 1);
		isAPIFinish = false;

		// The button is created only when it is missing, so calling this again does not add a
		// second one.
		if (null == pocoBtn)
		{
			pocoBtn = UIPartsPocoSystem.Create (Panel_Footer, false);
			// Moves the button by the footer parent's local x and y and keeps z. A button at (100,
			// -50) under a parent at (20, 10) ends up at (80, -60).
			RsUtil.SetLocalPos (pocoBtn.transform, pocoBtn.transform.localPosition.x - Panel_Footer.transform.parent.localPosition.x, pocoBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y, pocoBtn.transform.localPosition.z);
		}

		if (null == backBtn) {
			backBtn = UIPartsCommonBack.Create (Panel_Footer, false);
			RsUtil.SetLocalPos (backBtn.transform, backBtn.transform.localPosition.x - Panel_Footer.transform.parent.localPosition.x, backBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y, backBtn.transform.localPosition.z);
		}
	}

	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> req = new List<APIRequestBase> ();

		APIRequestUserMarquee reqMarquee = new APIRequestUserMarquee ();

		reqMarquee.SetCategory (APIRequestUserMarquee.CATEGORY.GACHA_SR);
		req.Add (reqMarquee);

		// Server time is requested only when a timer part exists.
		if (null != stateTimer)
		{
			//send ask for gacha access time.
			req.Add (new APIRequestSystemGetTime());
		}

		return req;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
		if (null != skeleCharacter) 
		{
			// The skeleton's data asset is released before the field itself is cleared.
			skeleCharacter.skeletonDataAsset = null;
			skeleCharacter = null;
		}
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		LogHelper.Log("GachaSR : cbErrorF");
		TopObject.SetActive(true);

		SetViewCristal();

		isShowDialog = true;

		SetTimer ();
		SetToggleTimer (1);

		SetCommonGachaBtn (multiCount);

		// The skeleton loads in its own coroutine, so the rest of SetView does not wait for it.
		if (null != skeleCharacter) {
			var path = "Spine/Gacha/Guilty/GACHA_01/Gacha_01_SkeletonData";
			RsUtil.StartCoroutineSafe (this, SetSkeleton (skeleCharacter, path, "A_00_2"));
		}

		gacha_ball.SetActive (true);

		// When _anim is false, the canvas fade-in and the animation sequence are skipped. When it
		// is true, canvas and AnimController are each null-checked first.
		if (_anim)
		{
			if (null != canvas) {
				canvas.CanvasIn ();
				RsUtil.StartCoroutineSafe (this, canvas.FadeIn (false));
			}

			if (null != AnimController) {
				AnimController.AnimationSequence ();
			}
		}

		// SetViewCoroutine is started but not awaited. This method ends at once, so Init's wait
		// covers only the setup above.
		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(true));

		yield break;
	}

	protected override void SetToggleTimer (int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		// viewType is not passed on, because base is called with startIndex alone. The days label
		// is attached after base has run, which relies on stateTimer being set by then.
		base.SetToggleTimer ( startIndex );
		stateTimer.labelRemainDays = labelTimer_Days;
	}

	protected override void OnClick(int count)
	{
		// Ignores a press while an earlier press is still being handled.
		if (IsCalledButton())
		{
			return;
		}

		// The dialog's close handler clears button_called and refreshes the crystals. If no dialog
		// comes back, the same reset happens at once so the button is not left locked.
		UIDialogGachaCommonConfirm confirm = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, (x)=>{button_called = false;  SetViewCristal ();});
		if( null == confirm) {
			button_called = false;
			SetViewCristal ();
		} else {
			confirm.gachaThemeId = m_gachaThemeId;
			confirm.m_IsMulti = true;
			confirm.callback = new System.Action<int, int>(DoGacha);
			confirm.closeCallback = new System.Action(CloseDialogGacha);
			confirm.NoteText =masterDataManager.Instance.MessageForKey("GACHA_SR_DIALOG_MESSAGE");
		}

		// showDialog is null here when the dialog request returned nothing.
		showDialog = confirm;
		isShowDialog = true;
	}

	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> req = new List<APIRequestBase> ();

		// The play request goes first. The card, item and user status requests after it reload
		// data the play may change.
		APIRequestGachaPlay reqGachaPlay = new APIRequestGachaPlay ();
		reqGachaPlay.gachaThemeId = m_gachaThemeId;
		reqGachaPlay.priceType = (int)GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL;
		reqGachaPlay.assetValue = _assetValue;
		reqGachaPlay.playCount = _playCount;
		req.Add (reqGachaPlay);

		req.Add (new APIRequestCardList ());
		req.Add (new APIRequestItemList ());
		req.Add (new APIRequestUserStatus ());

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
		// Opens the detail dialog using the SrGachaDetail key for this theme.
		OpenDialogDetail ("新規追加武具", "SrGachaDetail", gachaThemeId);
	}
}
