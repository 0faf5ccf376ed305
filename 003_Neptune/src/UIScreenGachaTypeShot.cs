/*
 * Drives a gacha screen for one of four type draws, chosen by categorySubId. Init maps that id to
 * a marquee category and a scene id and loads server data. SetView then fills the toggles, crystal
 * and timer labels, per-rarity card grids and draw buttons. SetViewCoroutine holds touches behind
 * the intro animation, a first-visit tap and an optional review dialog, and clears isShowDialog
 * when it is done. Normal and special draws both go through the common confirm dialog, with
 * isTypeShot telling the play request which one ran. CoroutineExecEnd waits for isShowDialog to
 * clear, announces the next type in the rotation and returns to the gacha top screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaTypeShot : UIScreenGachaBase
{
    /// <summary>
    /// Values start at 1 to match categorySubId; the four-entry message key tables are indexed by
    /// value minus 1.
    /// </summary>
    public enum TypeShotType
    {
        Fighter = 1,
        Magician,
        Gale,
        Mechanic,
    }
    /// <summary>
    /// Filled in Init from the type: the marquee category for the news request, and the scene id
    /// that is restored before each normal draw.
    /// </summary>
    struct Info
    {
        public TypeShotType type;
        public APIRequestUserMarquee.CATEGORY category;
        public int sceneId;
    }

    /// <summary>
    /// One rarity bucket; cardIds holds the non-Kira card ids of that rarity in catalog order, with
    /// no duplicates.
    /// </summary>
    public class SelectRarity
    {
        public int rare;
        public List<int> cardIds = new List<int>();
    }

    [SerializeField]
    UICompositeToggle toggleLogo;
    [SerializeField]
    UICompositeToggle toggleCard;
    [SerializeField]
    AnimationTransformController[] animTransControllers;
    [SerializeField]
    UICompositeToggle toggleSelectButton;
    [SerializeField]
    UIScrollView[] scrollViews;
    [SerializeField]
    UIGrid[] grids;
    [SerializeField]
    UIPartsGachaTypeShotCard cardBase;

    [SerializeField]
    BoxCollider colliderSpecialButton;
    [SerializeField]
    UICompositeToggle toggleSpecialButton;
    [SerializeField]
    protected UILabel labelSpecialButton_Red;
    [SerializeField]
    protected UILabel labelSpecialButton_Blue;
    [SerializeField]
    protected UILabel labelSpecialButton_RedOnly;
    [SerializeField]
    protected UILabel[] labelTimers;

    [SerializeField]
    protected UILabel labelLimitTimer_Time;
    [SerializeField]
    protected UILabel labelLimitTimer_Day;

    [SerializeField]
    protected UIButtonTween buttonTouch;

    /// <summary>
    /// Either 0 or 1; flipped by both select buttons and passed to toggleSelectButton.
    /// </summary>
    int selectIndex = 0;
    /// <summary>
    /// Entry i is laid out in grids[i] and scrolled by scrollViews[i].
    /// </summary>
    private List<SelectRarity> selectCardList = new List<SelectRarity>();

    /// <summary>
    /// Sent as the play request's isTypeShot field: 0 after a normal draw button, 1 after the
    /// special one.
    /// </summary>
    int isTypeShot = 0;
    /// <summary>
    /// True only while the type draw is not marked as played; it also enables the special button's
    /// collider.
    /// </summary>
    bool isSpecial = false;
    bool isSpecial_RedCrystalOnly = false;

    Info info;

    [SerializeField]
    List<GameObject> hideNoFirstObjectList;

    protected override IEnumerator Init()
    {
        LogHelper.Log("TypeShotGacha : Init");

        this.SetInitScreen(SoundManager.BGM_ID._BGM066);

        if (gachaTheme)
        {
            this.m_gachaThemeId = gachaTheme.gachaThemeId;
        }

        // 表示情報の作成
        info.type = (TypeShotType)categorySubId;
        // An id outside 1 to 4 matches no case, so info keeps its default category and sceneId.
        switch (info.type)
        {
        case TypeShotType.Fighter:
            info.category = APIRequestUserMarquee.CATEGORY.GACHA_TYPESHOT_FIGHTER;
            info.sceneId = 9;
            break;
        case TypeShotType.Magician:
            info.category = APIRequestUserMarquee.CATEGORY.GACHA_TYPESHOT_MAGICIAN;
            info.sceneId = 10;
            break;
        case TypeShotType.Gale:
            info.category = APIRequestUserMarquee.CATEGORY.GACHA_TYPESHOT_GALE;
            info.sceneId = 11;
            break;
        case TypeShotType.Mechanic:
            info.category = APIRequestUserMarquee.CATEGORY.GACHA_TYPESHOT_MECHANIC;
            info.sceneId = 12;
            break;
        }

        this.sceneId = info.sceneId;

        // API
        yield return ApiAccess();

        // 画面セットアップ
        yield return RsUtil.StartCoroutineSafe(this, SetView());

        // アニメーション
        if (buttonTouch)
        {
            UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);
        }

        // 1回目以降、一部オブジェクトは非表示
        if (!isFirst)
        {
            // From the second visit on these objects stay hidden; SetViewCoroutine clears isFirst
            // after the first tap.
            foreach (GameObject go in hideNoFirstObjectList)
            {
                go.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds the first request batch. It reads info.category, so info has to be filled before the
    /// requests are built.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
    {
        List<APIRequestBase> _requestList = new List<APIRequestBase>();

        // ニュースの取得
        {
            APIRequestUserMarquee request = new APIRequestUserMarquee();
            request.SetCategory(info.category);

            _requestList.Add(request);
        }

        // ガチャの状態取得
        {
            APIRequestGachaStatus request = new APIRequestGachaStatus();
            request.gachaThemeId = gachaThemeId;

            _requestList.Add(request);
        }

        // タイプショットガチャ状態
        {
            APIRequestGachaTypeShot request = new APIRequestGachaTypeShot();
            request.gachaThemeId = gachaThemeId;
            _requestList.Add(request);
        }

        // ガチャ景品情報
        {
            APIRequestGachaDischargeCatalog request = new APIRequestGachaDischargeCatalog();
            request.gachaThemeId = gachaThemeId;

            _requestList.Add(request);
        }

        // DBの定数
        {
            APIRequestDatabaseUnityConstList request = new APIRequestDatabaseUnityConstList();
            request.unityKeyList = new List<string>();
            request.unityKeyList.Add("gachaTypeShotSetList");
            request.unityKeyList.Add("gachaTypeShotSelectRarities");

            _requestList.Add(request);
        }

        // 残り時間がある場合はAPIサーバー時間取得
        if (stateTimer != null)
        {
            // The server time is requested only when a countdown timer exists.
            _requestList.Add(new APIRequestSystemGetTime());
        }

        return _requestList;
    }

    /// <summary>
    /// Rebuilds the whole view. With _anim false, as called from AfterResult, the intro animation
    /// and canvas fade are skipped, but the common coroutine still runs.
    /// </summary>
    protected override IEnumerator SetView(bool _anim = true)
    {
        TopObject.SetActive(true);

        toggleSelectButton.SetIndexValue(selectIndex);
        // Logo frames count from 0 and card frames from 1: for Gale (3) the logo shows index 2 and
        // the card shows index 3.
        toggleLogo.SetIndexValue((int)info.type - 1);
        toggleCard.SetIndexValue((int)info.type);

        SetViewCristal();

        isShowDialog = true;

        SetTimer();
        // Timer labels start at index 2; SetToggleTimer lowers this to 0 when the current type is
        // last in the set list or missing from it.
        SetToggleTimer(2, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

        SetSelectCardIds();
        // The rarity buckets are rebuilt first; the grids are then filled by a coroutine that
        // spans frames.
        RsUtil.StartCoroutineSafe(this, CreateSelectCardIds());

        // Through the override below, this also refreshes the special button.
        SetCommonGachaBtn(multiCount);

        // アニメーション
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

        // 共通処理
        RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));

        yield break;
    }

    /// <summary>
    /// Refreshes the special draw button from the played flag and from the theme's red and blue
    /// crystal price entries.
    /// </summary>
    void SetSpecialButton()
    {
        isSpecial = !masterDataManager.Instance.GachaTypeShot.isPlayed;

        int specialButton_index = 0;

        // ピックアップガチャの金額
        GachaThemePriceTypeData gtpdCrystal = masterDataManager.Instance.GetGachaThemePriceTypeData(
            gachaThemeId,
            GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);

        GachaThemePriceTypeData gtpdFreeCrystal = masterDataManager.Instance.GetGachaThemePriceTypeData(
            gachaThemeId,
            GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL);

        //ピックアップが有効かどうかのフラグ
        bool isPickupRed = (gtpdCrystal != null) && (gtpdCrystal.DeleteFlg == 0);
        bool isPickupBlue = false;

        // The red price counts only when its entry exists and DeleteFlg is 0; otherwise crystalNum
        // is set to -1.
        crystalNum = isPickupRed ? gtpdCrystal.Price : -1;

        crystalFreeNum = isPickupBlue ? gtpdFreeCrystal.Price : -1;

        // With isPickupBlue false, the index is 0 while the special draw is available and 2 once
        // it has been played, and the red-only flag is set.
        if (isPickupBlue) specialButton_index++;
        else isSpecial_RedCrystalOnly = !isPickupBlue;
        // スペシャルガチャボタンインデックス + 2
        if (!isSpecial) specialButton_index += 2;

        string _red = "-", _blue = "-";
        // The labels show "-" unless the special draw is available; otherwise they show price
        // times multiCount, for example 300 and 10 giving 3000.
        if (isSpecial)
        {
            _red = NumberDisp.Instance.ConvNum(crystalNum * multiCount);
            _blue = NumberDisp.Instance.ConvNum(crystalFreeNum * multiCount);
        }

        labelSpecialButton_Red.text = labelSpecialButton_RedOnly.text = _red;
        labelSpecialButton_Blue.text = _blue;

        toggleSpecialButton.SetIndexValue(specialButton_index);

        colliderSpecialButton.enabled = isSpecial;
    }

    /// <summary>
    /// Finds the current type's position in the set list. If another type follows it, both limit
    /// labels get that next type's timer message.
    /// </summary>
    protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
    {
        APIResponseGachaTypeShotSetList setList = masterDataManager.Instance.GachaTypeShotSetList;

        if (setList != null)
        {
            int nowId = 0;
            // If categorySubId is not in the list, the loop ends with nowId equal to Count, so
            // nxtId is past the end and the first branch is taken.
            for (;nowId < setList.setList.Count; nowId++)
            {
                if (this.categorySubId == setList.setList[nowId])
                {
                    break;
                }
            }

            int nxtId = nowId + 1;

            if (nxtId >= setList.setList.Count)
            {
                startIndex = 0;
            }
            else
            {
                // Example: set list [2, 4, 1, 3] with categorySubId 4 gives nowId 1, and the next
                // entry is 1, so key index 0, the fighter timer message.
                nxtId = setList.setList[nxtId];

                string[] arr = {
                    "GACHA_TYPESHOT_FIGHTER_TIMER",
                    "GACHA_TYPESHOT_MAGICIAN_TIMER",
                    "GACHA_TYPESHOT_GALE_TIMER",
                    "GACHA_TYPESHOT_MECHANIC_TIMER"
                };

                UILabel label;
                string timerText = masterDataManager.Instance.MessageForKey(arr[nxtId - 1]);

                label = labelLimitTimer_Day;
                labelLimitTimer_Time.text = timerText;
                label.text = timerText;
            }
        }

        // labelTimers needs an entry at startIndex (0 or 2 here); the base method then runs with
        // that label attached to the timer.
        stateTimer.labelRemainTime = labelTimers[startIndex];

        LogHelper.Log(" ################### SetToggleTimer startIndex : " + startIndex);

        base.SetToggleTimer(startIndex, viewType);
    }

    /// <summary>
    /// Makes one bucket per configured rarity, then puts each catalog card reward into the bucket
    /// for its card's rarity.
    /// </summary>
    void SetSelectCardIds()
    {
        APIReqponseGachaTypeShotSelectRarities selectRarities = masterDataManager.Instance.GachaTypeShotSelectRarities;

        if (selectRarities == null)
        {
            // Without the rarity constants the previous buckets are kept unchanged, because this
            // return comes before Clear.
            return;
        }

        selectCardList.Clear();

        foreach (int rare in selectRarities.selectRarities)
        {
            UIScreenGachaTypeShot.SelectRarity _select = new UIScreenGachaTypeShot.SelectRarity();
            _select.rare = rare;
            selectCardList.Add(_select);
        }

        uGachaDischargeCatalog catalog = masterDataManager.Instance.GachaDischargeCatalog;

        if (catalog == null)
        {
            // Without a catalog the new buckets stay empty, so the grids end up with no cards.
            return;
        }

        foreach (int extendRewardId in catalog.extendRewardIds)
        {
            ExtendRewardData extendReward = UISupporter.GetExtendRewardGachaData(extendRewardId);
            if (extendReward == null)
            {
                LogHelper.LogError("illigal no rewardId at extend_reward_m : " + extendRewardId);
                continue;
            }

            // Only card rewards are listed; for them AssetValue holds the card id.
            if (extendReward.AssetCategoryId != masterDataManager.eAssetCategory.CARD)
            {
                continue;
            }


            int cardId = extendReward.AssetValue;
            // card
            CardData cardData = masterDataManager.Instance.GetCardData(cardId);
            if (cardData == null)
            {
                LogHelper.LogError("illigal no cardId at card_m : " + cardId);
                continue;
            }


            if (cardData.KiraFlg)
            {
                continue;
            }

            // A card whose rarity has no bucket is dropped, and a card already in its bucket is
            // not added twice.
            UIScreenGachaTypeShot.SelectRarity _select = selectCardList.Find(x => x.rare == (int)cardData.Rare);
            if (_select != null && !_select.cardIds.Contains(cardId))
            {
                _select.cardIds.Add(cardId);
            }
        }
    }

    /// <summary>
    /// Clears and refills the grids. Bucket i goes to grids[i] with scrollViews[i], so both arrays
    /// need at least as many entries as selectCardList.
    /// </summary>
    IEnumerator CreateSelectCardIds()
    {

        for (int i = 0; i < grids.Length; i++)
        {
            // 一度お掃除
            foreach (Transform g in grids[i].gameObject.transform)
            {
                GameObject.Destroy(g.gameObject);
            }
        }

        // Unity's Destroy takes effect at the end of the frame, so waiting one frame keeps the old
        // children out of the new layout.
        yield return null;

        for (int i = 0; i < selectCardList.Count; i++)
        {
            List<int> cardIds = selectCardList[i].cardIds;

            foreach (int cardId in cardIds)
            {
                // Each entry is a copy of the cardBase template, made active after cloning.
                GameObject clone = NGUITools.AddChild(grids[i].gameObject, cardBase.gameObject);
                clone.SetActive(true);
                UIPartsGachaTypeShotCard card = clone.GetComponent<UIPartsGachaTypeShotCard>();
                card.SetCard(cardId, scrollViews[i]);
            }
        }

        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].repositionNow = true;
        }
    }

    bool isClickTouch = false;
    /// <summary>
    /// Tap handler for the first-visit prompt: it sets the flag that SetViewCoroutine polls and
    /// hides the button.
    /// </summary>
    void OnClickTouch()
    {
        isClickTouch = true;

        if (buttonTouch)
        {
            UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);
        }
    }

    /// <summary>
    /// Runs after each SetView. It waits for the intro animation, then on the first visit for a tap
    /// and the schedule animation, then for an optional review dialog. Clearing isShowDialog at the
    /// end lets CoroutineExecEnd continue.
    /// </summary>
    protected override IEnumerator SetViewCoroutine(bool _anim = true)
    {
        // 演出が終わるまでタッチ禁止
        if (_anim && AnimController)
        {
            bool wait = true;
            // Assigning the callback replaces any earlier one; the loop ends once the animation
            // reports completion.
            AnimController.Callback = delegate ()
            {
                wait = false;
            };

            while (wait)
            {
                yield return null;
            }
        }

        // 初回のみタッチを促す
        if (isFirst)
        {
            isClickTouch = false;

            // TAPボタンのみ表示しておく
            if (buttonTouch)
            {
                UISupporter.SetEnableButtonTweenShowHide(buttonTouch, true);
            }

            while (!isClickTouch)
            {
                yield return null;
            }

            // タッチしたらTAPが消えてアニメーション再生
            RsSingleton<UISupporter>.Instance.StartAutoPlay();


            if (AnimControllerSchedule)
            {
                // 動画再生
                AnimControllerSchedule.AnimationSequence();
                // 動画再生終了時間待ち
                yield return new WaitForSeconds(AnimControllerSchedule.Time);
            }

            RsSingleton<UISupporter>.Instance.FinishAutoPlay();
            // Later SetView runs skip the tap prompt.
            isFirst = false;
        }

        // 高難易度ガチャ挑戦時レビューダイアログ
        if (isShowDialogReview && masterDataManager.Instance.IS_AU == false)
        {
            bool barrier = false;
            if (masterDataManager.Instance.DataBaseUnityConst != null)
            {
                uDataBaseUnityConstData data = null;
                data = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
                if (data != null)
                {
                    string strId = data.unityValue;

                    // If the constant table or entry is missing, barrier stays false and the
                    // dialog is shown.
                    if (!strId.Equals("0"))
                    {
                        barrier = true;
                    }
                }
            }
            if (barrier == false)
            {

                bool wait = true;

                System.Action<int> buttonCallback = delegate (int action)
                {
                    // Any button ends the wait and clears the flag, so the dialog is not shown
                    // again.
                    wait = isShowDialogReview = false;
                };

                UIDialogReview dialog = RsGUIManager.ReqDialog<UIDialogReview>("Gacha/UIDialogReview", true, buttonCallback);
                if (dialog == null)
                {
                    wait = isShowDialogReview = false;
                }
                else
                {
                    dialog.msg.text = masterDataManager.Instance.MessageForKey("DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE");

                    while (wait)
                    {
                        yield return null;
                    }

                    // isFirstSSR is saved only after a dialog that was actually shown closes, not
                    // when the dialog could not be created.
                    RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
                    RsSingleton<SaveDataManager>.Instance.Save();
                }
            }

        }

        isShowDialog = false;
        yield break;
    }

    /// <summary>
    /// After a draw result: refresh the special button, make the panel fully opaque, and rebuild
    /// the view without animation.
    /// </summary>
    protected override IEnumerator AfterResult()
    {
        SetSpecialButton();

        panel.alpha = 1;

        RsUtil.StartCoroutineSafe(this, SetView(false));

        yield break;
    }

    /// <summary>
    /// Normal draw: a count of 1 is a single draw and any other count is multi. The dialog's close
    /// delegate, or a failed dialog request, releases the button lock and refreshes the crystal
    /// display.
    /// </summary>
    protected override void OnClick(int count)
    {
        // 2重呼び出し防止
        if (IsCalledButton())
        {
            return;
        }

        // Restores the type's scene id, which OnClick_DoSpecial overwrites with 20.
        sceneId = info.sceneId;

        UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate (int _nouse)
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
            dialog.gachaThemeId = this.m_gachaThemeId;
            dialog.m_IsMulti = (count == 1) ? false : true;
            dialog.callback = DoGacha;
            dialog.closeCallback = CloseDialogGacha;
        }

        this.showDialog = dialog;
        isShowDialog = true;
        isTypeShot = 0;
    }

    // スペシャルガチャ実行
    public void OnClick_DoSpecial()
    {
        if (!isSpecial)
        {
            // 念の為
            return;
        }

        // 2重呼び出し防止
        if (IsCalledButton())
        {
            return;
        }

        sceneId = 20;

        UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate (int _nouse)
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
            dialog.gachaThemeId = this.m_gachaThemeId;
            dialog.m_IsMulti = true;
            dialog.callback = DoGacha;
            dialog.closeCallback = CloseDialogGacha;
            dialog.isRedCrystalOnly = isSpecial_RedCrystalOnly;

            dialog.NoteText = masterDataManager.Instance.MessageForKey("GACHA_TYPESHOT_SPECIAL_DIALOG_MESSAGE");
            

        }

        this.showDialog = dialog;
        isShowDialog = true;
        isTypeShot = 1;
        // Only the special path records playGachaThemeId here.
        this.playGachaThemeId = this.gachaThemeId;

        return;
    }


    /// <summary>
    /// The play request, followed by refreshes of cards, items, user status and type draw state.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
    {
        List<APIRequestBase> _apiList = new List<APIRequestBase>();

        // 実行
        {
            APIRequestGachaPlay request = new APIRequestGachaPlay();
            request.gachaThemeId = m_gachaThemeId;
            // priceType is 2 for both normal and special draws; isTypeShot is what tells them
            // apart.
            request.priceType = 2;
            request.assetValue = _assetValue;
            request.playCount = _playCount;
            request.isTypeShot = isTypeShot;

            _apiList.Add(request);
        }

        _apiList.Add(new APIRequestCardList());
        _apiList.Add(new APIRequestItemList());
        _apiList.Add(new APIRequestUserStatus());

        //タイプショット
        {
            APIRequestGachaTypeShot request = new APIRequestGachaTypeShot();
            request.gachaThemeId = gachaThemeId;

            _apiList.Add(request);
        }

        //SSR排出時のレビュー依頼ダイアログが可能ならレスポンスを要求 *この時DBのネットワークキューが空になるように気を付ける！
        if (masterDataManager.Instance.IS_AU == false)
        {
            APIRequestDatabaseUnityConst request = new APIRequestDatabaseUnityConst();
            request.unityKey = "gachaSsrReviewBarrierAndroid";
            _apiList.Add(request);
        }

        return _apiList;
    }

    void OnClick_News()
    {
        OpenDialogDetail("新規追加武具", "TypeShotGachaDetail", gachaThemeId);
    }

    /// <summary>
    /// Both select buttons behave the same: the animation for the current index plays, then the
    /// index flips between 0 and 1.
    /// </summary>
    void OnClick_SelectSSR()
    {
        animTransControllers[selectIndex].AnimationSequence();
        selectIndex = (selectIndex == 0) ? 1 : 0;
        toggleSelectButton.SetIndexValue(selectIndex);
    }

    void OnClick_SelectSR()
    {
        animTransControllers[selectIndex].AnimationSequence();
        selectIndex = (selectIndex == 0) ? 1 : 0;
        toggleSelectButton.SetIndexValue(selectIndex);
    }

    /// <summary>
    /// Opens the schedule dialog. The button lock is released when the dialog closes, or at once if
    /// it could not be created.
    /// </summary>
    void OnClick_Schedule()
    {
        if(IsCalledButton())
        {
            return;
        }

        UIDialogGachaTypeShotSchedule scheduleDialog = RsGUIManager.ReqDialog<UIDialogGachaTypeShotSchedule>("Gacha/UIDialogGachaTypeShotSchedule");
        if(scheduleDialog == null)
        {
            button_called = false;
        }
        else
        { 
            scheduleDialog.Boot(delegate () {
                button_called = false;
            }, UIDialogGachaTypeShotSchedule.TOUCH_TYPE.NORMAL);
        }
    }



    /// <summary>
    /// Runs when the current type period ends: waits until no dialog is open, tells the player
    /// which type comes next, and returns to the gacha top screen on OK.
    /// </summary>
    protected override IEnumerator CoroutineExecEnd()
    {
        isExecEnd = true;

        while (isShowDialog)
        {
            yield return null;
        }

        APIResponseGachaTypeShotSetList gachaSetList = masterDataManager.Instance.GachaTypeShotSetList;

        // エラー表示
        if (gachaSetList == null)
        {
            // Without the set list, a timeout message carrying the theme name is shown instead.
            string strName = this.gachaTheme.name;

            UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", () =>
            {
                isExecEnd = false;

                RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop");
            },null, strName);
            yield break;
        }

        string message = string.Empty;

        int nowId = 0;
        for (; nowId < gachaSetList.setList.Count; nowId++)
        {
            if (this.categorySubId == gachaSetList.setList[nowId])
            {
                break;
            }
        }

        int nxtId = nowId + 1;

        // If the current type is last in the rotation or not found, the general timeout message is
        // used.
        if (nxtId >= gachaSetList.setList.Count)
        {
            message = masterDataManager.Instance.MessageForKey("GACHA_TYPESHOT_EXEC_TIMEOUT");
        }
        else
        {
            // Example: set list [1, 2, 3, 4] with categorySubId 2 gives nowId 1, so strF is the
            // magician name and strT the gale name, both placed into the next-type template.
            nowId = gachaSetList.setList[nowId];
            nxtId = gachaSetList.setList[nxtId];

            string[] arr =
            {
                    "GACHA_TYPESHOT_FIGHTER",
                    "GACHA_TYPESHOT_MAGICIAN",
                    "GACHA_TYPESHOT_GALE",
                    "GACHA_TYPESHOT_MECHANIC"
                };

            string strF = masterDataManager.Instance.MessageForKey(arr[nowId - 1]);
            string strT = masterDataManager.Instance.MessageForKey(arr[nxtId - 1]);
            string strTmp = masterDataManager.Instance.MessageForKey("GACHA_TYPESHOT_NEXT");

            message = string.Format(strTmp, strF, strT);
        }

        UISupporter.ReqDialogMsg(new DialogMessageDataBase()
        {
            OkButton = "OK",
            CancelButton = "0",
            Message = message
        }, () =>
        {
            isExecEnd = false;

            RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop");
        }, null);
    }

    /// <summary>
    /// Every draw button refresh also refreshes the special button.
    /// </summary>
    protected override void SetCommonGachaBtn(int multiCount)
    {
        LogHelper.Log(" ########################## SetCommonGachaBtn multiCount : " + multiCount);
        base.SetCommonGachaBtn(multiCount);

        SetSpecialButton();
    }
}
