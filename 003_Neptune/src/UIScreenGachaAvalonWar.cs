/*
 * Runs a box-style gacha screen that is paid for with one item, whose held count comes from the
 * user's item list. Init sets the scene and theme and waits for the initial API access. SetView
 * then reads the cached box and constant responses into loopNum and remainNum, refreshes the held
 * count, the price and multi-pull buttons, the box-switch button and the current box slots.
 * SetViewCoroutine requests a box change when every item in the box has been drawn. Pulls go
 * through a confirm dialog that calls DoGacha. A manual box switch goes through
 * ApiAccess_ChangeBox to ChangeBox, which refills the next-box slots, waits for the box animation
 * and only then clears button_called.
 */
using Att.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIScreenGachaAvalonWar : UIScreenGachaBase
{
    /// <summary>
    /// SetToggleTimer hands this label to stateTimer as its remaining-days label after the base
    /// timer setup.
    /// </summary>
    [SerializeField]
    private UILabel labelTimer_Day;
    [SerializeField]
    private UILabel labelStoneNum;

    [SerializeField]
    private UICompositeToggle toggleGachaButton;
    [SerializeField]
    private UILabel labelGachaOneNum;
    [SerializeField]
    private UILabel labelGachaOneNumSingle;
    [SerializeField]
    private UILabel labelGachaOneNumGray;
    [SerializeField]
    private TextMeshPro multiButtonGachaCount;
    [SerializeField]
    private UILabel labelGachaMultiNum;

    /// <summary>
    /// SetView moves this widget back to y 0 at full alpha, and moves widgetNextBox to y 780 at
    /// zero alpha, each time the view is rebuilt.
    /// </summary>
    [SerializeField]
    private UIWidget widgetBox;
    [SerializeField]
    private UICompositeToggle toggleBoxNo;
    [SerializeField]
    private UISprite spriteBoxNo;
    [SerializeField]
    private UITable tableCurrentBox;
    /// <summary>
    /// SetBox fills one slot per item in the current box and hides every slot past the item count.
    /// </summary>
    [SerializeField]
    private UIPartsGachaAvalonWar[] currentBoxItems;

    [SerializeField]
    private UIWidget widgetNextBox;
    [SerializeField]
    private UICompositeToggle toggleNextBoxNo;
    [SerializeField]
    private UISprite spriteNextBoxNo;
    [SerializeField]
    private UITable tableNextBox;
    [SerializeField]
    private UIPartsGachaAvalonWar[] nextBoxItems;

    /// <summary>
    /// SetChangeBox shows this switch-box control only while some pickup item is drawn and the box
    /// is not complete, so the field must be assigned.
    /// </summary>
    [SerializeField]
    private GameObject nextBox;
    /// <summary>
    /// ChangeBox plays this sequence and waits until its Callback fires before it releases the
    /// buttons.
    /// </summary>
    [SerializeField]
    private AnimationTransformController AnimControllerBox;

    // 憑依石の持ち数
    private int haveStoneNum;
    /// <summary>
    /// Price of one pull in the stone item, taken from the ITEM price data in SetCommonGachaBtn. It
    /// stays 0 until that price is found, and while it is 0 the computed multi count is 0.
    /// </summary>
    private int m_StoneNum;
    // ボックス数
    private int loopNum;
    // ガチャ回数制限
    private int remainNum;
    /// <summary>
    /// Copy of the box's current item list, rebuilt on each SetBox call.
    /// </summary>
    private List<APIResponseGachaBoxItem> gachaBoxItems;

    // 憑依石のID
    private const int itemId = 122;


    /// <summary>
    /// SetView reads its box and constant values from masterDataManager, so it runs only after
    /// ApiAccess has completed.
    /// </summary>
    protected override IEnumerator Init()
    {
        sceneId = (int)GuiData.SCENE_ID._Gacha_AvalonWar;
        gachaThemeId = MainGachaTheme.gachaThemeId;
        SetInitScreen(SoundManager.BGM_ID._BGM025);

        yield return ApiAccess();

        yield return RsUtil.StartCoroutineSafe(this, SetView(true));
    }

    /// <summary>
    /// Builds three requests: a marquee for this category, the box state for the given theme, and
    /// the "gachaBoxLoopNum" constant that SetView parses into loopNum.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_Init(int _gachaThemeId)
    {
        List<APIRequestBase> reqList = new List<APIRequestBase>();

        // 広告換装の取得
        APIRequestUserMarquee reqMarquee = new APIRequestUserMarquee();
        reqMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_AVALON_WAR);
        reqList.Add(reqMarquee);

        // ボックス情報
        APIRequestGachaBox reqGachaBox = new APIRequestGachaBox();
        reqGachaBox.gachaThemeId = _gachaThemeId;
        reqList.Add(reqGachaBox);

        // ボックス数
        APIRequestDatabaseUnityConst reqUnityConst = new APIRequestDatabaseUnityConst();
        reqUnityConst.unityKey = "gachaBoxLoopNum";
        reqList.Add(reqUnityConst);

        return reqList;
    }

    /// <summary>
    /// Lays out the screen synchronously and starts SetBox and SetViewCoroutine without waiting, so
    /// the coroutine ends in the same frame.
    /// </summary>
    protected override IEnumerator SetView(bool _anim = true)
    {
        TopObject.SetActive(true);

        // Animation
        if (widgetBox)
        {
            widgetBox.transform.SetLocalY(0.0f);
            widgetBox.alpha = 1.0f;
        }
        if (widgetNextBox)
        {
            widgetNextBox.transform.SetLocalY(780.0f);
            widgetNextBox.alpha = 0.0f;
        }

        // ボックス数設定
        var constData = masterDataManager.Instance.DataBaseUnityConst;
        if (constData != null && constData.gachaBoxLoopNum != null)
        {
            var data = constData.gachaBoxLoopNum;
            // int.Parse throws on a non-numeric value. If the constant is absent, loopNum keeps
            // its previous value, which is 0 at first, so every boxNum < loopNum check is false.
            loopNum = int.Parse(data.unityValue);
        }

        // ガチャ回数制限取得
        var apiResponseGachaBox = masterDataManager.Instance.GachaBox;
        if (apiResponseGachaBox != null)
        {
            // Without a box response, remainNum keeps its last value.
            remainNum = apiResponseGachaBox.remainNum;
        }

        // 憑依石数の設定
        SetViewStone();

        isShowDialog = true;
        SetTimer();
        SetToggleTimer(1);
        // SetCommonGachaBtn recomputes this.multiCount from the price, remainNum and haveStoneNum,
        // and it does not use the value passed here.
        SetCommonGachaBtn(multiCount);
        SetChangeBox();
        RsUtil.StartCoroutineSafe(this, SetBox(currentBoxItems, tableCurrentBox, toggleBoxNo, spriteBoxNo));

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
        RsUtil.StartCoroutineSafe(this, SetViewCoroutine());
        yield break;
    }

    /// <summary>
    /// After the base view coroutine, it checks whether the box is fully drawn. If so, it shows an
    /// OK dialog, polls each frame until the dialog closes, and then waits on the box-change
    /// request.
    /// </summary>
    protected override IEnumerator SetViewCoroutine(bool _anim = true)
    {
        yield return RsUtil.StartCoroutineSafe(this, base.SetViewCoroutine(_anim));
        isShowDialog = true;

        if (IsCompletedBox())
        {
            bool wait = true;
            string message = masterDataManager.Instance.MessageForKey("GACHA_AVALON_WAR_COMPLETED_MESSAGE");
            UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK,
                delegate(int x) {
                    wait = false;
                });
            while (wait)
            {
                yield return null;
            }
            // Yielding the returned Coroutine waits for the API access only. ChangeBox is started
            // from the success callback and runs on its own.
            yield return ApiAccess_ChangeBox();
        }

        isShowDialog = false;
        yield break;
    }

    /** 憑依石設定 */
    private void SetViewStone()
    {
        // A missing item record counts as 0 held, and itemLife is read as the held count.
        uUserItemListData userItem = masterDataManager.Instance.GetUserItem(itemId);
        haveStoneNum = (userItem == null) ? 0 : userItem.itemLife;
        ItemData itemData = masterDataManager.Instance.GetItemData(itemId);

        if (labelStoneNum != null)
        {
            // The "#,0" format adds group separators, so for example 12345 is shown as "12,345".
            labelStoneNum.text = string.Format("{0:#,0}", haveStoneNum);
        }
    }

    /** 残り時間計算 */
    protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
    {
        base.SetToggleTimer(startIndex);
        stateTimer.labelRemainDays = labelTimer_Day;
    }

    /// <summary>
    /// The pull count is this.multiCount from SetCommonGachaBtn, which can be anywhere from 1 to 10
    /// rather than a fixed 10.
    /// </summary>
    public virtual void OnClick_DoTen()
    {
        playGachaThemeId = gachaThemeId;
        OnClick(multiCount);
    }

    protected override void OnClick(int count)
    {
        if (IsCalledButton())
        {
            return;
        }

        UIDialog dialog = null;
        // Affordability check on the total cost. With a price of 5 and a count of 4, the cost is
        // 20: holding 23 opens the confirm dialog, while holding 19 shows the shortage message.
        if (m_StoneNum * count <= haveStoneNum)
        {
            UIDialogMonsterSubjugationGachaConfirm dialogLogin = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm>("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm", true, delegate(int x)
            {
                button_called = false;
                SetViewStone();
            }, null);
            // If the dialog could not be created, the button lock is released and the count is
            // refreshed here, just as the dialog's close callback would do.
            if (dialogLogin == null)
            {
                button_called = false;
                SetViewStone();
            }
            else
            {
                dialogLogin.gachaThemeId = gachaThemeId;
                dialogLogin.itemId = itemId;
                dialogLogin.multiCount = count;
                dialogLogin.notice = "憑依石が足りません";
                dialogLogin.innerText = "憑依石所持数";
                // The dialog calls DoGacha to perform the pull. CloseDialogGacha runs when the
                // dialog closes.
                dialogLogin.callback = new Action<int, int>(DoGacha);
                dialogLogin.SetIcon(false);
                dialogLogin.closeCallback = new Action(CloseDialogGacha);
                RsUtil.StartCoroutineSafe(this, dialogLogin.SetView());
            }
            dialog = dialogLogin;
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "憑依石が足りません");
            button_called = false;
        }

        // dialog stays null in the shortage branch and when ReqDialog returned null, so showDialog
        // is set only for a real confirm dialog.
        if (dialog != null)
        {
            this.showDialog = dialog;
            isShowDialog = true;
        }
    }

    /// <summary>
    /// Pays with the ITEM price type, always sending assetValue 0 and ignoring _assetValue. It also
    /// refetches cards, items, user status and the box state, so the redraw after the pull sees the
    /// drawn items.
    /// </summary>
    protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
    {
        List<APIRequestBase> reqList = new List<APIRequestBase>();

        APIRequestGachaPlay reqGachaPlay = new APIRequestGachaPlay();
        reqGachaPlay.gachaThemeId = gachaThemeId;
        reqGachaPlay.priceType = (int)GachaThemePriceTypeData.ASSET_VALUE.ITEM;
        reqGachaPlay.assetValue = 0;
        reqGachaPlay.playCount = _playCount;
        reqList.Add(reqGachaPlay);

        reqList.Add(new APIRequestCardList());
        reqList.Add(new APIRequestItemList());
        reqList.Add(new APIRequestUserStatus());

        // ボックス情報
        APIRequestGachaBox reqGachaBox = new APIRequestGachaBox();
        reqGachaBox.gachaThemeId = gachaThemeId;
        reqList.Add(reqGachaBox);

        SetRequestSsrReview(reqList);

        return reqList;
    }

    /// <summary>
    /// Registers ShowResult as the completion action, then feeds the hit cards from the cached
    /// GachaPlay response into the raid-style playback.
    /// </summary>
    protected override IEnumerator StartGachaCoroutine()
    {
        LogHelper.Log(" ############################## PlayGacha start ");

        RsSingleton<UISupporter>.Instance.PlayGacha_Raid(sceneId, gameObject, new Action(ShowResult));

        LogHelper.Log(" ####################### GachaPlay : " + masterDataManager.Instance.GachaPlay);
        yield return RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.SetPlayGacha_Raid(masterDataManager.Instance.GachaPlay.hitCard));
    }

    /// <summary>
    /// Steps run in a fixed order: return to the animation, rare result, SSR review check, orb or
    /// avatar effect, first sparkle. The card images are cleared only after all of these, just
    /// before AfterResult.
    /// </summary>
    protected override IEnumerator ShowResultCoroutine()
    {
        // ガチャアニメーションに戻す
        yield return RsUtil.StartCoroutineSafe(this, BackToAnimation(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA));

        // 抽選結果
        yield return RsUtil.StartCoroutineSafe(this, ShowGachaRareResult());
        CheckSsrReview();
        // 虹玉ゲット演出
        yield return RsUtil.StartCoroutineSafe(this, ShowRainbowOrbOrGetAvatar());
        yield return RsUtil.StartCoroutineSafe(this, ShowFirstKira());

        masterDataManager.AnimationGachaData.ClearOutCardImages();

        yield return RsUtil.StartCoroutineSafe(this, AfterResult());
    }

