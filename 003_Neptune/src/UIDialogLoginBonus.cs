/*
 * Runs the login bonus presentation as a chain of canvases and coroutines. Init creates the normal
 * canvas, and the trailer canvas unless the scene is SECOND. It reads the normal, special and
 * continuous bonus data, hides every canvas, and boots the normal canvas when a normal bonus
 * exists. Once the dialog is shown, PlayLoginBonus picks a branch from UILoginBonus.GetNowScene().
 * Button handlers then fade one canvas out and the next in, and shared isWait/isFinish flags are
 * polled each frame to wait for animation and talk callbacks. The closing paths go through
 * OnFinish, which fades out, hides the canvases, may show a notice and finally calls
 * OnClick_BackButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UIDialogLoginBonus : UIDialog
{
    /// <summary>
    /// Today's regular bonus; its groupId and loginCount drive the pickup lookups and the choice of
    /// branch in Co_FinishNormal and CoFinishPickupNow.
    /// </summary>
    uLoginBonusData normal;
    /// <summary>
    /// Only element 0 is read, and only in the WITH_15DAYS scene, which GetNowScene returns only
    /// when this list has at least one entry whose first groupId is 1.
    /// </summary>
    List<uLoginBonusData> specialList;
    uLoginBonusData continuous;

    /// <summary>
    /// Created at runtime in Init rather than assigned in the inspector.
    /// </summary>
    UICanvasLoginBonusNormal canvasNormal;
    [SerializeField] UICanvasLoginBonusPickup canvasPickup;
    /// <summary>
    /// Created in Init only when the scene is not SECOND; in the SECOND scene it stays null.
    /// </summary>
    UICanvasLoginBonusTrailer canvasTrailer;
    [SerializeField] UICanvasWidgetBase canvasNotification;
    [SerializeField] AnimationTransformController controllerNotification;
    [SerializeField] AnimationTransformController controllerNotification2;
    [SerializeField] UICanvasLoginBonus2Days canvas2Day;
    [SerializeField] System.Collections.Generic.List<GameObject> hideObjectList;
    [SerializeField] AnimationTransformController controller2day;
    [SerializeField] UICanvasWidgetBase canvas10Day;
    [SerializeField] UITexture texture10Day;
    [SerializeField] UICanvasLoginBonus2DaysLast canvas2dayLast;
    [SerializeField] AnimationTransformController controllerNotificationTomorrow;
    [SerializeField] AnimationTransformController controllerNotificationTomorrow2;
    [SerializeField] AnimationTransformController controllerFadeOut;
    [SerializeField] UIButtonTween button10Day;
    [SerializeField] AnimationTransformController controller10days;

    /// <summary>
    /// Set by OnClick_10Day and polled every frame by Play10Day to release its wait loop.
    /// </summary>
    bool isOnClick10Day = false;

    /// <summary>
    /// Set when a trailer for the following group is booted after the popup dialog closes;
    /// OnClick_FinishTrailer then shows the pickup for groupId + 1 instead of the current group.
    /// </summary>
    bool isNextPickup = false;

    [SerializeField]
    public float JOB_TRAILER_TIME = 4.5f;

    [SerializeField]
    public float JOB_EXCEPTING_TRAILER_TIME = 3.5f;

    private bool IsEnableSpecial
    {
        get { return (specialList != null && specialList.Count > 0); }
    }

    protected override IEnumerator Init()
    {
        // The normal canvas is needed in every scene, so it is created unconditionally.
        GameObject canvasObject = RsGUIManager.CreateUI("LoginBonus/UICanvasLoginBonusNormal", gameObject);
        canvasNormal = canvasObject.GetComponent<UICanvasLoginBonusNormal>();
        canvasNormal.rootObj = this;

        var scene = UILoginBonus.GetNowScene();
        if (UILoginBonus.SCENE.SECOND != scene)
        {
            canvasObject = RsGUIManager.CreateUI("LoginBonus/UICanvasLoginBonusTrailer", gameObject);
            canvasTrailer = canvasObject.GetComponent<UICanvasLoginBonusTrailer>();
        }

        // If the login bonus data is absent, normal, specialList and continuous stay null.
        if (masterDataManager.Instance.Loginbonus != null)
        {
            uLoginBonus loginBonus = masterDataManager.Instance.Loginbonus.loginBonus;
            if (loginBonus != null)
            {
                normal = loginBonus.normal;
                if (UISupporter.IsExistLoginNormal())
                {
                    // Started as a separate coroutine and not awaited, so Init carries on while it
                    // runs.
                    RsUtil.StartCoroutineSafe(this, SetupExistNormal());
                }
                specialList = loginBonus.special;
                continuous = loginBonus.continuous;
            }
        }

        // Every canvas is hidden up front so the dialog opens empty; PlayLoginBonus later brings
        // in only the one its branch needs. The null checks allow inspector fields to be left
        // unassigned.
        if (canvas2Day)
        {
            canvas2Day.CanvasOut();
        }

        if (canvas10Day)
        {
            canvas10Day.CanvasOut();
        }

        if (canvasNormal)
        {
            canvasNormal.CanvasOut();
        }
        if (canvasPickup)
        {
            canvasPickup.CanvasOut();
        }
        if (canvasTrailer)
        {
            canvasTrailer.CanvasOut();
            // The trailer canvas is additionally deactivated; Co_FinishNormal and
            // OnClick_FinishTrailer bring it back with CanvasIn.
            canvasTrailer.gameObject.SetActive(false);
        }
        if (canvas2dayLast)
        {
            canvas2dayLast.CanvasOut();
        }

        // Booting here, before the dialog is shown, means the normal canvas already holds its data
        // when PlayLoginBonus calls CanvasIn.
        if (UISupporter.IsExistLoginNormal() && canvasNormal)
        {
            canvasNormal.Boot(normal, continuous);
        }

        yield break;

    }

    // any dialog show after fade-in animation finished.
    protected override void OnShown()
    {
        base.OnShown();

        PlayLoginBonus();
    }

    /// <summary>
    /// The FIRST and SECOND scenes take their special sequences only when no normal bonus exists;
    /// with a normal bonus they break out to the normal canvas. Example: scene FIRST with a normal
    /// bonus reaches canvasNormal.CanvasIn(). Any case that breaks, including NORMAL, ends at that
    /// same line.
    /// </summary>
    void PlayLoginBonus()
    {
        UILoginBonus.SCENE scene = UILoginBonus.GetNowScene();
        switch (scene)
        {
            case UILoginBonus.SCENE.FIRST:
                if (!UISupporter.IsExistLoginNormal())
                {
                    RsUtil.StartCoroutineSafe(this, PlayNotification());
                    return;
                }

                break;
            case UILoginBonus.SCENE.SECOND:
                if (!UISupporter.IsExistLoginNormal())
                {
                    RsUtil.StartCoroutineSafe(this, Fade2day());
                    return;
                }

                break;
            case UILoginBonus.SCENE.WITH_15DAYS:
                // GetNowScene returns WITH_15DAYS only when this element exists and its groupId is
                // 1, so the check below repeats that condition.
                uLoginBonusData data = specialList[0];
                if (data.groupId == 1)
                {
                    RsUtil.StartCoroutineSafe(this, Play10Day(data.loginCount));
                    return;
                }
                break;
            default:
                break;
        }

        canvasNormal.CanvasIn();
    }

    IEnumerator Play10Day(int loginCount)
    {
        // The button is hidden while the material loads and the intro plays, so it cannot be
        // tapped early.
        UISupporter.SetEnableButtonTweenShowHide(button10Day, false);

        // マテリアルを差し替え
        yield return RsSingleton<RsAssetManager>.Instance.LoadLoginBonusJoin10Day(loginCount - 2
            , (mat) => { texture10Day.material = mat; });

        canvas10Day.CanvasIn();
        RsUtil.StartCoroutineSafe(this, canvas10Day.FadeIn());

        // The button is re-enabled only after the controller's animation time has passed. The loop
        // then yields one frame at a time until OnClick_10Day sets the flag.
        yield return new WaitForSeconds(controller10days.Time);
        UISupporter.SetEnableButtonTweenShowHide(button10Day, true);
        while (!isOnClick10Day)
        {
            yield return null;
        }


        // With no normal bonus, the whole dialog closes. Otherwise the 10-day canvas fades out
        // fully before the normal canvas takes over, and the flow continues through
        // OnClick_FinishNormal.
        if (UISupporter.IsExistLoginNormal() == false)
        {
            OnFinish();
        }
        else
        {
            yield return RsUtil.StartCoroutineSafe(this, canvas10Day.FadeOut(false));
            canvas10Day.CanvasOut();
            canvasNormal.CanvasIn();
        }
    }

    void OnClick_10Day()
    {
        // Hiding the button again stops repeat taps while Play10Day moves on.
        UISupporter.SetEnableButtonTweenShowHide(button10Day, false);
        isOnClick10Day = true;
    }

    public void OnClick_FinishNormal()
    {
        RsUtil.StartCoroutineSafe(this, Co_FinishNormal());
    }

    /// <summary>
    /// Auto play starts here. Each path ends it: the first-login path after the normal canvas
    /// fades, the popup path after the dialog is requested, and the plain-day path inside
    /// FadeInPickup.
    /// </summary>
    IEnumerator Co_FinishNormal()
    {
        UISupporter.Instance.StartAutoPlay();

        if (IsLoginFirst())
        {
            yield return RsUtil.StartCoroutineSafe(this, canvasNormal.FadeOut());
            canvasNormal.CanvasOut();

            UISupporter.Instance.FinishAutoPlay();
            canvasTrailer.CanvasIn();
            // GetPickupAsset looks up the reward at loginCount groupId * MAX_DAY. If none is
            // found, the trailer canvas is shown but never booted or faded in.
            var asset = UILoginBonus.GetPickupAsset(normal.loginBonusId, normal.groupId);
            if (asset != null)
            {
                canvasTrailer.Boot(this, asset.AssetCategoryId, asset.AssetValue, asset.AssetNum);
                RsUtil.StartCoroutineSafe(this, canvasTrailer.FadeIn());
            }
        }
        else if (normal.loginCount % UILoginBonus.MAX_DAY == 0) // ポップアップ表示のパターン
        {
            // 表示する演出情報の取得
            masterDataManager.eAssetCategory assetCategoryId = masterDataManager.eAssetCategory.NONE;
            // Reached when normal.loginCount is a multiple of MAX_DAY, such as 7 or 14. With no
            // pickup reward, the category stays NONE and the value stays 0, which sends the switch
            // to the default case.
            int assetValue = 0;
            var asset = UILoginBonus.GetPickupAsset(normal.loginBonusId, normal.groupId);
            if (asset != null)
            {
                assetCategoryId = asset.AssetCategoryId;
                assetValue = asset.AssetValue;
            }
            switch (assetCategoryId)
            {
                case masterDataManager.eAssetCategory.JOB:
                    {
                        yield return RsUtil.StartCoroutineSafe(this, canvasNormal.FadeOut());
                        canvasNormal.CanvasOut();
                        
                        // The close callback looks up the next group's pickup (groupId + 1). If
                        // one exists, it shows the trailer and sets isNextPickup so the trailer's
                        // finish button continues into that group's pickup; if none exists, this
                        // class starts nothing further.
                        UIDialogJobGet dialog = RsGUIManager.ReqDialog<UIDialogJobGet>("UIDialogJobGet", true);
                        dialog.Boot(assetValue, 0, false, true, () =>
                        {
                            var assetNext = UILoginBonus.GetPickupAsset(normal.loginBonusId, normal.groupId + 1);
                            if (assetNext != null)
                            {
                                canvasTrailer.CanvasIn();
                                canvasTrailer.Boot(this, assetNext.AssetCategoryId, assetNext.AssetValue, assetNext.AssetNum);
                                isNextPickup = true;
                                RsUtil.StartCoroutineSafe(this, canvasTrailer.FadeIn());
                            }

                        }, true);
                        break;
                    }
                default:
                    {
                        // Any category other than JOB, including NONE, logs a warning and shows
                        // the common reward dialog, whose callback follows the same next-group
                        // trailer logic as the JOB case.
                        LogHelper.LogWarning("@@@ illigal assetCategory = " + assetCategoryId);
                        yield return RsUtil.StartCoroutineSafe(this, canvasNormal.FadeOut());
                        canvasNormal.CanvasOut();
                        UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (x) =>
                            {
                                var assetNext = UILoginBonus.GetPickupAsset(normal.loginBonusId, normal.groupId + 1);
                                if (assetNext != null)
                                {
                                    canvasTrailer.CanvasIn();
                                    canvasTrailer.Boot(this, assetNext.AssetCategoryId, assetNext.AssetValue, assetNext.AssetNum);
                                    isNextPickup = true;
                                    RsUtil.StartCoroutineSafe(this, canvasTrailer.FadeIn());
                                }
                            });
                        // A reward with no pickup entry reaches here with asset null, so the
                        // count falls back to 0.
                        dialog.SetAssetValues(assetCategoryId, assetValue, asset != null ? asset.AssetNum : 0);
                        break;
                    }
            }
            // The reward dialogs are requested without being awaited, so auto play ends as soon as
            // a dialog is opened, not when it closes.
            UISupporter.Instance.FinishAutoPlay();
        }
        else // 演出なし
        {
            // On a day that is not a multiple of MAX_DAY, the flow skips the trailer and popup and
            // goes straight to the current group's pickup.
            RsUtil.StartCoroutineSafe(this, FadeInPickup(normal.groupId));   // ピックアップ演出に移行
        }
    }

    public void OnClick_FinishTrailer()
    {
        // The trailer is hidden first; which pickup follows depends on whether the popup path
        // booted a trailer for the next group.
        canvasTrailer.CanvasOut();
        if (isNextPickup)
        {
            RsUtil.StartCoroutineSafe(this, FadeInPickup(normal.groupId + 1, true)); // 図鑑ジョブのトレイラーのあとはピックアップ演出
        }
        else
        {
            RsUtil.StartCoroutineSafe(this, FadeInPickup(normal.groupId));   // ピックアップ演出に移行
        }
    }

    /// <summary>
    /// Looks up the pickup reward for groupId, falling back to NONE/0/0 when none exists. It fades
    /// the normal canvas out completely, ends auto play, then boots and fades in the pickup canvas.
    /// </summary>
    IEnumerator FadeInPickup(int groupId, bool isNext = false)
    {
        // 表示する演出情報の取得
        masterDataManager.eAssetCategory assetCategoryId = masterDataManager.eAssetCategory.NONE;
        int assetValue = 0;
        int assetNum = 0;
        var asset = UILoginBonus.GetPickupAsset(normal.loginBonusId, groupId);
        if (asset != null)
        {
            assetCategoryId = asset.AssetCategoryId;
            assetValue = asset.AssetValue;
            assetNum = asset.AssetNum;
        }
        yield return RsUtil.StartCoroutineSafe(this, canvasNormal.FadeOut());

        canvasNormal.CanvasOut();

        UISupporter.Instance.FinishAutoPlay();

        canvasPickup.CanvasIn();
        Debug.LogWarning("@@@@@@ FadeInPickup @@@@@@");
        if(isNext == false)
        {
            // Passes the days left in the current cycle. Example: loginCount 3 gives 7 - 3 = 4,
            // and loginCount 1 gives 6.
            yield return canvasPickup.BootAsNow(UILoginBonus.MAX_DAY - (normal.loginCount % UILoginBonus.MAX_DAY), assetCategoryId, assetValue, assetNum);
        	
        }
        else
        {
            // For the next group's pickup, a fresh cycle has not started yet, so the full MAX_DAY
            // count is passed.
            yield return canvasPickup.BootAsNow(UILoginBonus.MAX_DAY , assetCategoryId, assetValue, assetNum);
        }
        yield return RsUtil.StartCoroutineSafe(this, canvasPickup.FadeIn()); 
    }

    bool IsLoginFirst()
    {
        return (  UILoginBonus.GetNowScene() == UILoginBonus.SCENE.FIRST);
    }


    /// <summary>
    /// The first-login scene moves on to the notification talk sequence. Group 1, day 2 is the
    /// cumulative count 2 that GetNowScene calls SECOND, and it moves on to the two-day sequence.
    /// Every other case closes the dialog directly.
    /// </summary>
    IEnumerator CoFinishPickupNow()
    {
        if (IsLoginFirst())
        {
            yield return RsUtil.StartCoroutineSafe(this, canvasPickup.FadeOut());
            canvasPickup.CanvasOut();
            RsUtil.StartCoroutineSafe(this, PlayNotification());
        }
        else if (normal.groupId == 1 && normal.loginCount == 2)
        {
            yield return RsUtil.StartCoroutineSafe(this, canvasPickup.FadeOut());
            canvasPickup.CanvasOut();
            RsUtil.StartCoroutineSafe(this, Fade2day());
        }
        else
        {
            OnFinish();
        }
        yield break;
    }
    /// <summary>
    /// Shared by PlayNotification and the two gesture callbacks: either the animation's own
    /// callback or a tap, which also skips the animation, clears it to release the wait loop.
    /// </summary>
    bool isWait;
    public void OnClick_FinishPickupNow()
    {
        RsUtil.StartCoroutineSafe(this, CoFinishPickupNow());
    }


    /// <summary>
    /// Runs in a fixed order: first animation, first talk, second animation, second talk, then
    /// OnFinish. Each step waits on a flag that is set by a callback.
    /// </summary>
    IEnumerator PlayNotification()
    {
        canvasNotification.CanvasIn();
        isWait = true;
        // The callback is assigned before AnimationSequence starts, so it is registered before the
        // animation can end.
        controllerNotification.Callback = () =>
        {
            isWait = false;
        };
        controllerNotification.AnimationSequence();
        // The fade-in runs alongside the animation; after the fade finishes, the loop below keeps
        // waiting until the animation or a tap clears isWait.
        yield return RsUtil.StartCoroutineSafe(this, canvasNotification.FadeIn());

        while (isWait)
        {
            yield return null;
        }

        // Any talk already open is closed before the event data is set and the next talk starts.
        TalkManager.Instance.CloseTalk();
        TalkManager.Instance.SetEventData(this.gameObject.transform, "evt_talk_loginbonus_001");
        bool isFinish = false;
        TalkManager.Instance.StartTalk("LOGIN_FIRST_1",
            new System.Action<int>(
                (eventDataId) =>
                {
                    isFinish = true;
                }),
                TalkCommand.POSITION.LOGIN_BONUS_RODRY,
                TalkManager.REMAIN_TYPE.RESET,
            true);
        while (!isFinish)
        {
            yield return null;
        }

        // isWait must be set back to true here, because it is already false from the first
        // animation and the loop below would otherwise exit at once.
        isWait = true;
        controllerNotification2.Callback = () =>
        {
            isWait = false;
        };
        controllerNotification2.AnimationSequence();
        while (isWait)
        {
            yield return null;
        }

        // The flag is reused for the second talk, so it is cleared before that talk starts.
        isFinish = false;
        TalkManager.Instance.StartTalk("LOGIN_FIRST_2",
            new System.Action<int>(
                (eventDataId) =>
                {
                    isFinish = true;
                }),
                TalkCommand.POSITION.LOGIN_BONUS_RODRY,
                TalkManager.REMAIN_TYPE.RESET,
            true);
        while (!isFinish)
        {
            yield return null;
        }

        OnFinish();

    }

    void cb_EndNotification(Gesture g)
    {
        // Skipping the animation alone may not fire its callback, so the flag is also cleared here
        // to release PlayNotification's loop.
        controllerNotification.Skip();
        isWait = false;
    }

    void cb_EndNotification2(Gesture g)
    {
        controllerNotification2.Skip();
        isWait = false;
    }

    /// <summary>
    /// The two-day canvas fades in and then straight out, with no wait in between. Play2DayLast
    /// then runs to completion before the dialog closes.
    /// </summary>
    IEnumerator Fade2day()
    {
        canvas2Day.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvas2Day.FadeIn());

        yield return RsUtil.StartCoroutineSafe(this, canvas2Day.FadeOut());
        canvas2Day.CanvasOut();


        yield return RsUtil.StartCoroutineSafe(this, Play2DayLast());

        OnFinish();

        yield break;
    }

    IEnumerator Play2DayLast()
    {
        canvas2dayLast.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvas2dayLast.FadeIn());

        controllerNotificationTomorrow.AnimationSequence();
        // This waits a fixed time taken from the controller instead of using a completion
        // callback.
        yield return new WaitForSeconds(controllerNotificationTomorrow.CallBackTime);

        TalkManager.Instance.CloseTalk();
        TalkManager.Instance.SetEventData(this.gameObject.transform, "evt_talk_loginbonus_001");
        bool isFinish = false;
        TalkManager.Instance.StartTalk("LOGIN_2DAYS_1",
            new System.Action<int>(
                (eventDataId) =>
                {
                    isFinish = true;
                }),
                TalkCommand.POSITION.LOGIN_BONUS_RODRY,
                TalkManager.REMAIN_TYPE.RESET,
            true);
        while (!isFinish)
        {
            yield return null;
        }

        // The same flag is reused for the second talk, so it is cleared first.
        isFinish = false;
        controllerNotificationTomorrow2.AnimationSequence();
        yield return new WaitForSeconds(controllerNotificationTomorrow2.CallBackTime);
        TalkManager.Instance.StartTalk("LOGIN_2DAYS_2",
            new System.Action<int>(
                (eventDataId) =>
                {
                    isFinish = true;
                }),
                TalkCommand.POSITION.LOGIN_BONUS_RODRY,
                TalkManager.REMAIN_TYPE.RESET,
            true);
        while (!isFinish)
        {
            yield return null;
        }
    }

    void OnFinish()
    {
        RsUtil.StartCoroutineSafe(this, PlayFadeOutLoginBonus());
    }

    /// <summary>
    /// Waits for the fade-out animation's duration, then deactivates every canvas that exists. In
    /// the WITH_15DAYS scene it may show a notice and wait for it, and it calls OnClick_BackButton
    /// last.
    /// </summary>
    IEnumerator PlayFadeOutLoginBonus()
    {
        controllerFadeOut.gameObject.SetActive(true);
        controllerFadeOut.AnimationSequence();
        yield return new WaitForSeconds(controllerFadeOut.Time);

        if (canvasNotification)
        {
            canvasNotification.gameObject.SetActive(false);
        }
        if (canvas2Day)
        {
            canvas2Day.gameObject.SetActive(false);
        }
        if (canvas2dayLast)
        {
            canvas2dayLast.gameObject.SetActive(false);
        }
        if (canvasNormal)
        {
            canvasNormal.gameObject.SetActive(false);
        }
        if (canvas10Day)
        {
            canvas10Day.gameObject.SetActive(false);
        }
        if (canvasTrailer)
        {
            canvasTrailer.gameObject.SetActive(false);
        }
        if (canvasPickup)
        {
            canvasPickup.gameObject.SetActive(false);
        }

        // In the WITH_15DAYS scene, the special bonus's loginCount indexes the blue crystal list.
        // A count beyond the list or a zero entry skips the notice; for example, loginCount 12
        // needs at least 13 entries and a nonzero list[12].
        var scene = UILoginBonus.GetNowScene();
        if (scene == UILoginBonus.SCENE.WITH_15DAYS)
		{
		    // 最初に発生したミッション
			uLoginBonusData data = specialList[0];
            int loginCount = data.loginCount;
            // オビに書かれているブルークリスタルの数量
            uLoginBonusBlueCrystalList blueCrystalList = masterDataManager.Instance.loginBonusBlueCrystalList;
            if (blueCrystalList != null
                && loginCount < blueCrystalList.list.Count
                && blueCrystalList.list[loginCount] != 0)
            {
	            string format = masterDataManager.Instance.MessageForKey("LOGIN_BONUS_OBI_BLUE_CRYSTAL");
		        string message = string.Format(format, blueCrystalList.list[loginCount]);
		        bool isFinish = false;
		        UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true);
		        dialog.Boot(UIDialogNotice.TYPE.MESSAGE_AUTO, message, () =>
	                {
	                    isFinish = true;
	                }
	            , 1);
				// The notice's close callback sets the flag; until then this loop holds back
				// OnClick_BackButton.
				while (isFinish == false)
                {
                    yield return null;
                }
            }
        }

        OnClick_BackButton();
    }

}
