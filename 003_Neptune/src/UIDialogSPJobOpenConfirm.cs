/*
 * Confirms unlocking a special job through a shop exchange paid in blue or red crystals, or free
 * when neither costs anything. The caller sets SelectJobId and either ShopExchangeId or
 * ShopExchangeData. Init waits for these values and fetches the shop list if only the id was
 * given. SetView then fills labels, toggles and the cached need and have counts that the button
 * handlers compare. A confirmed exchange runs this chain: an exchange request with a user status
 * request, then six list requests, then the job-get effect, Callback, removal of this dialog and a
 * final status refresh.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIDialogSPJobOpenConfirm : UIDialog
{
    /// <summary>
    /// -1 means no job has been chosen yet, and Init keeps polling until the caller replaces it
    /// with a job id.
    /// </summary>
    public int SelectJobId = -1;
    /// <summary>
    /// Zero means unset; if ShopExchangeData is passed instead, Init copies its shopExchangeId here
    /// so the exchange request always has an id.
    /// </summary>
    public int ShopExchangeId = 0;
    public uShopListProductList ShopExchangeData = null;

    /// <summary>
    /// Pattern values read from the blue and red need entries in SetView and sent as the exchange
    /// pattern; each stays 0 when its entry is absent.
    /// </summary>
    private int BluePatternId = 0;
    private int RedPatternId = 0;

    private JobData m_jobData = null;
    public Action Callback = null;

    /// <summary>
    /// Cached by SetView so the exec handlers can compare cost against balance without rereading
    /// user status; blue pairs with crystalFree and red with crystal.
    /// </summary>
    private int m_needRed = 0;
    private int m_needBlue = 0;
    private int m_hasRed = 0;
    private int m_hasBlue = 0;

    private JobAvatarData m_avatarData = null;

    /// <summary>
    /// Set when a confirm or follow-up dialog opens and cleared on cancel, on close of those
    /// dialogs or on exchange failure, so repeated taps are ignored meanwhile; after a successful
    /// exchange it stays set because the dialog is removed.
    /// </summary>
    private bool m_isClick = false;
    /// <summary>
    /// True only when both the blue and the red cost are zero.
    /// </summary>
    private bool m_isFree = false;

    [SerializeField]
    private UICanvasWidgetBase canvas = null;

    [SerializeField]
    private UIViewMyJobSummary viewMyJobSummary;
    [SerializeField]
    private UIPartsJobTypeBonus PartsJobTypeBonus;
    [SerializeField]
    private UIWidget Widget_Window = null;
    [SerializeField]
    private GameObject Go_HasCrystal = null;
    [SerializeField]
    private UILabel Label_NeedBlueCrystal = null;
    [SerializeField]
    private UILabel Label_NeedRedCrystal = null;
    [SerializeField]
    private UILabel Label_HaveBlueCrystal = null;
    [SerializeField]
    private UILabel Label_HaveRedCrystal = null;
    [SerializeField]
    private UICompositeToggle Toggle_BlueBtn = null;
    [SerializeField]
    private UICompositeToggle Toggle_RedBtn = null;

    [SerializeField]
    private GameObject Btn_OpenFreeSPJob = null;
    [SerializeField]
    private GameObject Go_OpenJob = null;
    [SerializeField]
    private UILabel Label_JobName = null;

    //初期化
    protected override IEnumerator Init()
    {
        // Init waits here until SelectJobId is set and either ShopExchangeId or ShopExchangeData
        // is given.
        while (SelectJobId == -1 || (ShopExchangeId == 0 && ShopExchangeData == null))
        {
            yield return null;
        }

        // Both the success and the error callback set this, so the wait below ends whether or not
        // the request worked.
        bool isComp = false;
        if (ShopExchangeData == null)
        {
            APIRequestShopList req = new APIRequestShopList();
            req.shopType = 2;
            req.shopIdList = new List<object>() { 15 }; //shopId
            yield return APIAgent.Instance.Access<uShopList>(req,
                (res) =>
                {
                    // The callback ignores res and reads the exchange shop list from
                    // masterDataManager, then picks the product whose shopExchangeId matches.
                    uShopListData data = masterDataManager.Instance.GetShopListDataExchange();
                    if (data != null)
                    {
                        ShopExchangeData = data.productList.Find(x => x.shopExchangeId == ShopExchangeId);
                    }
                    else
                    {
                        LogHelper.Log("dev_log @@@@@ NULL");
                    }
                    isComp = true;
                },
                (error) =>
                {
                    isComp = true;
                }
            );
        }
        else
        {
            ShopExchangeId = ShopExchangeData.shopExchangeId;
            isComp = true;
        }
        while (!isComp)
        {
            yield return null;
        }

        // A failed request and an id missing from the list both leave ShopExchangeData null, and
        // Init ends as failed.
        if (ShopExchangeData == null)
        {
            //データに問題がある可能性あり
            LogHelper.Log("dev_log @@@@@ NO ShopExchangeData");
            InitFailed();
            yield break;
        }
        else
        {
            //とりあえず表示
            if (!SetView())
            {
                InitFailed();
                yield break;
            }
        }
        // The tap guard is cleared before the canvas comes in, so the first button press is
        // accepted.
        m_isClick = false;
        canvas.CanvasIn();
        yield break;
    }

    /// <summary>
    /// Reads the costs from needList and the job entry from acquireList, shows balances and costs,
    /// and lays out buttons and window height for a paid or a free unlock; it returns false after
    /// InitFailed if either lookup fails. It runs again whenever the shop, crystal-shortage or
    /// exchange dialog closes, so the shown balances follow any purchase.
    /// </summary>
    bool SetView()
    {
        // Publishes the product to masterDataManager.shopWork, which is shared static state
        // outside this dialog.
        masterDataManager.shopWork.ProductList = ShopExchangeData;
        m_isFree = false;
        List<uShopListAssetData> assetList = ShopExchangeData.needList;
        if (assetList == null)
        {
            LogHelper.Log("dev_log @@@@@ NO needList");
            InitFailed();
            return false;
        }
        // Need entries with asset category 11 are treated as crystal costs, value 2 as blue and
        // value 1 as red; a missing entry means that colour costs 0.
        uShopListAssetData blueData = assetList.Find(x => x.assetCategoryId == 11 && x.assetValue == 2);
        uShopListAssetData redData = assetList.Find(x => x.assetCategoryId == 11 && x.assetValue == 1);
        int blueNum = (blueData == null) ? 0 : blueData.assetNum;
        int redNum = (redData == null) ? 0 : redData.assetNum;
        LogHelper.Log("dev_log @@@@@ blueNeed : " + blueNum);
        LogHelper.Log("dev_log @@@@@ redNeed : " + redNum);

        BluePatternId = (blueData == null) ? 0 : blueData.pattern;
        RedPatternId = (redData == null) ? 0 : redData.pattern;

        //JOB情報の取得
        uShopListAssetData data = null;
        // There is no break, so if several acquire entries carry SelectJobId the last one wins;
        // with none, data stays null and SetView fails.
        foreach (uShopListAssetData acquireData in ShopExchangeData.acquireList)
        {
            if (acquireData.assetValue == SelectJobId)
            {
                data = acquireData;
            }
        }

        if (data == null)
        {
            //データに問題がある可能性あり
            LogHelper.Log("dev_log @@@@@ NO assetData");
            InitFailed();
            return false;
        }
        // In this dialog crystalFree is the blue balance and crystal the red balance.
        int crystalFree = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
        int crystal = masterDataManager.Instance.UserStatus.playerInfo.crystal;
        if (Label_HaveBlueCrystal != null)
        {
            Label_HaveBlueCrystal.text = UISupporter.GetCrystalNum(crystalFree);
        }
        if (Label_HaveRedCrystal != null)
        {
            Label_HaveRedCrystal.text = UISupporter.GetCrystalNum(crystal);
        }
        if (Label_NeedBlueCrystal != null)
        {
            // The "#,0" format groups thousands, so 12000 shows as 12,000.
            Label_NeedBlueCrystal.text = blueNum.ToString("#,0");
        }
        if (Label_NeedRedCrystal != null)
        {
            Label_NeedRedCrystal.text = redNum.ToString("#,0");
        }

        // Balance after paying, clamped at zero: 100 held against a cost of 300 gives 0.
        int remBlue = crystalFree - blueNum;
        if (remBlue < 0)
        {
            remBlue = 0;
        }

        int remRed = crystal - redNum;
        if (remRed < 0)
        {
            remRed = 0;
        }

        // With no blue cost the blue button is hidden and the red button is moved to local x 0.
        if (blueNum == 0)
        {
            if (Toggle_BlueBtn != null)
            {
                Toggle_BlueBtn.gameObject.SetActive(false);
            }
            if (Toggle_RedBtn != null)
            {
                RsUtil.SetLocalX(Toggle_RedBtn.transform, 0);
            }
        }
        else
        {
            // The toggle shows whether the balance covers the cost, for example 500 held against
            // 300 needed turns it on; the handlers still recheck the cached counts when tapped.
            if (crystalFree < blueNum)
            {
                if (Toggle_BlueBtn != null)
                {
                    Toggle_BlueBtn.booleanValue = false;
                }
            }
            else
            {
                if (Toggle_BlueBtn != null)
                {
                    Toggle_BlueBtn.booleanValue = true;
                }
            }
        }

        // With no red cost the free-unlock button is shown, the red button and the balance panel
        // are hidden, and the window height is set to 752.
        if (redNum == 0)
        {
            if (Btn_OpenFreeSPJob != null)
            {
                Btn_OpenFreeSPJob.SetActive(true);
            }
            if (Toggle_RedBtn != null)
            {
                Toggle_RedBtn.gameObject.SetActive(false);
            }
            if (Widget_Window != null)
            {
                Widget_Window.height = 752;
            }
            if (Go_HasCrystal != null)
            {
                Go_HasCrystal.SetActive(false);
            }
        }
        else
        {
            if (crystal < redNum)
            {
                if (Toggle_RedBtn != null)
                {
                    Toggle_RedBtn.booleanValue = false;
                }
            }
            else
            {
                if (Toggle_RedBtn != null)
                {
                    Toggle_RedBtn.booleanValue = true;
                }
            }
        }

        // The free layout survives only when both costs are zero. Any cost hides the free button,
        // sets the 848 height and shows the balances again. For example, blue 300 and red 0: the
        // red branch shows the free button, and this branch hides it again.
        if (blueNum == 0 && redNum == 0)
        {
            m_isFree = true;
        }
        else
        {
            if (Btn_OpenFreeSPJob != null)
            {
                Btn_OpenFreeSPJob.SetActive(false);
            }
            if (Widget_Window != null)
            {
                Widget_Window.height = 848;
            }
            if (Go_HasCrystal != null)
            {
                Go_HasCrystal.SetActive(true);
            }
        }

        uJobListData userdata = masterDataManager.Instance.GetUserJobData(SelectJobId);

        // m_jobData provides the job name for the confirm text and the job id for the get effect;
        // m_avatarData provides the avatar id for the detail page.
        m_jobData = masterDataManager.Instance.GetJobData(SelectJobId);
        viewMyJobSummary.JobId = SelectJobId;
        if (PartsJobTypeBonus != null)
        {
            PartsJobTypeBonus.Apply(SelectJobId);
        }
        m_avatarData = masterDataManager.Instance.GetJobAvatarDefaultData(SelectJobId);

        // These cached counts are only as fresh as the last SetView call.
        m_needRed = redNum;
        m_needBlue = blueNum;
        m_hasRed = crystal;
        m_hasBlue = crystalFree;

        return true;
    }

    protected override void OnShown()
    {
        base.OnShown();
        // The fade-in runs once the dialog is shown, separately from the CanvasIn call at the end
        // of Init.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        // フェードイン開始
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

    /// <summary>
    /// The canvas fade-out finishes before the base back handling closes the dialog.
    /// </summary>
    private IEnumerator FadeOut()
    {
        // フェードアウト開始
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        base.OnClick_BackButton();
    }

    void OnClick_CrystalBuyButton()
    {
        // SetView runs again when the shop dialog closes, so new balances and toggle states
        // appear.
        UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, (int ret) =>
        {
            SetView();
        }, null);
    }

    /// <summary>
    /// Enough blue goes straight to confirmation with the blue pattern; otherwise the red-to-blue
    /// exchange dialog opens.
    /// </summary>
    void OnClick_ExecButtonBlue()
    {
        if (m_hasBlue >= m_needBlue)
        {
            OnClick_ExecButton(BluePatternId);
        }
        else
        {
            OnClick_Crystal();
        }
    }

    /// <summary>
    /// Enough red goes to confirmation with the red pattern; otherwise a crystal-shortage dialog
    /// opens under the tap guard, and SetView reruns when it closes.
    /// </summary>
    void OnClick_ExecButtonRed()
    {
        if (m_hasRed >= m_needRed)
        {
            OnClick_ExecButton(RedPatternId);
        }
        else
        {
            if (m_isClick)
            {
                return;
            }
            m_isClick = true;
            UIDialogGachaCrystalNotEnough dialog = RsGUIManager.ReqDialog<UIDialogGachaCrystalNotEnough>("Gacha/UIDialogGachaCrystalNotEnough", false, (int ret) =>
            {
                SetView();
                m_isClick = false;
            }, null);
        }
    }

    void OnClick_ExecButton(int _pattern)
    {
        if (m_isClick)
        {
            return;
        }
        m_isClick = true;

        // The colour text reads red whenever _pattern equals RedPatternId, and blue otherwise.
        string colored = _pattern == RedPatternId ? "レッドクリスタル" : "ブルークリスタル";
        string desc = colored + "を消費して\n" + m_jobData.JobName + "を\n解放しますか？";
        UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, desc, UIDialog.CommandType.YesNo, (ret) =>
        {
            if (ret == RsCommandValue.OK)
            {
                //交換開始
                RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
                // エラー表示を出さない
                APIAgent.Instance.ForceShowConnectingIndicator(0f, 0f);
                // ロード表示を出さない
                APIAgent.Instance.ShowLoadingDialog = false;

                // The exchange, with count 1, and a user status request go out as one batch;
                // success continues in co_UpdateJobList, and failure goes to
                // cbErrorForShopExchange.
                List<APIRequestBase> requestList = new List<APIRequestBase>();
                APIRequestShopExchange request = new APIRequestShopExchange();
                request.shopExchangeId = ShopExchangeId;
                request.pattern = _pattern;
                request.exchangeCnt = 1;
                requestList.Add(request);
                requestList.Add(new APIRequestUserStatus());
                APIAgent.Instance.Access<uRewardList>(requestList,
                        (res) =>
                        {
                            RsUtil.StartCoroutineSafe(this, co_UpdateJobList());
                        },
                        (err) =>
                        {
                            cbErrorForShopExchange();
                        }
                    );
            }
            else
            {
                // Cancelling clears the guard so the buttons work again.
                m_isClick = false;
            }
        }, false, UIScreen.Tag.Impotant);

        dialog.SetButtons("解放する", "キャンセル");
    }

    /// <summary>
    /// Same flow as OnClick_ExecButton, but with neutral text and RedPatternId as the pattern; it
    /// is reached from the free button, which SetView leaves visible only when both costs are zero.
    /// </summary>
    void OnClick_FreeExecButton()
    {
        if (m_isClick)
        {
            return;
        }
        m_isClick = true;

        string desc =  m_jobData.JobName + "を\n解放しますか？";
        UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, desc, UIDialog.CommandType.YesNo, (ret) =>
        {
            if (ret == RsCommandValue.OK)
            {
                //交換開始
                RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
                // エラー表示を出さない
                APIAgent.Instance.ForceShowConnectingIndicator(0f, 0f);
                // ロード表示を出さない
                APIAgent.Instance.ShowLoadingDialog = false;

                List<APIRequestBase> requestList = new List<APIRequestBase>();
                APIRequestShopExchange request = new APIRequestShopExchange();
                request.shopExchangeId = ShopExchangeId;
                // This is 0 when the need list has no red entry.
                request.pattern = RedPatternId;
                request.exchangeCnt = 1;
                requestList.Add(request);
                requestList.Add(new APIRequestUserStatus());
                APIAgent.Instance.Access<uRewardList>(requestList,
                        (res) =>
                        {
                            RsUtil.StartCoroutineSafe(this, co_UpdateJobList());
                        },
                        (err) =>
                        {
                            cbErrorForShopExchange();
                        }
                    );
            }
            else
            {
                m_isClick = false;
            }
        }, false, UIScreen.Tag.Impotant);

        dialog.SetButtons("解放する", "キャンセル");
    }

    /// <summary>
    /// Refetches job, avatar, status and item lists in one batch after the exchange succeeds, so
    /// the unlocked job is known locally before the get effect plays; a failure takes the same
    /// error path as the exchange.
    /// </summary>
    IEnumerator co_UpdateJobList()
    {
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestJobShowList());
        requestList.Add(new APIRequestAvatarShowList());
        requestList.Add(new APIRequestJobList());
        requestList.Add(new APIRequestJobStatusList());
        requestList.Add(new APIRequestJobAvatarList());
        requestList.Add(new APIRequestItemList());
        yield return APIAgent.Instance.Access<APIResponseJobShowList>(requestList,
                (x) =>
                {
                    cbSuccessForShopExchange();
                },
                (error) =>
                {
                    cbErrorForShopExchange();
                }
            );

    }
    void cbSuccessForShopExchange()
    {
        LogHelper.Log("Success Exchange");
        // 演出再再生
        RsUtil.StartCoroutineSafe(this, co_CompleteExchange());
    }

    /// <summary>
    /// Restores the loading display, then plays the job-get dialog and waits for its end callback.
    /// It then shows the unlocked message, runs Callback, removes this dialog and refreshes user
    /// status. The single-frame yields put the message, the callback and the removal on separate
    /// frames.
    /// </summary>
    IEnumerator co_CompleteExchange()
    {
        // ロード表示を再開
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();

        bool isEndEffect = false;
        UIDialogJobGet dialog = RsGUIManager.ReqDialogWithTag<UIDialogJobGet>("UIDialogJobGet", true, null, UIScreen.Tag.Barrier);
        dialog.Boot(m_jobData.JobId, 0, false, false, () =>
        {
            isEndEffect = true;
        }, true);
        
        while (!isEndEffect)
        {
            yield return null;
        }

        // The colour tags show the product title in yellow and the rest in white.
        Label_JobName.text = "[ffff00]" + ShopExchangeData.productTitle + "[ffffff]を\n解放しました";
        Go_OpenJob.SetActive(true);

        yield return null;

        if (Callback != null)
        {
            Callback();
        }

        yield return null;

        RsGUIManager.RemoveDialog(this, true, false);

        // This request is issued after RemoveDialog on this same object, and either result ends in
        // BackDialog.
        APIAgent.Instance.AccessUserStatusOnly(
                 (res) =>
                 {
                     cbSuccessForItemList();
                 },
                 (error) =>
                 {
                     cbErrorForItemList();
                 }
                , false);
    }

    /// <summary>
    /// Clears the guard so the user can retry, and turns back on the loading display and connecting
    /// indicator that were suppressed before the exchange.
    /// </summary>
    void cbErrorForShopExchange()
    {
        LogHelper.Log("Error Exchange");
        m_isClick = false;
        // ロード表示を再開
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
    }

    /// <summary>
    /// Success and failure of the final status refresh both close through BackDialog, so the flow
    /// ends either way.
    /// </summary>
    void cbSuccessForItemList()
    {
        //アイテムリストを取得したら終了
        // UIアニメ完了後に閉じるダイアログを指定して閉じる
        RsGUIManager.BackDialog(true, true);
    }
    void cbErrorForItemList()
    {
        //アイテムリストを取得したら終了
        // UIアニメ完了後に閉じるダイアログを指定して閉じる
        RsGUIManager.BackDialog(true, true);
    }

    /// <summary>
    /// Opens the exchange dialog preset to convert red into blue crystals at 1 to 3, using exchange
    /// id 901; when it closes, SetView reruns and the guard clears.
    /// </summary>
    void OnClick_Crystal()
    {
        if (m_isClick)
        {
            return;
        }

        m_isClick = true;

        //レッドクリスタルの交換 BlackMarket/UIDialogBlackMarketExchange
        UIDialogBlackMarketExchange dialog = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", false, (int ret) =>
        {
            SetView();
            m_isClick = false;
        }, null);
        dialog.TitleName = "レッドクリスタルを交換する";
        dialog.UseItemName = "レッドクリスタル";
        dialog.GetItemName = "ブルークリスタル";
        dialog.ChangeLimitNum = 0;
        dialog.noteText = "※ブルークリスタルからレッドクリスタルへの交換はできません";
        dialog.shopExchangeId = 901;
        dialog.prizeReceiveFlg = 0;

        // The current red and blue balances seed the dialog's before totals, floored at 0.
        uUserStatusData status = masterDataManager.Instance.UserStatus != null ? masterDataManager.Instance.UserStatus.playerInfo : null;
        LogHelper.Log("dev_log >>>>> status.crystal : " + status.crystal);
        LogHelper.Log("dev_log >>>>> status.crystalFree : " + status.crystalFree);
        dialog.UseItemBeforeTotalNum = Mathf.Max(0, status.crystal);
        dialog.GetItemBeforeTotalNum = Mathf.Max(0, status.crystalFree);
        dialog.UseItemNum = 1;
        dialog.GetItemNum = 3;
        dialog.useItemId = 1;
        dialog.getItemId = 2;
        dialog.type = UIDialogBlackMarketExchange.ExchangeType.CRYSTAL;
        dialog.callback = null;
        dialog.SetView();
    }

    /// <summary>
    /// Opens the job detail web page for the default avatar found in SetView, and does nothing if
    /// none was found.
    /// </summary>
    public void OnClick_JobDetail()
    {
        if (m_avatarData != null)
        {
            UIDialogWebView.ShowDialog("", "simpleView/Index?page=CampaignJobDetail&avatarId=" + m_avatarData.JobAvatarId + "&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
        }
    }
}
