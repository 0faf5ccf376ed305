/*
 * Runs a step-up gacha screen with two variants, SR and SSR, chosen by categorySubId. Init plays
 * the BGM, builds the footer buttons, runs ApiAccess and then SetView. SetView turns the server's
 * step and loop counters into toggle states, bonus crystals and the price label, then starts
 * SetViewCoroutine for the follow-up dialogs. After a play, AfterResult saves the step just played
 * and reruns Init, so the next pass can show the back-to-top dialog for that step. The enum value
 * minus one indexes the per-variant arrays and toggles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaStepUp : UIScreenGachaBase
{
	public enum StepUpGachaType
	{
		/// <summary>
		/// The numeric values matter: the code subtracts one to get index 0 for SR and 1 for SSR.
		/// </summary>
		SR = 1, // ID 1  = SR
        SSR // ID 2     = SSR
	}

	[SerializeField] private UILabel labelGachaCrystalNum;

    // StepUpGacha Composit Toggle
    [SerializeField] private UICompositeToggle togglePanelSpecial;
    [SerializeField] private UICompositeToggle toggleStep;
    [SerializeField] private UICompositeToggle[] toggleSteps;
    [SerializeField] private UICompositeToggle toggleButton;
    [SerializeField] private UICompositeToggle[] toggleButtons;
    [SerializeField] private UICompositeToggle[] toggleButtonTitles;

    // StepUpGacha Btn　Has or Do
    [SerializeField] private UILabel[] labelHas_Do;

    // StepUpGacha Btn　Has or Do not
    [SerializeField] private UILabel[] labelHas_DoNot;

	/// <summary>
	/// AfterResult sets this so the next SetViewCoroutine shows the back-to-top dialog once. It is
	/// cleared when that dialog closes or fails to open.
	/// </summary>
	private bool isShowDialogGachaStepUpBackToTop;
	/// <summary>
	/// Snapshots of stepId and bonusBlueCrystalNum, taken before Init reloads them, so the dialog
	/// describes the step just played.
	/// </summary>
	private int prevStepId;
	private int prevBonusBlueCrystalNum;

	[SerializeField] private UILabel labelTimer_Days;

	/// <summary>
	/// Zero-based step from the server; master rows are matched with stepId + 1.
	/// </summary>
	public int stepId;
	/// <summary>
	/// Assigned only when the current step's extend reward is a blue-crystal star piece; otherwise
	/// it keeps its earlier value.
	/// </summary>
	private int bonusBlueCrystalNum;
	private bool isLastStep;
	/// <summary>
	/// True once loopNum reaches the variant's loop limit. The screen then shows the final toggle
	/// state and hides the play button.
	/// </summary>
	private bool isEndStep;

    // ガチャの箇所が共通化した為 StepUpGachaのTypeを変更
    public int typeId = 1;

    public StepUpGachaType stepUpGachaType;

    private bool m_IsDebug = true;

    private void InitForDebug()
    {

    }

	#region Init

	protected override IEnumerator Init()
	{
		LogHelper.Log( "StepupGacha : Init" );

		sceneId = SceneDefine.SceneID.GACHA_STEPUP;
        // Cast first because the request list and SetView index arrays with it.
        stepUpGachaType = (StepUpGachaType)categorySubId;

        DefaultMarquee = "全ステップで[00fcff]ブルークリスタル[-]がもらえる！！";
        SetInitScreen(SoundManager.BGM_ID._BGM058);
		yield return ApiAccess();
		yield return RsUtil.StartCoroutineSafe(this, this.SetView());
	}

	/// <summary>
	/// Runs on every Init, including after each play, so each footer button is created only while
	/// null. Its y is shifted by subtracting the footer parent's local y.
	/// </summary>
	protected override void SetInitScreen(SoundManager.BGM_ID bgmId)
	{
		SoundManager.BgmCrossFade(bgmId);
		isAPIFinish = false;

		if (pocoBtn == null)
		{
			pocoBtn = UIPartsPocoSystem.Create(Panel_Footer, false);
			pocoBtn.transform.SetLocalPosY(pocoBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y);
		}
		if (backBtn == null)
		{
			backBtn = UIPartsCommonBack.Create(Panel_Footer, false);
			backBtn.transform.SetLocalPosY(backBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y);
		}

	}

	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
        // Indexed by stepUpGachaType - 1, so categorySubId must be 1 or 2 to stay in range.
        APIRequestUserMarquee.CATEGORY[] m_MarqueeCategory = new APIRequestUserMarquee.CATEGORY[] { APIRequestUserMarquee.CATEGORY.GACHA_STEPUP_SR, APIRequestUserMarquee.CATEGORY.GACHA_STEPUP_SSR };
        List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestUserMarquee req = new APIRequestUserMarquee();
        req.SetCategory(m_MarqueeCategory[(int)stepUpGachaType-1]);
		requestList.Add(req);

		APIRequestGachaStepUp gachaReq = new APIRequestGachaStepUp();
		gachaReq.gachaThemeId = gachaTheme.gachaThemeId;
		requestList.Add(gachaReq);

		APIRequestDatabaseUnityConst phReq = new APIRequestDatabaseUnityConst();
		phReq.unityKey = "gachaStepupLoopCount";
		requestList.Add(phReq);

		requestList.Add(new APIRequestRemoteMaster_StepupGachaM());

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

        int[] loopCounts = { masterDataManager.Instance.GachaStepUpLoopCount.SR, masterDataManager.Instance.GachaStepUpLoopCount.SSR};

		stepId = masterDataManager.Instance.GachaStepUp.status.stepNum;
		int stepNum = stepId+1;
        int loopNum = masterDataManager.Instance.GachaStepUp.status.loopNum;
        // Example: an SR limit of 1 with loopNum 1 makes isEndStep true; loopNum 0 leaves it
        // false.
        isEndStep = loopNum >= loopCounts[(int)stepUpGachaType-1] ? true : false;

        LogHelper.Log("StepUpGacha : stepId : " + stepId);
        LogHelper.Log("StepUpGacha : loopNum : " + loopNum);

		m_gachaThemeId = gachaTheme.gachaThemeId;
		// Red-crystal price of one play; the label below multiplies it by the play count.
		m_CrystalNum = masterDataManager.Instance.GetGachaThemePriceTypeData(m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL).Price;

        LogHelper.Log("StepUpGacha : m_CrystalNum : " + m_CrystalNum);
		
        // SR = 0, SSR = 1  
        int toggleIndex = (int)stepUpGachaType - 1;

        LogHelper.Log("StepUpGacha : stepUpGachaType : " + stepUpGachaType);

        toggleStep.SetIndexValue(toggleIndex);
        toggleButton.SetIndexValue(toggleIndex);
        togglePanelSpecial.SetIndexValue(toggleIndex);

        UICompositeToggle tglStep = toggleSteps[toggleIndex];
        UICompositeToggle tglButton = toggleButtons[toggleIndex];
        UICompositeToggle tglButtonTitle = toggleButtonTitles[toggleIndex];
        UILabel has_do = labelHas_Do[toggleIndex];
        UILabel has_donot = labelHas_DoNot[toggleIndex];

        var masterGachaList = masterDataManager.Instance.StepupGachaM.masterData.stepupGachaM;
        // Only this theme's step rows are kept. An empty result is logged, but SetView carries on
        // with stepupGachaData null.
        var masterList = masterGachaList.FindAll(x => x.gachaThemeId == m_gachaThemeId);

        if (masterList.Count == 0) {
         LogHelper.LogError("illigal step_gacha_m, no exist theme id = " + m_gachaThemeId);
        }

        var stepupGachaData = masterList.Find(x => x.stepNum == stepNum);        

        if (isEndStep)
        {
            // With every step done, typeId and the toggle index point one past the last step. For
            // example, they are 3 for a three-step theme.
            typeId = masterList.Count;
        }
        else
        {            
            int stepGachaId = stepupGachaData == null ? 0 : stepupGachaData.stepupGachaId;

            typeId = stepNum;
            // Finds this step's reward row by table name, key column and step id. A missing step
            // row gives a null reward and an error log.
            ExtendRewardData extendReward = stepupGachaData == null ? null : masterDataManager.Instance.MasterExtendRewardGachaList.
                Find(x => x.PrimaryId == stepGachaId &&  x.PrimaryKey == "stepup_gacha_id" && x.TableName == "stepup_gacha_m");

            if (extendReward == null)
            {
                LogHelper.LogError("illigal extend_reward_m, no exist stepupGachaId = " + stepGachaId);
            }


            if (extendReward != null && extendReward.AssetCategoryId == masterDataManager.eAssetCategory.STAR_PIECE &&
                extendReward.AssetValue == (int)GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL)
            {
                bonusBlueCrystalNum = extendReward.AssetNum;
            }
        }

        multiCount = masterDataManager.Instance.GachaStepUp.nextPlay.playCount;

        LogHelper.Log("StepUpGacha : multiCount : " + multiCount);

		// Example: stepId 1 selects the second step's look; at the end step the index is
		// masterList.Count.
		int index = isEndStep ? masterList.Count : stepId;
        tglStep.SetIndexValue(index);
        tglButtonTitle.SetIndexValue(index);
        tglButton.SetIndexValue(isEndStep ? (int)UIScreenGachaBase.GachaState.NEXT : (int)UIScreenGachaBase.GachaState.TENTIMES);

        // Rebinds the price label to the variant's has or has-not label, so the text set below
        // goes to that one.
        labelGachaCrystalNum = isEndStep ? has_donot : has_do;

		SetViewCristal();

		// Stays true until SetViewCoroutine has finished its dialogs.
		isShowDialog = true;
		SetTimer();

		SetToggleTimer(1, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

		if (!isEndStep)
		{
			// Example: a price of 50 and multiCount 10 gives 500 before ConvNum formats it.
			labelGachaCrystalNum.text = NumberDisp.Instance.ConvNum(m_CrystalNum * multiCount, 3);
		}
		else
		{
            toggleButton.gameObject.SetActive(false);
		}

		if (_anim)
		{
			canvas.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
			AnimController.AnimationSequence();
		}

		// Started, not awaited, so SetView returns while the animation and dialogs continue.
		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));
		yield break;
	}

	protected override IEnumerator SetViewCoroutine(bool _anim = true)
	{
		if (_anim && AnimController)
		{
			bool wait = true;
			// Replaces any earlier callback; the loop waits a frame at a time until the animation
			// sequence reports completion.
			AnimController.Callback = delegate()
			{
				wait = false;
			};
			while (wait)
				yield return null;
		}

		if (isShowDialogGachaStepUpBackToTop)
		{
			bool wait = true;
			UIDialogGachaStepUpBackToTop dialog = RsGUIManager.ReqDialog<UIDialogGachaStepUpBackToTop>("Gacha/UIDialogGachaStepUpBackToTop", true, delegate(int x)
			{
				wait = isShowDialogGachaStepUpBackToTop = false;
			});
			// If the dialog cannot be created, the flag is cleared at once so the wait loop is
			// skipped.
			if (dialog == null)
			{
				wait = isShowDialogGachaStepUpBackToTop = false;
			}
			else
			{
				dialog.stepId = prevStepId;
				dialog.bonusBlueCrystalNum = prevBonusBlueCrystalNum;

				while (wait)
					yield return null;
			}
		}

		// The review prompt is skipped when IS_AU is set or when gachaSsrReviewBarrierAndroid
		// holds anything but "0". A missing constant counts as no barrier.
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

					// Recorded only after the review dialog has been shown and closed.
					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			}
		}

		isShowDialog = false;

	}

	#endregion Init

	/// <summary>
	/// The base always receives ENDTIME, whatever viewType the caller gives. The remaining-days
	/// label is then pointed at this screen's own label.
	/// </summary>
	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		// とりあえずベースと同じにしてリソースだけ変える
		base.SetToggleTimer(startIndex, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);
		stateTimer.labelRemainDays = labelTimer_Days;
	}

	protected override IEnumerator AfterResult()
	{
		prevStepId = stepId;
		prevBonusBlueCrystalNum = bonusBlueCrystalNum;

		isShowDialogGachaStepUpBackToTop = true;

		panel.alpha = 1;
		// Reruns the full Init, refetching status so the screen moves to the next step.
		RsUtil.StartCoroutineSafe(this, Init());
        yield break;
	}

	#region OnClickMethod

	protected override void OnClick(int count)
	{
		if (IsCalledButton())
			return;

        string[] dialogText = new string[]{"GACHA_STEPUP_SR_DIALOG_MESSAGE","GACHA_STEPUP_SSR_DIALOG_MESSAGE"};
		// Example: SSR at stepId 0 builds the key GACHA_STEPUP_SSR_DIALOG_MESSAGE_1.
		string msgId = string.Format("{0}_{1}", dialogText[((int)stepUpGachaType-1)], stepId + 1);
        LogHelper.Log(" ############# key : " + msgId);

		// Closing the dialog or failing to create it both release button_called and refresh the
		// crystal display.
		UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate(int x)
		{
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
			dialog.gachaThemeId = m_gachaThemeId;
			// Step-up plays are always sent as multi draws with the server's play count; the count
			// line is hidden.
			dialog.m_IsMulti = true;
            dialog.multiCount = multiCount;
            dialog.hideMultiCountInfo = true;
			dialog.callback = DoGacha;
			dialog.closeCallback = CloseDialogGacha;
			dialog.NoteText = masterDataManager.Instance.MessageForKey(msgId);
		}
		showDialog = dialog;
		isShowDialog = true;
	}

	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestGachaPlay playReq = new APIRequestGachaPlay();
		playReq.gachaThemeId = m_gachaThemeId;
		playReq.priceType = (int)GachaThemePriceTypeData.PRICE_TYPE.NORMAL;
		playReq.assetValue = _assetValue;
		playReq.playCount = _playCount;
		requestList.Add(playReq);

		// After the normal-price play, cards, items and user status are refreshed. The review
		// barrier constant that SetViewCoroutine reads is fetched too.
		requestList.Add(new APIRequestCardList());

		requestList.Add(new APIRequestItemList());

		requestList.Add(new APIRequestUserStatus());

		APIRequestDatabaseUnityConst phReq = new APIRequestDatabaseUnityConst();
		phReq.unityKey = "gachaSsrReviewBarrierAndroid";
		requestList.Add(phReq);

		return requestList;
	}

	public override void OnClick_GachaMenu()
	{
		GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
		string GachaOPName = string.Empty;

		// "0" in DisplayData5 means no opening prefab, leaving the path empty.
		if (gachaThemeData.DisplayData5 != "0")
		{
			GachaOPName = string.Format("Prefab/Gacha/GachaOP/{0}", gachaThemeData.DisplayData5);
		}

		UIDialogGachaMenu dialog = RsGUIManager.ReqDialog<UIDialogGachaMenu>("Gacha/UIDialogGachaMenu", true);
		if (dialog != null)
		{
			dialog.gachaThemeId = gachaThemeId;
            dialog.gachaTypeId = typeId;
			dialog.closeCallback = CloseDialogGacha;
            dialog.pathOP = GachaOPName;
		}
		isShowDialog = true;
	}

    private void OnClick_News ()
    {
        UIDialogWebView.ShowDialog("新規追加武具", "simpleView/Index?page=StepUpGachaDetail&gachaThemeId=17&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }
    private void OnClick_Detail()
    {
        string pathName = string.Empty;

        // Any type other than SR uses the SSR detail page.
        if (stepUpGachaType == StepUpGachaType.SR)
        {
            pathName = "StepUpGachaDetail";
        }

        else
        {
            pathName = "SsrStepUpGachaDetail";
        }
        OpenDialogDetail("ガチャ詳細", pathName, gachaThemeId);
    }

    private void OnClick_CardList()
    {
        RsGUIManager.ReqDialog("Gacha/UIDialogGachaDischargeCatalog", true);
    }

	#endregion OnClickMethod
}
