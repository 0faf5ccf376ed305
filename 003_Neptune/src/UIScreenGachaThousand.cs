/*
 * Runs a step gacha screen with two layouts chosen by categorySubId, and a chain of themes ordered
 * by a server set list. Init plays the BGM, runs ApiAccess and then SetView. SetView turns the
 * server's step and loop counters into step data and the button state, and SetViewCoroutine waits
 * for the animation before showing the first-visit news and review dialogs. The three ten-draw
 * handlers store which theme to play and which button bit to show, then the shared OnClick opens
 * the confirm dialog. The set list decides the timer labels and the message CoroutineExecEnd shows
 * before returning to the gacha top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaThousand : UIScreenGachaBase {

	public enum Omega72GachaType
	{
		/// <summary>
		/// Only the value minus one is used, as the toggleMain index.
		/// </summary>
		TYPE_1ST = 1,
		TYPE_2ND
	}

	[SerializeField] private UICompositeToggle toggleMain;
	[SerializeField] private UILabel[] labelTimers;
	[SerializeField] private UILabel labelLimitTimer_Time;
	[SerializeField] private UILabel labelLimitTimer_Day;

	private Omega72GachaType omega72GachaType;

	// メッセージ中のStep番号取得用のStep番号保持
	private int stepNum;
	private bool isEndStep;

    // ボタンの種類を取得するための保持
    private GachaLocalStepData gachaStepData;

    public UIPartsCommonGachaBtn commonGachaButton;

    // ボタンインデックス設定　初期値は青10連
    private int buttonBitIndex = 7;

    protected override IEnumerator Init()
    {
        LogHelper.Log("Thousand : Init");

        SetInitScreen(SoundManager.BGM_ID._BGM065);
        // The request builder reads m_gachaThemeId, so it is set before ApiAccess.
        m_gachaThemeId = gachaTheme.gachaThemeId;
        sceneId = SceneDefine.SceneID.GACHA_1000;
        omega72GachaType = (Omega72GachaType)categorySubId;
        yield return ApiAccess();
        yield return RsUtil.StartCoroutineSafe(this, this.SetView());
    }

	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestUserMarquee req = new APIRequestUserMarquee();
		req.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_THOUSAND);
		requestList.Add(req);

		APIRequestGachaAvalon gachaReq = new APIRequestGachaAvalon();
		gachaReq.gachaThemeId = m_gachaThemeId;
		requestList.Add(gachaReq);

		// リクエストの生成
		APIRequestDatabaseUnityConstList phuReq = new APIRequestDatabaseUnityConstList();
		phuReq.unityKeyList = new List<string>();

		// ガチャ1000用の定数追加
		phuReq.unityKeyList.Add("gachaOmega72LineUp");
		phuReq.unityKeyList.Add("gachaThousandSetList");

		// リストに追加
		requestList.Add(phuReq);

		// The server time request is added only when stateTimer is set.
		if (stateTimer != null)
		{
			requestList.Add(new APIRequestSystemGetTime());
		}

		return requestList;
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		TopObject.SetActive(true);

		// 現在のステップ番号を取得（0）
		stepNum = masterDataManager.Instance.GachaAvalon.status.stepNum + 1;

		// StepUpGachaの周回数をチェック
		isEndStep = masterDataManager.Instance.GachaAvalon.status.loopNum > 0;

		// 再度１から開始の場合に正しい文言になるようにする
		if (isEndStep)
		{
            // 次はない場合　stepNumは-1にする
			gachaStepData = null;
			// Any completed loop switches off the step: stepNum -1 goes to the step lookup and the
			// button. For example, loopNum 1 gives -1, while loopNum 0 with server step 0 gives 1.
			stepNum = -1;
		}

        // ガチャのステップデータ取得
        gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, stepNum, true);

		LogHelper.Log("Thousand Gacha : stepNum : " + stepNum + " , endStep : " + isEndStep); // 初期値 1

		SetViewCristal();
		isShowDialog = true;

		SetTimer();

		SetToggleTimer(0, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

		// Example: TYPE_2ND selects toggle index 1.
		int toggleIndex = (int)omega72GachaType-1;
		toggleMain.SetIndexValue(toggleIndex);

        // ガチャの種類や状態を指定してボタンをセット
        commonGachaButton.SetCommonGachaBtn(this, multiCount, stepNum, true);

        // 演出が途中で切り替わると困るのでアニメーションが終わってから再生
        if (_anim)
        {
            if (AnimController != null)
            {
                AnimController.AnimationSequence();
            }
            if (canvas != null)
            {
                canvas.CanvasIn();
                RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
            }
        }

        RsUtil.StartCoroutineSafe(this, SetViewCoroutine(true));
        yield break;
	}

    protected override IEnumerator SetViewCoroutine(bool _anim = true)
	{
		if (_anim && AnimController != null) {
			bool wait = true;
			AnimController.Callback = delegate() {
				wait = false;
			};
			while (wait)
				yield return null;
		}

		// The news dialog opens only once; isFirst is cleared so reruns of Init after a play skip
		// it.
		if (isFirst)
		{
			OnClick_News();
			isFirst = false;
		}

		// Skipped when IS_AU is set or the barrier constant is anything but "0". The SSR flag is
		// saved only after the dialog closes.
		if (isShowDialogReview && !masterDataManager.Instance.IS_AU)
		{
			bool barrier = false;
			if (masterDataManager.Instance.DataBaseUnityConst != null)
			{
                uDataBaseUnityConstData dbuc = null;
                // ガチャのSSR出金レビューの時はガチャ専用のAndroid06バリアを使用
                dbuc = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
                if (dbuc != null)
				{
					string val = dbuc.unityValue;
					if (!val.Equals("0"))
					{
						barrier = true;
					}
				}
			}

			if (!barrier)
			{
				bool wait = true;

				// OKボタンイベント
				UIDialogReview dialog = RsGUIManager.ReqDialog<UIDialogReview>("Gacha/UIDialogReview", true, delegate(int x)
				{
					wait = isShowDialogReview = false;
				});
				if (dialog == null)
				{
					wait = isShowDialogReview = false;
				}
				else
				{
					dialog.msg.text = masterDataManager.Instance.MessageForKey("DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE");

					while (wait)
						yield return null;

					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			}
		}

		isShowDialog = false;
	}

	#region SetTimer
	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		// themeList and seqList are parallel lists. The loop reads this theme's sequence number,
		// which stays 0 if the theme is absent.
		APIResponseGachaThousandSetList gachaSetList = masterDataManager.Instance.GachaThousandSetList;
		if (gachaSetList != null) {
			int currentSet = 0;
			int seq = 0;

			for (int i=0; i < gachaSetList.themeList.Count; ++i) {
				if (gachaThemeId == gachaSetList.themeList[i]) {
					currentSet = gachaSetList.seqList[i];
					break;
				}
			}
			// Example: a theme at sequence 1 with a sequence 2 present gives seq 2, the message on
			// the limit labels, startIndex 2 and ONLY_DAY. An unlisted theme has currentSet 0, so
			// a sequence 1 entry also takes this branch. keys has two entries, so seq must be 1 or
			// 2.
			if (gachaSetList.seqList.Contains(currentSet + 1)) {
				seq = currentSet+1;
				var keys = new string[]{ "GACHA_THOUSAND_2ND_TIMER", "GACHA_THOUSAND_2ND_TIMER" };
				var token = keys[seq-1];
				labelLimitTimer_Time.text = labelLimitTimer_Day.text = masterDataManager.Instance.MessageForKey(token);
				startIndex = 2;
				viewType = UIPartsGachaTimer.VIEW_TYPE.ONLY_DAY;
			} else {
				startIndex = 0;
				viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME;
			}
		}

		// With no set list, the caller's startIndex is kept. labelTimers must hold index
		// startIndex + 1, and the base receives startIndex + 1, for example 3 on the next-set
		// branch.
		stateTimer.labelRemainTime = labelTimers[startIndex];
		stateTimer.labelRemainDays = labelTimers[startIndex+1];

		LogHelper.Log(" ################### SetToggleTimer startIndex : " + startIndex);
		base.SetToggleTimer(startIndex + 1, viewType);
	}
	#endregion

	protected override IEnumerator AfterResult()
	{
		// Reruns the full Init so the step counters and the button are reloaded after a play.
		panel.alpha = 1;
		RsUtil.StartCoroutineSafe(this, Init());
        yield break;
	}


	#region DoTen

    /// <summary>
    /// Button bit 7 is the default; a step whose multiButtonType is nonzero uses 6 instead.
    /// </summary>
    public override void OnClick_DoTen()
    {
        playGachaThemeId = gachaThemeId;
        if (gachaStepData == null)
        {
            buttonBitIndex = 7;
        }
        else
        {
            buttonBitIndex = gachaStepData.multiButtonType == 0 ? 7 : 6;
        }
        OnClick(multiCount);
    }

    public void OnClick_DoTen_Red()
    {
        // Plays the special theme when one exists, otherwise this screen's theme.
        playGachaThemeId = SpecialGachaTheme == null ? gachaThemeId : SpecialGachaTheme.gachaThemeId;
        buttonBitIndex = 6;
        OnClick(multiCount);
    }

    public void OnClick_DoTen_Blue()
    {
        playGachaThemeId = gachaThemeId;
        buttonBitIndex = 5;
        OnClick(multiCount);
    }

    // メッセージの中身
    protected override void OnClick(int count)
	{
		if (IsCalledButton())
			return;

		// Closing the dialog or failing to create it both release button_called and refresh the
		// crystals.
		UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate(int x) {
			button_called = false;
			SetViewCristal();
		});
		if (dialog == null)
		{
			button_called = false;
			SetViewCristal();
		}
		else
		{
            //　10連は特別に演出毎にメッセージを入れ替える
            if (count == 10)
            { 
                if(gachaStepData != null) dialog.NoteText = gachaStepData.DialogText;
                else dialog.NoteText = masterDataManager.Instance.MessageForKey("GACHA_THOUSAND_DIALOG_MESSAGE");
            }
            else
            {
                dialog.NoteText = masterDataManager.Instance.MessageForKey("GACHA_THOUSAND_DIALOG_MESSAGE");
            }

			dialog.gachaThemeId = playGachaThemeId;
			// Counts of 2 or more are multi draws, and only those carry the button bit chosen by
			// the ten-draw handlers.
			dialog.m_IsMulti = count < 2 ? false : true;

            dialog.callback = DoGacha;
			dialog.closeCallback = CloseDialogGacha;

			if (dialog.m_IsMulti)
			{
				dialog.buttonBitIndex = buttonBitIndex;
			}
		}
		showDialog = dialog;
		isShowDialog = true;
	}
	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestGachaPlay playReq = new APIRequestGachaPlay();
		// Uses the theme chosen by the clicked button, which may be the special theme.
		playReq.gachaThemeId = playGachaThemeId;
		playReq.priceType = (int)GachaThemePriceTypeData.PRICE_TYPE.NORMAL;
		playReq.assetValue = _assetValue;

		playReq.playCount = _playCount;
		requestList.Add(playReq);

		requestList.Add(new APIRequestCardList());

		requestList.Add(new APIRequestItemList());

		requestList.Add(new APIRequestUserStatus());

        // The barrier constant is fetched only when IS_AU is off, the same case in which
        // SetViewCoroutine can show the review dialog.
        if (!masterDataManager.Instance.IS_AU)
        {
            APIRequestDatabaseUnityConst phReq = new APIRequestDatabaseUnityConst();
            phReq.unityKey = "gachaSsrReviewBarrierAndroid";
            requestList.Add(phReq);
        }

		return requestList;
	}
	#endregion

	#region OnClick
	void OnClick_Lineup ()
	{
		if (IsCalledButton())
			return;

		// Only the close callback resets button_called; no fields are set on the dialog.
		UIDialogGachaOmega72Detail dialog = RsGUIManager.ReqDialog<UIDialogGachaOmega72Detail>("Gacha/UIDialogGachaOmega72Detail", true, delegate(int x) {
			button_called = false;
		});
		if (dialog == null)
		{
			button_called = false;
		}
	}

    void OnClick_News()
    {
        OpenDialogDetail("新規追加武具", "ThousandGachaDetail", gachaThemeId);
    }

    #endregion

	protected override IEnumerator CoroutineExecEnd()
	{
		// isExecEnd stays true until backToTop runs; the loop lets any open dialog finish first.
		isExecEnd = true;
		while (isShowDialog)
			yield return null;

		// 閉じたらガチャトップへ戻る
		System.Action backToTop = delegate() {
			isExecEnd = false;
			RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false, false, null);
		};

		APIResponseGachaThousandSetList gachaSetList = masterDataManager.Instance.GachaThousandSetList;
		if (gachaSetList == null)
		{
			UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", backToTop, null, gachaTheme.name);
			yield break;
		}

		int currentSet = 0;
		// Same lookup as SetToggleTimer: this theme's sequence, or 0 when it is not listed.
		for (int i = 0; i < gachaSetList.themeList.Count; ++i) {
			if (gachaThemeId == gachaSetList.themeList[i]) {
				currentSet = gachaSetList.seqList[i];
				break;
			}
		}

		// 次のセットがある場合は次への案内を出す
		if (gachaSetList.seqList.Contains(currentSet + 1))
		{
			// A following set gets the next-set message; otherwise the timeout message names this
			// theme. Either way, closing returns to the gacha top.
			DialogMessageDataBase msgData = new DialogMessageDataBase();
			msgData.OkButton = "OK";
			msgData.CancelButton = "0";
			msgData.Message = masterDataManager.Instance.MessageForKey("GACHA_THOUSAND_NEXT");
			UISupporter.ReqDialogMsg(msgData, backToTop, null, string.Empty);
		}
		else
		{
			UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", backToTop, null, gachaTheme.name);
		}
	}
}