#region Callback
    // 詳細ボタン押下
    protected override void OnClick_News()
    {
        OpenDialogDetail("詳細", "AvalonWarGachaDetail", gachaThemeId);
    }

    // ボックス切替ダイアログを表示
    private void OnClick_ChangeBox()
    {
        // The button lock taken by IsCalledButton is released on each early exit and on cancel.
        // After OK it stays held until ChangeBox finishes or the request fails.
        if(IsCalledButton())
        {
            return;
        }

        var apiResponseGachaBox = masterDataManager.Instance.GachaBox;
        if(apiResponseGachaBox == null)
        {
            button_called = false;
            return;
        }

        string message = string.Empty;
        // ボックス数を超えていない場合はフレーバーテキストを表示
        if(apiResponseGachaBox.boxNum < loopNum)
        {
            string format = masterDataManager.Instance.MessageForKey("GACHA_AVALON_WAR_CHANGE_CONFIRM_MESSAGE_0");
            message = string.Format(format, apiResponseGachaBox.boxNum);
        }
        else
        {
            message = masterDataManager.Instance.MessageForKey("GACHA_AVALON_WAR_CHANGE_CONFIRM_MESSAGE_1");
        }

        UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.YesNo, delegate(int x)
        {
            if(x == RsCommandValue.OK)
            {
                // Only OK triggers the change request. Any other result releases the button.
                ApiAccess_ChangeBox();
            }
            else
            {
                button_called = false;
            }
        });
        dialog.SetButtons("OK", "キャンセル");
    }
