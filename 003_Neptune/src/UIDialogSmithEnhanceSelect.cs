/*
 * Lets the player choose how many levels to add to one card before sending a fusion request. When
 * the process type is Enhance, Init loads the card named by smithWork.enhanceData.userCardId,
 * resets AdditionalLevel to 0 and caches the player's game money. The add, subtract and max
 * handlers change the shared AdditionalLevel and push it into the simulation view. They then call
 * CheckCanValue to set button states and alert text, and fire the OnValueChanged listeners.
 * Executing checks the pressed button's toggle, may close the enhance sub tutorial first, then
 * sends the fusion batch and fades to the effect screen on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSmithEnhanceSelect : UIDialog 
{
    public  UIButtonTween buttonExecEnhance = null;
    public  UIButtonTween buttonExecEnhanceCancel = null;

    [SerializeField] private UILabel labelTitle = null;
    [SerializeField] private UILabel execButtonTitle = null;
    public UICompositeToggle toggleExecbutton = null;
    [SerializeField] private UIViewEnhanceSimulationSummary viewSimulationArmsEnhance = null;
    public UITransition transitionParentUI = null;
    [SerializeField] private UICanvasWidgetBase canvasAnim = null;
    public uUserCard __userCard = null;
    public CardData __cardData = null;
    private uAssetData _evolutionNeedAssetList = null;
    private List<uUserCard> userCardList = null;

    public List<EventDelegate> OnValueChanged = new List<EventDelegate>();

    /// <summary>
    /// Holds the alert text rebuilt by every CheckCanValue; ExecEnhance shows it in a popup when
    /// the pressed button is disabled.
    /// </summary>
    public string execAlertMsg = string.Empty;
    /// <summary>
    /// When true, the max button jumps to the highest affordable level; when false, it resets the
    /// added levels to 0.
    /// </summary>
    private bool _isTriggerMaxLv = true;
    public UICompactToggle toggleAddbutton;
    public UICompactToggle toggleSubbutton;
    [SerializeField] private UILabel labelAlertArmsEnhance;

    void SetupLabelAlert(bool isActive, string alertText)
    {
        labelAlertArmsEnhance.gameObject.SetActive(isActive);
        labelAlertArmsEnhance.text = alertText;

    }

    /// <summary>
    /// A snapshot of game money taken in Init, which OnClick_MaxMana uses to decide how high it can
    /// go.
    /// </summary>
    int userGameMoney = 0;

    private UIViewEnhanceSimulationSummary viewSimulation
    {
        get
        {
            return viewSimulationArmsEnhance;
        }
    }
    [SerializeField] private UILabel labelAdditionalLevel = null;
    [SerializeField] private UILabel labelMaxMana = null;
    public UICompactToggle toggleMaxbutton;
    private string confirmDialogString;
    private bool isLongPressTime = false;
    private System.DateTime startTime;
    [SerializeField] private GameObject ObjBlack;
    private string __execTxt = string.Empty;
    /// <summary>
    /// The setter also relabels the max button: "最大" in jump-up mode and "戻す" in reset mode.
    /// </summary>
    private bool isTriggerMaxLv
    {
        get
        {
            return _isTriggerMaxLv;
        }
        set
        {
            if (value == true)
            {
                if (labelMaxMana)
                {
                    labelMaxMana.text = "最大";

                }
            }
            else
            {
                if (labelMaxMana)
                {
                    labelMaxMana.text = "戻す";

                }
            }
            _isTriggerMaxLv = value;

        }
    }


    /// <summary>
    /// While a long press on the add button is held, startTime is moved forward each time 100 ms
    /// have passed since it was last set.
    /// </summary>
    private void Update(){
        if(isLongPressTime){
            if(System.DateTime.Now > startTime.AddMilliseconds(100)){
                startTime = System.DateTime.Now;
            }
            
        }
    }

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();
        ObjBlack.SetActive(false);
        __execTxt = string.Empty;
        var status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;
        userGameMoney = status.gamemoney;
        switch (masterDataManager.Instance.CurrentCardInventoryType)
        {
            case masterDataManager.ProcessType.Enhance:
                {
                    __execTxt = "強化する";
                    __userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.enhanceData.userCardId);
                    __cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);

                    confirmDialogString = "強化します、よろしいですか？";
                    labelTitle.text = "強化レベルアップ";

                    // Resets the shared AdditionalLevel so a value left from an earlier visit does
                    // not carry over. At 0 the label gets no "+" prefix, matching the handlers,
                    // which add "+" only above 0.
                    masterDataManager.smithWork.enhanceData.AdditionalLevel = 0;
                    labelAdditionalLevel.text = "" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
                    if (viewSimulation)
                    {
                        viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;
                    }

                    // Checks the cost of the next level only. If even that is unaffordable, the
                    // max button is turned off both visually and through its collider.
                    int RequiredMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(__userCard, __userCard.level + 1);
                    if(status.gamemoney < RequiredMoney)
                    {
                        toggleMaxbutton.actived = false;
                        toggleMaxbutton.GetComponent<Collider>().enabled = false;
                    }

                    break;
                }
        }

        // ApplyParam runs before CheckCanValue, which reads the view's gameMoney and
        // RequiredMoney.
        if (viewSimulation)
        {
            viewSimulation.ApplyParam();
        }


        CheckCanValue();
        execButtonTitle.text = __execTxt;
        yield return null;
    }

    /// <summary>
    /// Recomputes the button states from AdditionalLevel, the card's level and MaxLevel, and the
    /// simulation's cost. Add turns off once level + AdditionalLevel reaches MaxLevel: a card at 48
    /// with +2 and MaxLevel 50 can add no more. Subtract turns off at 0 or below. The exec toggle
    /// set here is what ExecEnhance later checks.
    /// </summary>
    public void CheckCanValue()
    {
        bool isCanMinus = true;

        execAlertMsg = string.Empty;
        if (__cardData.MaxLevel <= masterDataManager.smithWork.enhanceData.AdditionalLevel + __userCard.level)
        {
            toggleAddbutton.Deactive(true, true);
            toggleAddbutton.GetComponent<Collider>().enabled = false;
        }
        else
        {
            toggleAddbutton.Active(true, true);
            toggleAddbutton.GetComponent<Collider>().enabled = true;
        }

        if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 0)
        {
            toggleSubbutton.Deactive(true, true);
            toggleSubbutton.GetComponent<Collider>().enabled = false;
            isCanMinus = false;
        }
        else
        {
            toggleSubbutton.Active(true, true);
            toggleSubbutton.GetComponent<Collider>().enabled = true;
        }

        // At 0, the select-a-level prompt becomes the alert, and ExecEnhance shows that prompt if
        // exec is pressed.
        if (masterDataManager.smithWork.enhanceData.AdditionalLevel == 0)
        {
            execAlertMsg = "強化するレベルを選択してください";
        }

        // When money falls short, exec is turned off. For Enhance, add and max are also turned
        // off, including their colliders.
        if (viewSimulation.gameMoney < viewSimulation.RequiredMoney)
        {

            toggleExecbutton.booleanValue = false;
            buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;

            if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
            {
                toggleMaxbutton.Deactive(true, true);
                toggleAddbutton.Deactive(true, true);
                toggleAddbutton.GetComponent<Collider>().enabled = false;
                toggleMaxbutton.GetComponent<Collider>().enabled = false;
            }
            // The shortage message from MessageForKey is used only if no prompt was set above, so
            // at level 0 the select prompt takes priority.
            if (execAlertMsg == string.Empty)
            {
                execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MANAEMP");
            }
            // "[ff3366]" is an NGUI colour tag that draws the alert in red.
            SetupLabelAlert(true, "[ff3366]" + execAlertMsg);
            // Puts the max button back into jump-up mode whenever money is short.
            isTriggerMaxLv = true;
        }
        else
        {
            toggleExecbutton.booleanValue = true;
            buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
            // In this branch the alert label shows a fixed prompt, while execAlertMsg keeps the
            // value set above for the ExecEnhance popup.
            SetupLabelAlert(true, "強化レベルを選択してください");


            // For other process types, exec stays on only when AdditionalLevel is above 0, and
            // otherwise the label shows execAlertMsg. For Enhance, 0 turns exec off, and any value
            // above 0 turns the max button back on, undoing a disable made in Init or during an
            // earlier shortage.
            if (masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.Enhance)
            {
                if (isCanMinus == false)
                {
                    toggleExecbutton.booleanValue = false;
                    buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;

                    SetupLabelAlert(true, execAlertMsg);
                }
                else
                {
                    toggleExecbutton.booleanValue = true;
                    buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
                }

            }
            else
            {
                if (isCanMinus == false)
                {
                    toggleExecbutton.booleanValue = false;
                    buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
                }
                else
                {
                    toggleMaxbutton.Active(true, true);
                    toggleMaxbutton.GetComponent<Collider>().enabled = true;
                }

            }

        }

        // The preset is applied once, after all branches, so only its final value takes effect.
        buttonExecEnhance.ApplyAnimPreset();
        execButtonTitle.text = __execTxt;
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, this.StartInitAnim());

    }

    private IEnumerator StartInitAnim()
    {
        checkSubTutorial();

        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));

        // Adds a 0.4 s wait after the fade-in completes, before the coroutine ends.
        yield return new WaitForSeconds(0.4f);
    }

    private void checkSubTutorial()
    {
    }

    private void OnClick_ExecEnhance(UIButtonTween _v)
    {
        ExecEnhance(_v);
    }

    /// <summary>
    /// Both buttons are turned off while a request is being handled and turned back on when the
    /// choice is rejected or the request fails, which stops a second request going out.
    /// </summary>
    private void ExecEnhance(UIButtonTween _v)
    {
        UISupporter.SetEnableButtonTween(buttonExecEnhance, false);
        UISupporter.SetEnableButtonTween(buttonExecEnhanceCancel, false);

        // Written to the shared AnimationBlacksmithData before the toggle check, so it is set even
        // when the press is rejected.
        masterDataManager.AnimationBlacksmithData.CardId = __userCard.cardId;

        // The pressed button's own composite toggle, set by CheckCanValue, gates execution. When
        // it is false, the alert popup is shown and both buttons come back on.
        if (_v.GetComponent<UICompositeToggle>().booleanValue == false)
        {
            UIDialogMsg.ShowDialog(string.Empty, execAlertMsg, UIDialog.CommandType.OK, x => { return; });
            UISupporter.SetEnableButtonTween(buttonExecEnhance, true);
            UISupporter.SetEnableButtonTween(buttonExecEnhanceCancel, true);
            return;
        }

        switch (masterDataManager.Instance.CurrentCardInventoryType)
        {
            case masterDataManager.ProcessType.Enhance:
                {
                    // If the enhance sub tutorial is due, it is closed first and the fusion is
                    // sent from its completion callback; otherwise the fusion is sent at once.
                    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_ENHANCE))
                    {
                        RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.SMITH_ENHANCE, () =>
                        {
                            CommandEnhance();
                        }, false);
                    }
                    else
                    {
                        CommandEnhance();
                    }
                    break;
                }

            default:
                {
                    // Other process types open a separate confirm dialog, and both buttons stay
                    // turned off here.
                    RsGUIManager.ReqDialog("Others/UIDialogSmithConfirm", true, null, null, false);
                    break;
                }
        }

    }

    private void OnSuccess_CommandEnhance()
    {
        // Fades to black first and requests the effect screen inside the fade callback. The
        // buttons are not turned back on along this path.
        RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, () => {
            RsGUIManager.ReqScreen<UIScreenSmithCommonEnhanceEffect>("UIScreenSmithCommonEnhanceEffect", true, false, false, screen =>
            {
            } );
        }, false);
    }

    /// <summary>
    /// Failure turns the buttons back on so the player can try again; the API layer has already
    /// shown the error.
    /// </summary>
    private void OnFailed_CommandEnhance()
    {
        UISupporter.SetEnableButtonTween(buttonExecEnhance, true);
        UISupporter.SetEnableButtonTween(buttonExecEnhanceCancel, true);
    }

    private void CheckIsTriggerMaxLv()
    {

        // Once AdditionalLevel reaches the view's maxAdditionalLevel, the max button switches to
        // reset mode. This method never switches it back.
        if (masterDataManager.smithWork.enhanceData.AdditionalLevel >= viewSimulation.maxAdditionalLevel)
        {
            isTriggerMaxLv = false;
        }

    }

    /// <summary>
    /// The order is: update the shared level, label and view first, then run CheckCanValue, which
    /// reads the view, then the max-mode check, and finally the listeners.
    /// </summary>
    private void OnClick_AddMana()
    {
        if (toggleAddbutton.actived)
        {
            masterDataManager.smithWork.enhanceData.AdditionalLevel++;
            labelAdditionalLevel.text = "+" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
            viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;
            CheckCanValue();
            CheckIsTriggerMaxLv();
            EventDelegate.Execute(OnValueChanged);
        }

    }

    private void OnClick_SubMana()
    {
        if (toggleSubbutton.actived)
        {
            // Any step down puts the max button back into jump-up mode, though CheckIsTriggerMaxLv
            // below may switch it off again.
            isTriggerMaxLv = true;
            masterDataManager.smithWork.enhanceData.AdditionalLevel--;
            // The label gets a "+" only above 0, so 0 shows as "0".
            if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 0)
            {
                labelAdditionalLevel.text = "" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
            }
            else
            {
                labelAdditionalLevel.text = "+" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
            }
            viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;



            CheckCanValue();
            CheckIsTriggerMaxLv();
             EventDelegate.Execute(OnValueChanged);

        }

    }
    /// <summary>
    /// Alternates between the highest affordable level and 0, depending on isTriggerMaxLv.
    /// </summary>
    private void OnClick_MaxMana()
    {
        if (isTriggerMaxLv)
        {
            // Walks target levels from level+1 up to MaxLevel, keeping the last one whose
            // GetCardExperienceTargetLevelMoney cost fits in userGameMoney, and stops at the first
            // unaffordable one. Example: level 10, money 500, costs 100, 250, 480 for levels 11 to
            // 13 and 700 for level 14 give maxlevel 13, so 3 levels are added.
            int maxlevel = __userCard.level + 1;
            for (int i = maxlevel; i <= __cardData.MaxLevel; i++)
            {
                int needMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(__userCard, i);
                if (needMoney <= userGameMoney)
                {
                    maxlevel = i;
                }
                else
                {
                    break;
                }
            }
            maxlevel -= __userCard.level;

            masterDataManager.smithWork.enhanceData.AdditionalLevel = maxlevel;

            isTriggerMaxLv = false;
        }
        else
        {
            masterDataManager.smithWork.enhanceData.AdditionalLevel = 0;

            isTriggerMaxLv = true;
        }

        if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 0)
        {
            labelAdditionalLevel.text = "" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
        }
        else
        {
            labelAdditionalLevel.text = "+" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
        }
        viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;
        CheckCanValue();
        // The mode is set directly above, so CheckIsTriggerMaxLv is not called on this path.
        EventDelegate.Execute(OnValueChanged);

    }




    private void CommandEnhance()
    {
        // BeforeUserCard is set from Clone() before the request is built or sent.
        masterDataManager.smithWork.enhanceData.BeforeUserCard = (uUserCard)__userCard.Clone();

        List<APIRequestBase> apiRequestList = new List<APIRequestBase>();

        var req = new APIRequestCardFusion();

        req.baseCard = __userCard.userCardId;
        // selectLevel is the absolute target level: a card at level 10 with +3 sends 13.
        req.selectLevel = __userCard.level + masterDataManager.smithWork.enhanceData.AdditionalLevel;

        // The fusion request goes first, followed by the status, mission count, card list and deck
        // list requests, all sent in one Access batch.
        apiRequestList.Add(req);
        apiRequestList.Add(new APIRequestUserStatus());
        apiRequestList.Add(new APIRequestMissionNormalClearCount());
        apiRequestList.Add(new APIRequestCardList());
        apiRequestList.Add(new APIRequestCardDeckList());


        APIAgent.Instance.Access<APIResponseCardFusion>(apiRequestList, res =>
        {
            OnSuccess_CommandEnhance();
            return;
        }, e =>
        {
            OnFailed_CommandEnhance();
        });
    }

    /// <summary>
    /// Cancel goes straight to the base back handler.
    /// </summary>
    private void OnClick_Cancell()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// Records the press time and sets the flag that Update watches; releasing the button clears
    /// the flag.
    /// </summary>
    private void OnLongPress_AddButton(){
        startTime = System.DateTime.Now;
        isLongPressTime = true;
    }

    private void OnLongPressRelease_AddButton(){
        isLongPressTime = false;
    }
}
