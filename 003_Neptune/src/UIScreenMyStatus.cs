/*
 * Runs the player's status screen in a normal mode or a non-normal mode, chosen by
 * masterDataManager.statusWork.currentSelectMode. OnStart sends a hidden batch of API requests and
 * sets isLoad when it succeeds. Init swaps the canvases, loads the background for the mode, builds
 * the back button, then waits on isLoad before marking new jobs and filling the summary views.
 * OnShown lifts the input barrier after a short animation and runs Setup once. Click handlers open
 * dialogs or screens and pass them Reset, which rebuilds the summary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neptune.UrlScheme;
using UnityEngine;

/// <summary>
/// Most mode branches below only compare currentSelectMode against TYPE_NORMAL, so every other mode
/// takes the same branch. The exception is OnShown, where TYPE_COLOSSEUM is tested by name.
/// </summary>
public class UIScreenMyStatus : UIScreen
{
    [SerializeField]
    private UILabel LabelTitle;

    [SerializeField]
    private UIViewMyJobSummary myJobSummary;

    [SerializeField]
    private UIViewBattleStatusSummary viewBattleStatusSummary;

    [SerializeField]
    private UIWidget widgetFooter;

    [SerializeField]
    private UICompositeToggle toggleIsBattleTower;

    [SerializeField]
    private UITexture textureMainBg;

    [SerializeField]
    private UITexture textureLingBgLarge;

    [SerializeField]
    private UITexture textureLingBgSmall;

    [SerializeField]
    private UITexture textureJobLine;

    [SerializeField]
    private UICanvasMyStatus canvas;

    [SerializeField]
    private UITexture textureMainBgMiddle;

    [SerializeField]
    private UITexture textureLingBgLargeMiddle;

    [SerializeField]
    private UITexture textureLingBgSmallMiddle;

    [SerializeField]
    private UICanvasJobTop canvasJobTop;

    [SerializeField]
    private GameObject objJexp;

    [SerializeField]
    private GameObject guildbattleObi;

    [SerializeField]
    private GameObject Go_NewJob;

    private UIPartsPocoSystem poco;

    [SerializeField]
    private UIPanel footer;

    private UIPartsCommonBack commonBack;

    /// <summary>
    /// Starts true. The setter only writes the title label when the value actually changes, so
    /// assigning true at first leaves the label untouched.
    /// </summary>
    private bool __isMyStatus = true;

    /// <summary>
    /// Reset sets this flag. ResetSummary consumes and clears it only in normal mode, where it
    /// triggers viewBattleStatusSummary.Reset once. In the non-normal branch it stays set.
    /// </summary>
    private bool _isReset;

    /// <summary>
    /// Init stores currentSelectType minus one here. For example, a type whose value is 2 gives
    /// index 1, and a type of 0 leaves the index at 0.
    /// </summary>
    private int currentMenuIndex;

    /// <summary>
    /// Set through IsBackToEquip. Setup reads it once after the status canvas fades in, opens the
    /// equipment dialog and clears it.
    /// </summary>
    private bool m_isBackToEquip;

    private bool m_isBackToMaterial;

    /// <summary>
    /// Job ids copied from masterDataManager's UserJobShowList in ResetJobNewMark. While this is
    /// null, CheckNewJobArrival reports no job as new.
    /// </summary>
    private List<int> ShownJobIds;

    /// <summary>
    /// Starts true, so OnClick_Job ignores clicks until InitAnim clears the flag after its
    /// one-second wait. ReturnTop and OnClick_Job set it again while canvases fade.
    /// </summary>
    private bool m_isClick = true;

    /// <summary>
    /// Cleared in OnStart and set only by the success callback of the hidden API batch. Init polls
    /// it every frame before reading job, shop or deck data.
    /// </summary>
    private bool isLoad;

    /// <summary>
    /// Makes Setup run only on the first OnShown, so the jump back to equipment or material is not
    /// repeated when the screen is shown again.
    /// </summary>
    private bool isFirst = true;

    public bool _isMyStatus
    {
        get
        {
            return __isMyStatus;
        }
        set
        {
            // Comparing first means updateMyStatusParts only runs on a real change.
            if (__isMyStatus != value)
            {
                __isMyStatus = value;
                updateMyStatusParts();
            }
        }
    }

    /// <summary>
    /// Writes the fixed title literal while _isMyStatus is true and clears the label otherwise.
    /// </summary>
    private void updateMyStatusParts()
    {
        if (_isMyStatus)
        {
            LabelTitle.text = "マイステータス";
        }
        else
        {
            LabelTitle.text = string.Empty;
        }
    }

    public bool IsBackToEquip
    {
        get
        {
            return m_isBackToEquip;
        }
        set
        {
            m_isBackToEquip = value;
        }
    }

    public bool IsBackToMaterial
    {
        get
        {
            return m_isBackToMaterial;
        }
        set
        {
            m_isBackToMaterial = value;
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Clearing isLoad makes Init's wait loop hold until this batch's success callback runs.
        isLoad = false;
        //New Job Check
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        // All the requests go out in a single hidden call, whose generic type is the first
        // request's response, APIResponseJobShowList.
        APIRequestJobShowList apiRequest = new APIRequestJobShowList();
        requestList.Add(apiRequest);
        requestList.Add(new APIRequestAvatarShowList());
        requestList.Add(new APIRequestJobList());
        requestList.Add(new APIRequestJobStatusList());
        requestList.Add(new APIRequestJobAvatarList());
        requestList.Add(new APIRequestAbilityList());
        requestList.Add(new APIRequestAbilityDeckList());
        requestList.Add(new APIRequestUserStatus());
        requestList.Add(new APIRequestCardList());
        requestList.Add(new APIRequestSystemGetTime());
        requestList.Add(new APIRequestCampaignJExp());
        // Shop id 15 with shopType 2 is the same id that Init later looks up in ShopList.exchange
        // to fill UISupporter's JobAvatarTicket.
        List<object> shopIds = new List<object>();
        shopIds.Add(15);
        APIRequestShopList apiRequestShopList = new APIRequestShopList();
        apiRequestShopList.shopType = 2;
        apiRequestShopList.shopIdList = shopIds;
        requestList.Add(apiRequestShopList);

        // Also fetches the unity constant keyed hideJobAvatarList as part of the same batch.
        var reqUnity = new APIRequestDatabaseUnityConst();
        reqUnity.unityKey = "hideJobAvatarList";
        requestList.Add(reqUnity);

        // Only the success callback sets isLoad. The error callback does nothing, so after a
        // failure Init keeps yielding in its wait loop.
        APIAgent.Instance.AccessHidden<APIResponseJobShowList>(requestList, delegate
        {
            isLoad = true;
        }, delegate (APIError error)
        {
        });
    }

    protected override IEnumerator Init()
    {
        // Hides the job canvas and shows the status canvas so the screen opens on the status view.
        // isFromTop is cleared on the shared status work.
        canvasJobTop.CanvasOut();
        canvas.CanvasIn();
        masterDataManager.statusWork.isFromTop = false;

        // パネルを１回非表示にして、配列に突っ込ませることを可能にする
        canvas.panelFooterList = new List<UIPanel>();
        // The footer's panel becomes the only entry in a fresh panelFooterList, replacing any list
        // set earlier.
        UIPanel _panel = UIFaceFooter.Instance.GetComponent<UIPanel>();
        canvas.panelFooterList.Add(_panel);
        _panel.gameObject.SetActive(false);

        // Non-normal mode turns the battle-tower toggle on, hides the base header and footer, and
        // shows this screen's own footer widget with a Poco system attached. Normal mode keeps
        // only the base footer and clears IsFromBattleLeague.
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            toggleIsBattleTower.booleanValue = true;
            showBaseHeaderFooter = SHOW_BASE_HEADER_HOOTER.None;

            widgetFooter.gameObject.SetActive(true);
            poco = UIPartsPocoSystem.Create(widgetFooter.gameObject, true);
        }
        else
        {
            toggleIsBattleTower.booleanValue = false;
            showBaseHeaderFooter = SHOW_BASE_HEADER_HOOTER.FooterOnly;

            widgetFooter.gameObject.SetActive(false);
            masterDataManager.statusWork.IsFromBattleLeague = false;
        }

        // Loading is skipped when textureMainBg is unassigned, through Unity's object-to-bool
        // test. Otherwise Init waits for the async load of the background for the mode. The
        // callback puts the same texture on both the main and the middle layer.
        if (textureMainBg)
        {
            if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
            {
                yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("PvpEquip", delegate (Texture2D x)
                {
                    textureMainBg.mainTexture = x;
                    textureMainBgMiddle.mainTexture = x;
                });
            }
            else
            {
                yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("StatusTop", delegate (Texture2D x)
                {
                    textureMainBg.mainTexture = x;
                    textureMainBgMiddle.mainTexture = x;
                });
            }
        }
        // commonBack is used again in OnShow, which calls UpsateButtonToggle on it.
        commonBack = UIPartsCommonBack.Create(footer, false, null);

        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            // In non-normal mode the back button is forced to the colosseum top screen path.
            commonBack.ForceSetButton("Colosseum/UIScreenColosseumTop", 4);
        }

        // The guild battle strip shows only in normal mode, and only when the entry info and guild
        // battle data are non-null and report IsOpen. OnUpdate later keeps it in step with
        // OpenGvG.
        if (masterDataManager.Instance.UserGuildbattleEntryInfo != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null
            && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen && masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            guildbattleObi.gameObject.SetActive(true);
        }
        else
        {
            guildbattleObi.gameObject.SetActive(false);
        }
        // Yields one frame at a time until OnStart's batch succeeds. The steps below run only
        // after that point.
        while (!isLoad)
        {
            yield return null;
        }
        ResetJobNewMark();

        // Picks the exchange shop entry whose shopId is 15, the shop requested in OnStart.
        RsSingleton<UISupporter>.Instance.JobAvatarTicket = masterDataManager.Instance.ShopList.exchange.Find((uShopListData x) => x.shopId == 15);

        masterDataManager.Instance.ShopList.DumpLog();

        // Fills the job summary and battle summary views with the job and avatar for the current
        // mode.
        ResetSummary();

        yield return null;

        // Cross-fades to one background music track in normal mode and to another in every other
        // mode.
        if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM001);
        }
        else
        {
            SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM018);
        }

        // The attack and defense deck numbers come from the battle tower fields outside normal
        // mode and from the regular fields in normal mode. The decks are then looked up by those
        // numbers.
        uUserCardDeckSet.DECK_NUM attackDeckNum;
        uUserCardDeckSet.DECK_NUM defenseDeckNum;
        uUserCardDeck attackDeck;
        uUserCardDeck defenseDeck;

        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            attackDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
            defenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;

            attackDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
            defenseDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE);
        }
        else
        {
            attackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
            defenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;

            attackDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
            defenseDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE);
        }

        // A select type of 0 leaves currentMenuIndex unchanged. Any other value is shifted down by
        // one.
        if (masterDataManager.statusWork.currentSelectType != 0)
        {
            currentMenuIndex = (int)masterDataManager.statusWork.currentSelectType;
            currentMenuIndex--;
        }

        // Pools these four prefabs for the screen's lifetime. OnDestroy releases the same four
        // names, so any name added here needs a matching release there.
        RsGUIManager.PoolPrefabDialog<UIDialogStatusPowerDetails>("UIDialogStatusPowerDetails");
        RsGUIManager.PoolPrefabDialog<UIDialogEquipMaterial>("UIDialogEquipMaterial");
        RsGUIManager.PoolPrefabUI<UIPartsJobList>("UIPartsJobList");
        RsGUIManager.PoolPrefabUI<UIPartsJobSelect>("UIPartsJobSelect");
    }

    protected override void OnDestroy()
    {
        RsGUIManager.ReleasePrefabDialog("UIDialogStatusPowerDetails");
        RsGUIManager.ReleasePrefabDialog("UIDialogEquipMaterial");
        RsGUIManager.ReleasePrefabUI("UIPartsJobList");
        RsGUIManager.ReleasePrefabUI("UIPartsJobSelect");

        // The base teardown runs after the pooled prefabs are released.
        base.OnDestroy();
    }

    protected override void OnShow()
    {
        // Refreshes the back button's toggle state every time the screen is shown.
        commonBack.UpsateButtonToggle();
    }

    protected override void OnShown()
    {
        base.OnShown();

        // Auto play starts here. InitAnim finishes it after a one-second delay, and at that point
        // also lifts the footer barrier and enables job clicks.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        //Tutorial
        if (RsSingleton<TutorialManager>.Instance.IsTutorial)
        {
            // During the main tutorial, the camera fades in from black over half a second. The
            // STATUS_EQUIP_1 talk then starts at the lobby position with an empty callback.
            RsGUIManager.CameraFadeBlackIn(0.5f, null, false);

            RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
            RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");

            RsSingleton<TalkManager>.Instance.StartTalk("STATUS_EQUIP_1", delegate (int x) { }, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER);
        }

        UIDialogLoadingBarrier.HideDialog();

        //Init Anim
        RsUtil.StartCoroutineSafe(this, InitAnim());

        UIFaceFooter.Instance.FinishInitialize();

        //コルーチン開始
        if (isFirst)
        {
            // isFirst is cleared right after Setup starts, so later OnShown calls skip it.
            RsUtil.StartCoroutineSafe(this, Setup());
            isFirst = false;
        }
        // The colosseum sub-tutorial needs the mode to be exactly TYPE_COLOSSEUM and both the
        // colosseum top and deck-edit-complete checks to pass. Otherwise normal mode may start the
        // status-top sub-tutorial instead. At most one of the two starts per show.
        if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM &&
            RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_TOP) &&
            RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_COMPLETE_DECK_EDIT))
        {
            SubTutorialTalkColosseum();
        }
        else if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL &&
            RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_TOP))
        {
            SubTutorialTop();
        }
    }

    /// <summary>
    /// Waits one second, then ends auto play, removes the footer barrier and lets OnClick_Job
    /// respond.
    /// </summary>
    private IEnumerator InitAnim()
    {
        yield return new WaitForSeconds(1.0f);

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        UIFaceFooter.Instance.SetBarrier(false);
        m_isClick = false;
    }

    /// <summary>
    /// Plays the panel-in sound and waits for the status canvas fade before acting on the back-to
    /// flags. If both flags are set, the equipment flag wins. Each flag is cleared once used.
    /// </summary>
    private IEnumerator Setup()
    {

        SoundManager.SePlay(SoundManager.SE_ID._se_panel_in);

        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

        LogHelper.Log("hoge_log !!!!! HideBarrier BBB");
        //===========================================================================//
        //              エンブレムや他の遷移の元情報を見て戻るボタン挙動
        //===========================================================================//
        if (m_isBackToEquip)
        {
            OnClick_Equipment();
            m_isBackToEquip = false;
        }
        else if (m_isBackToMaterial)
        {
            OnClick_MaterialDetail();
            m_isBackToMaterial = false;
        }
    }

    protected override void OnUpdate()
    {
        // Checked on every update. The strip turns on when the ability edit category is Regular
        // and OpenGvG is true, and turns off whenever OpenGvG is false. A change of category alone
        // never hides an active strip.
        if (!guildbattleObi.activeSelf)
        {
            if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular && masterDataManager.Instance.OpenGvG)
            {
                guildbattleObi.SetActive(true);
            }
        }
        else
        {
            if (!masterDataManager.Instance.OpenGvG)
            {
                guildbattleObi.SetActive(false);
            }
        }
    }

    protected override void OnReload()
    {
        base.OnReload();
    }

    /// <summary>
    /// Non-normal mode takes the job and avatar from UserJobColosseum, using pvpAvatarId, and tags
    /// the battle summary as COLOSSEUM. Normal mode takes them from UserJob and also runs the
    /// battle summary's Reset once when _isReset is set. Both views are null-checked, so an
    /// unassigned view is skipped.
    /// </summary>
    private void ResetSummary()
    {
        int jobId, avatarId;

        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            jobId = masterDataManager.Instance.UserJobColosseum.jobId;
            avatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;

            if (myJobSummary != null)
            {
                myJobSummary.SetJobAndAvatarId(masterDataManager.Instance.UserJobColosseum.jobId, avatarId);
            }

            if (viewBattleStatusSummary != null)
            {
                viewBattleStatusSummary.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
                viewBattleStatusSummary.JobId = masterDataManager.Instance.UserJobColosseum.jobId;
                viewBattleStatusSummary.AvatarId = avatarId;
            }
        }
        else
        {
            LogHelper.Log("hoge_log <~~~~~> ResetSummary");
            uJobListData userJob = masterDataManager.Instance.UserJob;

            jobId = masterDataManager.Instance.UserJob.jobId;
            avatarId = masterDataManager.Instance.UserJob.jobAvatarId;

            if (myJobSummary != null)
            {
                myJobSummary.SetJobAndAvatarId(jobId, avatarId);
            }

            if (viewBattleStatusSummary != null)
            {
                viewBattleStatusSummary.JobId = jobId;
                viewBattleStatusSummary.AvatarId = avatarId;

                if (_isReset)
                {
                    viewBattleStatusSummary.Reset();
                    _isReset = false;
                }
            }
        }

        JobData jobData = masterDataManager.Instance.GetJobData(jobId);
        uJobListData userJobData = masterDataManager.Instance.GetUserJobData(avatarId);
        if (userJobData != null)
        {
            bool flag = userJobData.level >= jobData.MaxLevel;
        }
    }

    /// <summary>
    /// Returns early when UserJobShowList is null, leaving Go_NewJob as it was. Otherwise the
    /// new-job marker is shown if any avatar-type user job passes CheckNewJobArrival; the loop
    /// stops at the first match.
    /// </summary>
    private void ResetJobNewMark()
    {
        bool flg = false;
        if (masterDataManager.Instance.UserJobShowList == null)
        {
            return;
        }

        ShownJobIds = masterDataManager.Instance.UserJobShowList.jobIds;
        List<uJobListData> jobs = masterDataManager.Instance.GetUserJobListAvatarType(true);
        foreach (uJobListData item in jobs)
        {
            if (CheckNewJobArrival(item.jobId))
            {
                flg = true;
                break;
            }
        }

        if (Go_NewJob != null)
        {
            Go_NewJob.SetActive(flg);
        }
    }

    /// <summary>
    /// Ids 1 through 4 never count as new. Any other id counts as new only when ShownJobIds exists
    /// and lacks it. For example, with ShownJobIds [5, 6], id 7 returns true, id 6 returns false
    /// and id 2 returns false.
    /// </summary>
    private bool CheckNewJobArrival(int jobID)
    {
        if (jobID >= 1 && jobID <= 4)
        {
            return false;
        }
        if (this.ShownJobIds != null && !this.ShownJobIds.Contains(jobID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Goes back from the job canvas to the status canvas. Auto play and the click lock stay on
    /// until FadeInCanvas finishes.
    /// </summary>
    public void ReturnTop()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        m_isClick = true;

        canvasJobTop.CanvasOutAll();
        RsUtil.StartCoroutineSafe(this, FadeInCanvas());
    }

    /// <summary>
    /// Waits for every job canvas to fade out, then rebuilds the summary and the new-job marker.
    /// After that it fades the status canvas in, ends auto play, lifts the footer barrier and
    /// unlocks clicks.
    /// </summary>
    private IEnumerator FadeInCanvas()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasJobTop.FadeOutAll());
        Reset();
        ResetJobNewMark();
        canvas.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(true));

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        UIFaceFooter.Instance.SetBarrier(false);
        m_isClick = false;
    }

    /// <summary>
    /// Starts from UserJob and switches to UserJobColosseum outside normal mode. The dialog
    /// receives the job id, and its Callback rebuilds the summary through Reset.
    /// </summary>
    private void OnClick_JobGrow()
    {
        int jobId = masterDataManager.Instance.UserJob.jobId;
        int avatarId = masterDataManager.Instance.UserJob.jobAvatarId;
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            jobId = masterDataManager.Instance.UserJobColosseum.jobId;
            avatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }
        UIDialogJobGrow dialog = RsGUIManager.ReqDialog<UIDialogJobGrow>("Job/UIDialogJobGrow", false, delegate (int x) { });
        dialog.JobId = jobId;
        dialog.Callback = Reset;
    }

    /// <summary>
    /// Ignored while m_isClick is true. Otherwise it locks clicks and runs the job-canvas
    /// transition, which unlocks them at its end.
    /// </summary>
    private void OnClick_Job()
    {
        if (m_isClick)
        {
            return;
        }

        m_isClick = true;

        RsUtil.StartCoroutineSafe(this, OnClick_Job_Coroutine());
        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
    }

    /// <summary>
    /// Sets the menu type to job. equipFlg becomes 1 in normal mode and 2 otherwise, with the
    /// matching ability deck category. These values are written before canvasJobTop.Init runs.
    /// </summary>
    private IEnumerator OnClick_Job_Coroutine()
    {
        // 現在画面明示
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());

        masterDataManager.statusWork.currentSelectType = StatusWork.eMystatusMenu.TYPE_JOB;
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            //コロシアム用パートリスト
            masterDataManager.statusWork.jobEditData.equipFlg = 2;
            masterDataManager.statusWork.abilityEditData.SelectingDeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
        }
        else
        {
            //通常ステータス用パートリスト
            masterDataManager.statusWork.jobEditData.equipFlg = 1;
            masterDataManager.statusWork.abilityEditData.SelectingDeckCategory = uAbilityDeck.eDeckCategory.Regular;
        }
        yield return RsUtil.StartCoroutineSafe(this, canvasJobTop.Init());

        canvasJobTop.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvasJobTop.FadeIn());

        m_isClick = false;
    }

    /// <summary>
    /// Marks the menu type TYPE_MAT, the same value the material handler uses, and picks the
    /// ability deck category by mode before requesting the ability screen.
    /// </summary>
    private void OnClick_Ability()
    {
        masterDataManager.statusWork.currentSelectType = StatusWork.eMystatusMenu.TYPE_MAT;
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            masterDataManager.statusWork.abilityEditData.SelectingDeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
        }
        else
        {
            masterDataManager.statusWork.abilityEditData.SelectingDeckCategory = uAbilityDeck.eDeckCategory.Regular;
        }

        RsGUIManager.ReqScreen("UIScreenStatusAbility", true, false, false);
    }

    /// <summary>
    /// Both branches register Reset as RefleshCallback. Non-normal mode edits Support abilities on
    /// the colosseum category in the material top screen. Normal mode opens the material dialog:
    /// its close callback clears RefleshCallback and resets, and its DeckChange also resets.
    /// </summary>
    private void OnClick_MaterialDetail()
    {
        masterDataManager.statusWork.currentSelectType = StatusWork.eMystatusMenu.TYPE_MAT;
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            masterDataManager.statusWork.abilityEditData.SelectingDeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
            masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Support;
            masterDataManager.statusWork.RefleshCallback = Reset;
            RsGUIManager.ReqScreen<UIScreenMaterialTop>("Deck/UIScreenMaterialTop", true);
        }
        else
        {
            masterDataManager.statusWork.RefleshCallback = Reset;
            UIDialogEquipMaterial dialog = RsGUIManager.ReqDialog<UIDialogEquipMaterial>("UIDialogEquipMaterial", false, Callback_DialogMaterial);
            dialog.DeckCategory = uAbilityDeck.eDeckCategory.Regular;
            dialog.DeckChange = Reset;
        }
    }

    /// <summary>
    /// Public, and also called by Setup for the back-to-equipment jump. Picks the card deck
    /// category by mode, then opens the equipment dialog, whose DeckChange calls Reset.
    /// </summary>
    public void OnClick_Equipment()
    {
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            masterDataManager.statusWork.deckEditData.SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
        }
        else
        {
            masterDataManager.statusWork.deckEditData.SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
        }

        UIDialogEquipMyPage dialog = RsGUIManager.ReqDialog<UIDialogEquipMyPage>("UIDialogEquipMyPage", true, null);
        dialog.DeckChange = Reset;
    }

    private void OnClick_Attack()
    {
        RsGUIManager.ReqDialog("UIDialogStatusBattlePower", true);
    }

    private void OnClick_JobDetail()
    {

    }

    /// <summary>
    /// Close callback for a dialog. It ignores its int argument and rebuilds the summary.
    /// </summary>
    private void Callback_Dialog(int _v)
    {
        Reset();
    }

    /// <summary>
    /// Unregisters the material refresh callback before rebuilding the summary, so it does not stay
    /// registered after the dialog closes.
    /// </summary>
    private void Callback_DialogMaterial(int _v)
    {
        masterDataManager.statusWork.RefleshCallback = null;
        Reset();
    }

    /// <summary>
    /// Setting _isReset before ResetSummary makes normal mode also reset the battle summary view.
    /// Many dialogs opened here receive this method as their callback.
    /// </summary>
    private void Reset()
    {
        _isReset = true;
        ResetSummary();
    }

    private void OnClick_MasterBonusOpen()
    {
        RsGUIManager.ReqDialog("UIDialogStatusBonus", true);
    }

    private void OnClick_BattlePowerHelp()
    {
        RsGUIManager.ReqDialog("UIDialogBattlePowerHelp", true);
    }

    /// <summary>
    /// Opens the job select dialog with the job and avatar for the current mode. isStatas and
    /// Callback are set before Boot is called.
    /// </summary>
    private void OnClick_JobDetail2()
    {
        int jobId, avatarId;
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            jobId = masterDataManager.Instance.UserJobColosseum.jobId;
            avatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }
        else
        {
            jobId = masterDataManager.Instance.UserJob.jobId;
            avatarId = masterDataManager.Instance.UserJob.jobAvatarId;
        }
        UIDialogJobSelectForParts dialog = RsGUIManager.ReqDialog<UIDialogJobSelectForParts>("UIDialogJobSelectForParts", true, null);
        dialog.isStatas = true;
        dialog.Callback = Reset;
        dialog.Boot(jobId, avatarId);
    }

    /// <summary>
    /// Shows the web help page for the current mode. Non-normal and normal mode each use their own
    /// helpId and section anchor.
    /// </summary>
    private void OnClick_Help()
    {
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            UIDialogWebView.ShowDialog(
                "ヘルプ",
                "help/HelpView/?helpId=5&isWebViewLaunch=1&id=section13",
                UIDialog.CommandType.OK, null,
                UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
                false
                );
        }
        else
        {
            UIDialogWebView.ShowDialog(
                "ヘルプ",
                "help/HelpView/?helpId=3&isWebViewLaunch=1&id=section02",
                UIDialog.CommandType.OK, null,
                UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
                false
                );
        }
    }

    private void OnClick_JobTree()
    {
        UISupporter.ReqJobTree();
    }

    /// <summary>
    /// On resume, when pauseStatus is false and a URL scheme action is pending, logs each query
    /// parameter, or logs that there are none. It then clears the pending scheme.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (NpUrlScheme.IsUrlSchemeAction())
            {
                Dictionary<string, object> queryParamDic = NpUrlScheme.GetQueryParam();
                if (queryParamDic != null)
                {
                    foreach (KeyValuePair<string, object> kvp in queryParamDic)
                    {
                        LogHelper.Log(string.Format("#=#=# Key = {0}, Value = {1}", kvp.Key, kvp.Value));
                    }
                }
                else
                {
                    LogHelper.Log("queryParamDic is null");
                }

                NpUrlScheme.Clear();
            }
        }
    }

    /// <summary>
    /// Sets the ATTACK deck kind and TYPE_EQUIP, then opens the deck top screen. The open callback
    /// reads the mode at that moment and sets the screen's deck category from it.
    /// </summary>
    private void OnClick_CheckDeckAtk()
    {
        masterDataManager.statusWork.deckEditData.SelectingDeckKind = uUserCardDeck.DECK_KIND.ATTACK;
        masterDataManager.statusWork.currentSelectType = StatusWork.eMystatusMenu.TYPE_EQUIP;

        Action<UIScreenDeckTop> callbackOpen = delegate (UIScreenDeckTop screen)
        {
            if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
            {
                screen.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
            }
            else
            {
                screen.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
            }
        };

        RsGUIManager.ReqScreen<UIScreenDeckTop>("UIScreenDeckTop", true, false, false, callbackOpen);
    }

    /// <summary>
    /// Same as OnClick_CheckDeckAtk, except the deck kind is DEFENSE.
    /// </summary>
    private void OnClick_CheckDeckDef()
    {
        masterDataManager.statusWork.deckEditData.SelectingDeckKind = uUserCardDeck.DECK_KIND.DEFENSE;
        masterDataManager.statusWork.currentSelectType = StatusWork.eMystatusMenu.TYPE_EQUIP;

        Action<UIScreenDeckTop> callbackOpen = delegate (UIScreenDeckTop screen)
        {
            if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
            {
                screen.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
            }
            else
            {
                screen.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
            }
        };

        RsGUIManager.ReqScreen<UIScreenDeckTop>("UIScreenDeckTop", true, false, false, callbackOpen);
    }

    private void OnClick_PowerDetail()
    {
        RsGUIManager.ReqDialog("UIDialogStatusPowerDetails", true);
    }

    private void OnClick_TypeCorrection()
    {
        // Shows the connecting indicator before opening the type correction dialog. The deck kind
        // is ATTACK in both modes. The category, job and avatar come from UserJob in normal mode
        // and from UserJobColosseum otherwise.
        APIAgent.Instance.ShowConnectingIndicator();

        UIDialogStatusTypeCorrection dialog = RsGUIManager.ReqDialog<UIDialogStatusTypeCorrection>("UIDialogStatusTypeCorrection", true, null);
        if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            dialog.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
            dialog.DeckKind = uUserCardDeck.DECK_KIND.ATTACK;
            dialog.JobId = masterDataManager.Instance.UserJob.jobId;
            dialog.JobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
        }
        else
        {
            dialog.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
            dialog.DeckKind = uUserCardDeck.DECK_KIND.ATTACK;
            dialog.JobId = masterDataManager.Instance.UserJobColosseum.jobId;
            dialog.JobAvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }
    }

    /// <summary>
    /// Zeroes the displayed total battle power, then chains the rest through callbacks: first talk,
    /// forefront barrier, tutorial auto-equip on REGULAR_1, battle summary reset, second talk, the
    /// end of COLOSSEUM_COMPLETE_DECK_EDIT, barrier removal, and a fade to the colosseum top. Each
    /// step starts only inside the previous step's callback.
    /// </summary>
    private void SubTutorialTalkColosseum()
    {
        viewBattleStatusSummary.textMeshTotalBattlePower.text = "0";

        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
        RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");

        // AccessMonitor is called with an empty callback, and the talk below starts without
        // waiting for it.
        UISupporter.AccessMonitor(101029, delegate
        {
        });
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_COLOSSEUM_EQUIP_001", delegate
        {
            RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
            RsSingleton<TutorialManager>.Instance.AccessAutoEquipment(uUserCardDeckSet.DECK_NUM.REGULAR_1, delegate
            {
                LogHelper.Log("hoge_log >>>>> callback A");
                viewBattleStatusSummary.Reset();
                LogHelper.Log("hoge_log >>>>> callback B");

                TutorialManager.SUB_TUTORIAL_ID subTutorialId = TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_COMPLETE_DECK_EDIT;
                RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_COLOSSEUM_EQUIP_002", delegate
                {
                    RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(subTutorialId, delegate
                    {
                        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
                        RsUtil.StartCoroutineSafe(this, CameraFadeForColosseumTop());
                    });
                }, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET);
            });
        }, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET);
    }

    /// <summary>
    /// Waits one frame, then polls a flag that the fade-out callback sets. It holds 0.2 seconds
    /// more before requesting the colosseum top screen.
    /// </summary>
    private IEnumerator CameraFadeForColosseumTop()
    {
        yield return null;

        bool isFinish = false;
        RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate
        {
            isFinish = true;
        });

        while (!isFinish)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, null);
    }

    /// <summary>
    /// Turns loading dialogs on and forcibly hides the connecting indicator. It then plays the
    /// status main talk and, when the talk closes, reports STATUS_TOP as finished.
    /// </summary>
    private void SubTutorialTop()
    {
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();

        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
        RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_STATUS_MAIN", delegate
        {
            RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_TOP, delegate
            {
            });
        }, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET);
    }
}