#endregion  

    protected override void SetCommonGachaBtn(int multiCount)
    {
        if(toggleGachaButton == null)
        {
            return;
        }

        // Looks up the price by m_gachaThemeId. If no ITEM price exists, m_StoneNum keeps its
        // earlier value.
        GachaThemePriceTypeData gachaPriceTypeData = masterDataManager.Instance.GetGachaThemePriceTypeData(m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.ITEM);
        if (gachaPriceTypeData != null)
        {
            m_StoneNum = gachaPriceTypeData.Price;
        }

        string unitPriceString = NumberDisp.Instance.ConvNum(m_StoneNum);
        if(labelGachaOneNum != null)
        {
            labelGachaOneNum.text = unitPriceString;
        }
        if(labelGachaOneNumSingle != null)
        {
            labelGachaOneNumSingle.text = unitPriceString;
        }
        if(labelGachaOneNumGray != null)
        {
            labelGachaOneNumGray.text = unitPriceString;
        }

        // 連ガチャ可能判定
        int multi = 0 < m_StoneNum && 0 < remainNum ? Math.Min(Math.Min(10, remainNum), haveStoneNum / m_StoneNum) : 0;
        this.multiCount = Math.Max(1, multi);
        // The toggle index is the multi count clamped to 2, so 0 means no pull is affordable, 1
        // means exactly one, and 2 means several.
        toggleGachaButton.SetIndexValue(Math.Min(2, multi));

        LogHelper.Log(" ############################ remainNum : " + remainNum + " , " + multi + " , " + this.multiCount);

        // The multi-pull labels are written only when more than one pull is possible, so otherwise
        // they keep their previous text.
        if(1 < this.multiCount)
        {
            if(multiButtonGachaCount != null)
            {
                multiButtonGachaCount.text = string.Format("{0}連ガチャ", this.multiCount);
            }
            if(labelGachaMultiNum != null)
            {
                labelGachaMultiNum.text = NumberDisp.Instance.ConvNum(this.multiCount * m_StoneNum);
            }
        }
    }

    /** ボックス情報の取得／設定 */
    private IEnumerator SetBox(UIPartsGachaAvalonWar[] boxItems, UITable tableBox, UICompositeToggle toggle, UISprite sprite)
    {
        var apiResponseGachaBox = masterDataManager.Instance.GachaBox;
        if(apiResponseGachaBox == null)
        {
            yield break;
        }

        // ボックス番号の表示
        if(sprite != null)
        {
            // A box number below loopNum selects a numbered sprite and toggle index 0; otherwise
            // index 1 is used. The toggle is only touched when a sprite is given.
            int boxNum = apiResponseGachaBox.boxNum;
            int index = 1;
            if(boxNum < loopNum)
            {
                sprite.spriteName = string.Format("Gacha_AvalonWar01_Word_Box_{0}", boxNum);
                index = 0;
            }
            toggle.SetIndexValue(index);
        }

        // ボックス内容
        gachaBoxItems = new List<APIResponseGachaBoxItem>(apiResponseGachaBox.now);

        // Items beyond the slot count are not shown, and slots beyond the item count are
        // deactivated.
        for (int i = 0; i < boxItems.Length; i++)
        {
            bool active = false;
            if (i < gachaBoxItems.Count)
            {
                var gachaBoxItem = gachaBoxItems[i];
                RsUtil.StartCoroutineSafe(this, boxItems[i].SetItem(gachaBoxItem));
                active = true;
            }

            boxItems[i].gameObject.SetActive(active);
        }

        if(tableBox != null)
        {
            // Repositioning is requested after the active states change, so the table closes the
            // gaps left by hidden slots.
            tableBox.repositionNow = true;
        }
    }

    /** 全て引き終わっているかどうか 1 枚も引き終わったことがない場合は false */
    private bool IsCompletedBox()
    {
        var apiResponseGachaBox = masterDataManager.Instance.GachaBox;
        if(apiResponseGachaBox == null)
        {
            return false;
        }

        foreach(var gachaBoxItem in apiResponseGachaBox.now)
        {
            if(gachaBoxItem.isEmpty == false)
            {
                return false;
            }
        }
        return apiResponseGachaBox.now.Count > 0;
    }

    /** ボックス切替ボタンの表示を設定 */
    private void SetChangeBox()
    {
        var apiResponseGachaBox = masterDataManager.Instance.GachaBox;
        if(apiResponseGachaBox == null)
        {
            return;
        }

        bool isActive = false;
        foreach(var gataBoxItem in apiResponseGachaBox.now)
        {
            if(gataBoxItem.isPickup && gataBoxItem.isEmpty)
            {
                isActive = true;
                break;
            }
        }
        if (IsCompletedBox())
        {
            isActive = false;
        }
        nextBox.SetActive(isActive);
    }

    /** ボックス切替リクエスト */
    private Coroutine ApiAccess_ChangeBox()
    {
        List<APIRequestBase> reqList = new List<APIRequestBase>();
        
        APIRequestGachaBoxChange reqGachaBoxChange = new APIRequestGachaBoxChange();
        reqGachaBoxChange.gachaThemeId = gachaThemeId;
        reqList.Add(reqGachaBoxChange);
        
        APIRequestGachaBox reqGachaBox = new APIRequestGachaBox();
        reqGachaBox.gachaThemeId = gachaThemeId;
        reqList.Add(reqGachaBox);
        
        return APIAgent.Instance.Access<APIResponseGachaBoxChange>(reqList, delegate(APIResponseGachaBoxChange res)
        {
            RsUtil.StartCoroutineSafe(this, ChangeBox());

        }, delegate(APIError e)
        {
            button_called = false;
        });
    }

    /** ボックス切替 */
    private IEnumerator ChangeBox()
    {
        // ガチャ回数制限取得
        var apiResponseGachaBox = masterDataManager.Instance.GachaBox;
        if (apiResponseGachaBox != null)
        {
            remainNum = apiResponseGachaBox.remainNum;
        }

        SetCommonGachaBtn(multiCount);
        SetChangeBox();
        RsUtil.StartCoroutineSafe(this, SetBox(nextBoxItems, tableNextBox, toggleNextBoxNo, spriteNextBoxNo));

        if (AnimControllerBox != null)
        {
            AnimControllerBox.AnimationSequence();

            bool wait = true;
            // The callback only flips the local flag that ends the per-frame wait below.
            AnimControllerBox.Callback = delegate()
            {
                wait = false;
            };

            while (wait)
            {
                yield return null;
            }
        }

        button_called = false;
        yield break;
    }
}
