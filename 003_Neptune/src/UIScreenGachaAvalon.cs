/*
 * Runs a gacha screen with a main theme and an optional special theme, tracking each theme's step
 * progress and, when theme switching is enabled, a chain of limited sets. Init builds and sends
 * the API requests from CreateRequestList_Init, then awaits SetView, which turns the stored gacha
 * status into step numbers, loads images and the avatar, and sets up the buttons and timers. The
 * three click handlers each pick a theme, its step data and a button bit index, then share
 * OnClick, which opens the confirmation dialog wired to DoGacha. After a result, AfterResult
 * re-runs Init, and CoroutineExecEnd handles the end of the gacha period.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenGachaAvalon : UIScreenGachaBase
{
    //-------------
    public enum AvalonGachaType : int
    {
        /// <summary>
        /// The numeric value comes from categorySubId and forms the suffix of the image asset
        /// paths, so TYPE_2ND equals 2.
        /// </summary>
        TYPE_1ST = 1,
        TYPE_2ND,
    }

    [SerializeField]
    private GameObject _Character;

    [SerializeField]
    private UITexture texMainImage;

    [SerializeField]
    private UITexture texBottomImage;

    [SerializeField]
    private UILabel[] labelTimers;

    [SerializeField]
    private UILabel labelTimer_Time;

    [SerializeField]
    private UILabel labelTimer_Day;

    [SerializeField]
    private AnimationTransformController AnimController_Avatar; //!< アニメーション再生用コントローラー

    AvalonGachaType avalonGachaType;

    /// <summary>
    /// Holds -1 once the theme has looped at least once, otherwise the next step (stepNum + 1), and
    /// 0 when no status exists; SetView sets it and SetGachaMenu and the common button read it.
    /// </summary>
    int mainStepNum = 0;
    
    int specialStepNum = 0;

    int stepNum;

    bool isEndStep = false;

    /// <summary>
    /// Filled by the click handlers just before OnClick, which reads its DialogText only for
    /// 10-pulls.
    /// </summary>
    GachaLocalStepData gachaStepData;

    /// <summary>
    /// Takes 7, 6 or 5 depending on which ten-pull handler ran, and reaches the dialog only for
    /// multi pulls.
    /// </summary>
    private int buttonBitIndex = 7;

    public UIPartsCommonGachaBtn commonGachaButton;

    /// <summary>
    /// True when the theme's DisplayData9 is non-zero; it switches SetToggleTimer and
    /// CoroutineExecEnd to their set-list branches.
    /// </summary>
    bool isGachaSwitching;
    // --------------------------------------------------
    // UIScreen

    protected override IEnumerator Init()
    {
        LogHelper.Log("AvalonGacha : Init");
        m_gachaThemeId = gachaTheme.gachaThemeId;
        GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
        isGachaSwitching = gachaThemeData.DisplayData9 != 0;
        if (isGachaSwitching) {
            existFirstWebView = existPlayBonus = true;
        }
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM056_b, SoundManager.BGM_ID._BGM056_c, 0f, true);
        SetInitScreen(SoundManager.BGM_ID._NONE);
        // For example, a categorySubId of 2 gives TYPE_2ND and the paths Gacha_Avalon_MainImage_2
        // and Gacha_Avalon_BtmImage_2.
        avalonGachaType = (AvalonGachaType)categorySubId;
        sceneId = 2;
        // The view is built only after the request coroutine finishes, so SetView reads the status
        // that these requests load.
        yield return ApiAccess();
        yield return RsUtil.StartCoroutineSafe(this, SetView(true));
    }

    protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
    {
        marqueeId = APIRequestUserMarquee.CATEGORY.GACHA_AVALON;
        List<APIRequestBase> requestList = base.CreateRequestList_Init(gachaThemeId);
        var request = new APIRequestGachaAvalon();
        request.gachaThemeIds = new System.Collections.Generic.List<int>();
        // The main theme id always comes first, and the special theme is added only when it
        // exists, so the list holds one or two ids.
        request.gachaThemeIds.Add(MainGachaTheme.gachaThemeId);
        if (SpecialGachaTheme != null) {
            request.gachaThemeIds.Add(SpecialGachaTheme.gachaThemeId);
        }
        requestList.Add(request);

        APIRequestJobAvatarList avatarRequest = new APIRequestJobAvatarList();
        avatarRequest.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        requestList.Add(avatarRequest);

		APIRequestDatabaseUnityConst requestUnityConst = new APIRequestDatabaseUnityConst ();
		// SetToggleTimer and CoroutineExecEnd later read the set list through
		// masterDataManager.Instance.GachaSetList.
		requestUnityConst.unityKey = "gachaSetList";
		requestList.Add (requestUnityConst);

        return requestList;
    }

    protected override IEnumerator SetView(bool _anim = true)
    {
        LogHelper.Log("AvalonGacha : SetView");
        TopObject.SetActive(true);

        // Both reset first, so a missing status or disabled switching leaves a value of 0.
        mainStepNum = specialStepNum = 0;
        if (MainGachaTheme != null) {
            var status = masterDataManager.Instance.GachaAvalon.GetGachaStatus(MainGachaTheme.gachaThemeId);
            if (status != null) {
                // For example, stepNum 2 with loopNum 0 gives 3, while any loopNum above 0 gives
                // -1.
                mainStepNum = status.loopNum > 0 ? -1 : status.stepNum + 1;
            }
        }
        if (isGachaSwitching && SpecialGachaTheme != null) {
            var status = masterDataManager.Instance.GachaAvalon.GetGachaStatus(SpecialGachaTheme.gachaThemeId);
            if (status != null) {
                specialStepNum = status.loopNum > 0 ? -1 : status.stepNum + 1;
            }
        }

        //天井演出関係
        SetViewCristal();

        isShowDialog = true;

        SetTimer();
        SetToggleTimer(1, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

		string mainFilePath = string.Format("UIParts/Gacha/Avalon/Gacha_Avalon_MainImage_{0}", (int)avalonGachaType);
		string bottomFilePath = string.Format("UIParts/Gacha/Avalon/Gacha_Avalon_BtmImage_{0}", (int)avalonGachaType);
		
		GachaLocalAvalonInfoData infoData = masterDataManager.Instance.GetGachaLocalAvalonInfoData (m_gachaThemeId);
		int avatarId = infoData == null ? 0: infoData.TopAvatarId;

		//main
		if(texMainImage.material == null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(mainFilePath, x=>
			{
				texMainImage.material = x;
			});
		}

		//bottom
		if(texBottomImage.material == null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(bottomFilePath, x=>
			{
				texBottomImage.material = x;
			});
		}

		//view_avatar
		if(_anim){
			// avatarId is 0 when there is no local info data or its TopAvatarId is 0, and then the
			// whole avatar parent is hidden.
			if (avatarId != 0) {
				_Character.transform.parent.gameObject.SetActive(true);
				_Character.SetActive(true);
				RsUtil.StartCoroutineSafe(this, SetAvatar(_Character, avatarId));	
			} else {
				_Character.transform.parent.gameObject.SetActive(false);
			}
		}

        LogHelper.Log(" ########################## main step num : " + mainStepNum);
        commonGachaButton.SetCommonGachaBtn2(this, multiCount, mainStepNum, specialStepNum, true);

        if (_anim)
        {
			canvas.CanvasIn();
            AnimController.AnimationSequence();
            RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

        }

        // Started without waiting, so SetView itself ends at once.
        RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));

        yield break;
    }

    /// <summary>
    /// With switching on, finds this theme's sequence number fm and the first of fm+1 to fm+3 in
    /// seqList. For example, a theme at index 0 with seqList {1,2} gives fm 1 and to 2, shows the
    /// "GACHA_LIMIT_2ND_TIMER" text, and uses labels 2 and 3 in ONLY_DAY mode. If no later set
    /// exists, it uses labels 0 and 1 with ENDTIME, and a null set list keeps the startIndex and
    /// viewType it was given.
    /// </summary>
    protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
    {
        if (isGachaSwitching) {
            APIResponseGachaLimitSetList setList = masterDataManager.Instance.GachaSetList.GetSetList(gachaThemeId);
            if (setList != null) {
                int fm = 0;
                int to = 0;
                // An index of -1 means the theme is not in the list, which leaves fm at 0.
                int idx = setList.themeList.FindIndex(x => x == gachaThemeId);
                if (0 <= idx) {
                    fm = setList.seqList[idx];
                }
                string[] tips = { "GACHA_LIMIT_1ST_TIMER", "GACHA_LIMIT_2ND_TIMER", "GACHA_LIMIT_3ND_TIMER" };
                to = fm;
                for (int i = 1; i <= tips.Length; i++) {
                    if (setList.seqList.Contains(fm + i)) {
                        to = fm + i;
                        break;
                    }
                }
                if (to == fm) {
                    startIndex = 0;
                    viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME;
                } else {
                    // Indexed by to - 1, so to must be 1 to 3; with fm 0 the loop can only give to
                    // from 1 to 3.
                    string msg = masterDataManager.Instance.MessageForKey(tips[to - 1]);
                    labelTimer_Day.text = labelTimer_Time.text = msg;
                    startIndex = 2;
                    viewType = UIPartsGachaTimer.VIEW_TYPE.ONLY_DAY;
                }
            }
            // labelTimers needs at least startIndex + 2 entries, which is four when startIndex is
            // 2.
            stateTimer.labelRemainTime = labelTimers[startIndex];
            stateTimer.labelRemainDays = labelTimers[startIndex + 1];
            LogHelper.Log(" ################### SetToggleTimer startIndex : " + startIndex);
            base.SetToggleTimer(startIndex + 1, viewType);
        } else { 
            // Ignores the viewType it was given and always uses ENDTIME.
            base.SetToggleTimer(startIndex, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);
            stateTimer.labelRemainDays = labelTimer_Day;
        }
        
    }

    /// <summary>
    /// Waits on a flag that the SetAvatarId callback clears, because the callback may come after
    /// the inner coroutine returns, and only then plays the avatar animation.
    /// </summary>
    protected IEnumerator SetAvatar(GameObject go, int avatarId)
    {
        if (go == null)
        {
            yield break;
        }
        var skele = go.GetComponent<SkeletonAnimation>();

        bool wait = true;
        yield return skele.GetComponent<NGUIForSpine>().SetAvatarId(avatarId, () =>
        {
            wait = false;
        });
        while (wait)
        {
            yield return null; 
        }
        if (AnimController_Avatar != null)
        {
            AnimController_Avatar.AnimationSequence();
        } 
    }

    IEnumerator AvatarFirstAnimation()
    {
        // Waits 0.4 seconds before turning on the wink.
        yield return new WaitForSeconds(0.4f);
        _Character.GetComponent<NGUIForSpine>().SetWink(true);
    }

    public void StartAvatarWink()
    {
        NGUIForSpine n4s = _Character.GetComponent<NGUIForSpine>();
        if (n4s != null)
        {
            n4s.SetWink(true);
        }
    }

    /// <summary>
    /// Re-running Init sends the requests again and rebuilds the view, so the step numbers match
    /// the pull that just ended.
    /// </summary>
    protected override IEnumerator AfterResult()
    {
        panel.alpha = 1.0f;
        SetPlayBonus();
        RsUtil.StartCoroutineSafe(this, Init());
        yield break;
    }

    //-------------しきいと
    public override void OnClick_DoTen()
    {
        // This local hides the field, so the field keeps the value from the last SetView.
        int mainStepNum = 0;
        var status = masterDataManager.Instance.GachaAvalon.GetGachaStatus(MainGachaTheme.gachaThemeId);
        if (status != null) {
            mainStepNum = status.loopNum > 0 ? -1 : status.stepNum + 1;
        }
        playGachaThemeId = MainGachaTheme.gachaThemeId;
        gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(playGachaThemeId, mainStepNum,true);
        if(gachaStepData == null){
            buttonBitIndex = 7;
        } else 
        {
            // Uses 7 when no step data exists or multiButtonType is 0, and 6 otherwise.
            buttonBitIndex = (gachaStepData.multiButtonType == 0) ? 7 : 6;
        }
        
        OnClick(multiCount);
    }
    //-------------赤
    public void OnClick_DoTen_Red()
    {
        int specialStepNum = 0;
        // Falls back to the main theme when no special theme exists.
        var theme = SpecialGachaTheme == null ? MainGachaTheme : SpecialGachaTheme;
        var status = masterDataManager.Instance.GachaAvalon.GetGachaStatus(theme.gachaThemeId);
        if (status != null) {
            specialStepNum = status.loopNum > 0 ? -1 : status.stepNum + 1;
        }
        playGachaThemeId = theme.gachaThemeId;
        gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(playGachaThemeId, specialStepNum, true);

        buttonBitIndex = 6;

        OnClick(multiCount);
    }

    //-------------青
    public void OnClick_DoTen_Blue()
    {
        int mainStepNum = 0;
        var status = masterDataManager.Instance.GachaAvalon.GetGachaStatus(MainGachaTheme.gachaThemeId);
        if (status != null) {
            mainStepNum = status.loopNum > 0 ? -1 : status.stepNum + 1;
        }
        playGachaThemeId = MainGachaTheme.gachaThemeId;
        // Step data is looked up only when a special theme exists; otherwise it is null, and the
        // dialog gets no note text.
        gachaStepData = SpecialGachaTheme == null ? null : masterDataManager.Instance.GetGachaLocalStepData(playGachaThemeId, mainStepNum, true);
        buttonBitIndex = 5;

        OnClick(multiCount);
    }

    protected override void OnClick(int count)
    {
        if (IsCalledButton())
        {
            return;
        }
        // API結果受け取り前にボタンを叩けないように

        UIDialogGachaCommonConfirm confirmDialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm" ,true, (x) =>
        {
            button_called = false;
            SetViewCristal();
        });
        if (confirmDialog == null)
        {
            button_called = false;
            SetViewCristal();
        }
        else
        {
            //10連のときだけ
            if(count == 10){

                if(gachaStepData != null){
                    string dialogText = gachaStepData.DialogText;
                    if(!dialogText.Equals("0")){
                        confirmDialog.NoteText = dialogText;
                    }
                }
            } else {
                confirmDialog.NoteText = string.Empty;
            }
            
            confirmDialog.gachaThemeId = playGachaThemeId;
            // Any count other than 1 counts as a multi pull.
            confirmDialog.m_IsMulti = count == 1 ? false : true;
            confirmDialog.callback = DoGacha;
            confirmDialog.closeCallback = CloseDialogGacha;

            if(confirmDialog.m_IsMulti){
                confirmDialog.buttonBitIndex = buttonBitIndex;
            }
        }

        // Stored even when the dialog request returned null.
        showDialog = confirmDialog;
        isShowDialog = true;
    }

    /// <summary>
    /// Requests the avatar list again with every pull, just as Init does.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
    {
        List<APIRequestBase> requestList = base.CreateRequestList_DoGacha(_playCount, _assetValue);
        APIRequestJobAvatarList avatarRequest = new APIRequestJobAvatarList();
        avatarRequest.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        requestList.Add(avatarRequest);
        return requestList;
    }

    /// <summary>
    /// 「詳細を見る」
    /// </summary>
    protected override void OnClick_News()
    {
        OpenDialogDetail("アヴァロンガチャ詳細", "AvalonGachaDetail", gachaThemeId);
    }

    /// <summary>
    /// Passes the step numbers from the last SetView, not the locals computed by the click
    /// handlers.
    /// </summary>
    protected override void SetGachaMenu(UIDialogGachaMenu dialog)
    {
        dialog.multiCount = this.multiCount;
        dialog.mainThemeId = MainGachaTheme.gachaThemeId;
        dialog.mainStepNum = mainStepNum;
        if (SpecialGachaTheme != null) {
            dialog.specialThemeId = SpecialGachaTheme.gachaThemeId;
            dialog.specialStepNum = specialStepNum;
        }
    }

    /// <summary>
    /// Without switching, this defers to the base behaviour. Otherwise it marks the end, waits for
    /// any open dialog to close, and picks a message from the set list, then returns to the gacha
    /// top screen when OK is pressed.
    /// </summary>
    protected override IEnumerator CoroutineExecEnd()
    {
        if (!isGachaSwitching) {
            yield return RsUtil.StartCoroutineSafe(this, base.CoroutineExecEnd());
            yield break;
        }
        isExecEnd = true;
        while (isShowDialog)
        {
            yield return null;
        }

        APIResponseGachaLimitSetList setList = masterDataManager.Instance.GachaSetList.GetSetList(gachaThemeId);
        if (setList == null) {
            string gachName = gachaTheme.name;
            // With no set list, shows a timeout message that includes the theme name and then goes
            // back to the top screen.
            UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", () =>
            {
                isExecEnd = false;
                RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true);
            }, null, gachName);

            yield break;
        }
        string message = string.Empty;
        int fm = 0;
        int to = 0;
        int idx = setList.themeList.FindIndex(x => x == gachaThemeId);
        if (0 <= idx) {
            fm = setList.seqList[idx];
        }
        to = fm;
        // Uses the same lookup as SetToggleTimer, checking at most three later sequence numbers.
        for (int i = 1; i <= 3; i++) {
            if (setList.seqList.Contains(fm + i)) {
                to = fm + i;
                break;
            }
        }
        if (to == fm) {
            message = masterDataManager.Instance.MessageForKey("GACHA_LIMIT_EXEC_TIMEOUT");
        } else {
            // For example, fm 1 and to 2 give the key "GACHA_LIMIT_NEXT_1TO2".
            string key = string.Format("GACHA_LIMIT_NEXT_{0}TO{1}", fm, to);
            message = masterDataManager.Instance.MessageForKey(key);
        }
        
        var validateData = new DialogMessageDataBase();
        validateData.OkButton = "OK";
        validateData.CancelButton = "0";
        validateData.Message = message;
        UISupporter.ReqDialogMsg(validateData, () =>
        {
            // isExecEnd is cleared only after the player confirms.
            isExecEnd = false;
            RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true);
        }, null);
    }
}
