/*
 * Runs the bonus gacha screen: Init sets the music, theme and scene id, waits for the base API
 * access built from CreateRequestList_Init, then draws the view. SetView reads the play count from
 * the gacha status to pick the step data that sets the multi-draw count. It then starts
 * SetViewCoroutine without waiting; that coroutine shows pending dialogs one after another and
 * clears isShowDialog when done. OnClick's confirm dialog hands a draw to DoGacha, and
 * CreateRequestList_DoGacha builds the requests for a draw. After a result, AfterResult stores any
 * bonus reward id so the next SetViewCoroutine shows the back-to-top dialog for it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaBonus : UIScreenGachaBase {

	[SerializeField]
	private UILabel[] labelTimers;
	[SerializeField]
	private UILabel labelTimer_Days;

	public UIPartsCommonGachaBtn	commonGachaButton;

	private int stepNum = 0;
	private GachaLocalStepData gachaStepData;
	/// <summary>
	/// Extend reward id from the last draw's first hit bonus; 0 means no back-to-top dialog is
	/// pending, and it returns to 0 once that dialog closes or cannot be created.
	/// </summary>
	private int bonusExtendRewardId = 0;

	protected override IEnumerator Init()
	{
		LogHelper.Log("BonusGacha : Init");
		
		SetInitScreen(SoundManager.BGM_ID._BGM075);

		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 29;

		yield return ApiAccess();

		yield return RsUtil.StartCoroutineSafe(this, SetView());
	}

	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		var apiRequests = new List<APIRequestBase>();

		// gacha_bonus_in_information
		var req = new APIRequestUserMarquee();
		req.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_BONUS);
		apiRequests.Add(req);

		var reqGAchaStatus = new APIRequestGachaStatus();
		reqGAchaStatus.gachaThemeId = gachaThemeId;
		apiRequests.Add(reqGAchaStatus);

		// The server time request is only added when a state timer exists.
		if(stateTimer != null){
			apiRequests.Add(new APIRequestSystemGetTime());
		}

		return apiRequests;
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		TopObject.SetActive(true);

		SetViewCristal();

		// Stays true until SetViewCoroutine has finished its dialogs.
		isShowDialog = true;

		SetTimer();

		//表示するタイマー
		SetToggleTimer(1, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

		// 回数天井用にステップ追加
		stepNum = masterDataManager.Instance.GachaStatus.execNum + 1;
		// The step is one past the finished play count, so execNum 2 gives step 3; with no step
		// data for it, multiCount keeps its earlier value.
		gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, stepNum);
		if (gachaStepData != null) {
			multiCount = gachaStepData.DisplayData1;
		}
		LogHelper.Log(" ####################### gacha theme id : " + gachaThemeId + " step num : " + stepNum + " , " + multiCount);
		commonGachaButton.SetCommonGachaBtn(this, multiCount, stepNum);

		if (_anim)
		{
			if (AnimController != null)
			{
				AnimController.AnimationSequence();
			}
			if (canvas != null)
			{
				canvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
			}
		}

		// Started without waiting, so SetView, and Init through it, return before the dialogs
		// below close.
		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));
		yield break;
	}

	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		// The viewType argument is ignored and ENDTIME is always passed; the days label is
		// attached only after the base call.
		base.SetToggleTimer(startIndex, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);
		stateTimer.labelRemainDays = labelTimer_Days;
	}

	protected override IEnumerator SetViewCoroutine(bool _anim = true)
	{
		// Without animation, as after a result, the wait for the animation callback is skipped.
		if (_anim && AnimController)
		{
			var wait = true;
			AnimController.Callback = () =>
			{
				wait = false;
			};
			while (wait)
			{
				yield return null;
			}
		}

		LogHelper.Log(" ##################### bonus extend reward id : " + bonusExtendRewardId);
		// Each reward id is shown once: it is reset when the dialog closes, or at once if the
		// dialog can't be created, so a later SetView doesn't show it again.
		if (0 < bonusExtendRewardId) {
			var wait = true;
			Action<int> a = (int x) => {
				wait = false;
				bonusExtendRewardId = 0;
			};

			UIDialogGachaAttributeBackToTop dialog = RsGUIManager.ReqDialog<UIDialogGachaAttributeBackToTop>("Gacha/UIDialogGachaAttributeBackToTop", true, a);
			if (dialog == null) {
				wait = false;
				bonusExtendRewardId = 0;
			} else {
				dialog.bonusExtendRewardId = bonusExtendRewardId;
				dialog.title = masterDataManager.Instance.MessageForKey("GACHA_BONUS_DIALOG_B2T_TITLE");
				while (wait) {
					yield return null;
				}
			}
		}

		// The review prompt is skipped when IS_AU is set; the barrier const fetched by
		// CreateRequestList_DoGacha suppresses it for any value other than "0", while a missing
		// table or entry leaves it shown.
		if (isShowDialogReview && !masterDataManager.Instance.IS_AU)
		{
			bool barrier = false;
			if (masterDataManager.Instance.DataBaseUnityConst != null)
			{
				uDataBaseUnityConstData data = null;
				data = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
				if (data != null)
				{
					string val = data.unityValue;
					if (val.Equals("0") == false)
					{
						barrier = true;
					}
				}
			}

			if (barrier == false)
			{
				var wait = true;
				Action<int> a = (int x) =>
				{
					wait = isShowDialogReview = false;
				};

				UIDialogReview dialog = RsGUIManager.ReqDialog<UIDialogReview>("Gacha/UIDialogReview", true, a);
				if (dialog == null)
				{
					wait = isShowDialogReview = false;
				}
				else
				{
					dialog.msg.text = masterDataManager.Instance.MessageForKey("DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE");
					// Waits for the review dialog to close, then sets and saves the first-SSR
					// flag.
					while (wait)
					{
						yield return null;
					}
					//初回ガチャでSSR時のダイアログ表示処理
					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			}
		}

		isShowDialog = false;
	}

	protected override IEnumerator AfterResult()
	{
		// Only the first hit bonus is used; with no play data or no hits the field keeps its
		// value, normally 0.
		if (masterDataManager.Instance.GachaPlay != null && masterDataManager.Instance.GachaPlay.hitBonus != null && masterDataManager.Instance.GachaPlay.hitBonus.Count > 0) {
			bonusExtendRewardId = masterDataManager.Instance.GachaPlay.hitBonus[0].extendRewardId;
		}
		
		LogHelper.Log(" ##################### bonus extend reward id : " + bonusExtendRewardId);

		panel.alpha = 1.0f;

		// Redraws without animation, so SetViewCoroutine goes straight to the bonus and review
		// dialogs.
		RsUtil.StartCoroutineSafe(this, SetView(false));
		yield break;
	}

	protected override void OnClick(int count)
	{
		if (IsCalledButton())
		{
			return;
		}
		// Closing the confirm dialog, or failing to create it, releases the button lock and
		// refreshes the crystal counts.
		Action<int> closecallback = (int x) =>
		{
			button_called = false;

			SetViewCristal();
		};

		UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, closecallback);
		if (dialog == null)
		{
			button_called = false;
			SetViewCristal();
		}
		else{
			dialog.gachaThemeId = m_gachaThemeId;
			// Any count other than 1 is treated as a multi draw.
			dialog.m_IsMulti	= ( count == 1 ) ? false : true;
			dialog.multiCount	= count;
			dialog.callback = DoGacha;
			dialog.closeCallback = CloseDialogGacha;

			// The step note is shown only for multi draws and only when step data exists.
			if (count > 1 && gachaStepData != null) {
				dialog.NoteText = gachaStepData.DialogText;
			}
		}

		showDialog = dialog;

		isShowDialog = true;
	}

	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		var apiRequests = new List<APIRequestBase>();

		var req = new APIRequestGachaPlay();
		req.gachaThemeId = m_gachaThemeId;
		req.priceType = 2;
		req.assetValue = _assetValue;
		req.playCount = _playCount;

		apiRequests.Add(req);

		APIRequestCardList reqCardList = new APIRequestCardList();
		apiRequests.Add(reqCardList);

		APIRequestItemList reqItemList = new APIRequestItemList();
		apiRequests.Add(reqItemList);

		APIRequestUserStatus reqUserStatus = new APIRequestUserStatus();
		apiRequests.Add(reqUserStatus);

		// Refreshing the gacha status lets the next SetView compute its step from the new play
		// count.
		var reqGachaStatus = new APIRequestGachaStatus();
		reqGachaStatus.gachaThemeId = gachaThemeId;
		apiRequests.Add(reqGachaStatus);

		// The review barrier const is fetched only when IS_AU is false, the same condition
		// SetViewCoroutine checks before reading it.
		if (!masterDataManager.Instance.IS_AU)
		{
			APIRequestDatabaseUnityConst reqGachaSsrReviewBarrier = new APIRequestDatabaseUnityConst();
			reqGachaSsrReviewBarrier.unityKey = "gachaSsrReviewBarrierAndroid";
			apiRequests.Add(reqGachaSsrReviewBarrier);
		}

		return apiRequests;
	}

	private void OnClick_News()
	{
		OpenDialogDetail("新規追加武具", "BonusGachaDetail", gachaThemeId);
	}

	private void OnClick_BonusDetail()
	{
		if (IsCalledButton())
		{
			return;
		}

		UIDialogGachaAttributeSchedule dialog = RsGUIManager.ReqDialog<UIDialogGachaAttributeSchedule>("Gacha/UIDialogGachaAttributeSchedule", true, null);
		// If the schedule dialog can't be created the button lock is released at once; otherwise
		// the action passed to Boot releases it.
		if (dialog == null)
		{
			button_called = false;
			return;
		}
		else{
			var action = new Action(() =>
			{
				button_called = false;
			});

			dialog.Boot(action, UIDialogGachaAttributeSchedule.TOUCH_TYPE.NORMAL, UIDialogGachaAttributeSchedule.TEXTURE_TYPE.BONUS_LINEUP);
		}
	}
}
